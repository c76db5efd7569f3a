/*
 * Moves pickups along +z, scaled by the global speed, and keeps every started one in a static
 * list. Kill only sets a flag; the object is destroyed on its next unpaused Update, and it is also
 * flagged once it passes MaxPosition.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bonus : MonoBehaviour
{
    public float Speed = 1f;
    public float MaxHp = 3f;
    private float mHP = 3;
    public float MaxPosition = 40f;
    public BonusType Type = BonusType.Health;
    public int BonusAmount = 1;

    bool mToKill = false;
    public static List<Bonus> GlobalList = new List<Bonus>();

    public bool IsLiving
    {
        get { return  mToKill == false; }
    }

    /// <summary>
    /// Returns true when this hit drops HP to zero or below, which also flags the bonus for
    /// removal.
    /// </summary>
    public bool Hit(float damage)
    {
        mHP -= damage;
        if (mHP <= 0) { Kill(); return true; }
        return false;
    }

    public static void KillAll()
    {
        // Kill only sets a flag, so the list is not changed while it is being enumerated.
        foreach (Bonus bonus in GlobalList)
        {
            if (bonus.IsLiving)
            { 
                bonus.Kill();
            }
        }
    }

    public void Kill()
    { mToKill = true; }

	// Use this for initialization
	void Start ()
    {
        GlobalList.Add(this);
	    mHP = MaxHp;
	}

    void OnDrawGizmos()
    {
    }

    void OnDestroy()
    {
        GlobalList.Remove(this);
    }

    // Update is called once per frame
    void Update ()
    {
        if (Stats.Paused)
        {
            return;
        }

        if (mToKill)
        {
            GlobalList.Remove(this);
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            Vector3 pt = transform.position;
            pt.z += Speed * Time.deltaTime * Stats.GlobalSpeedFactor;

            if (pt.z > MaxPosition)
            {
                mToKill = true;
            }

            transform.position = pt;
        }
    }
}
