/*
 * Moves an enemy sprite along z with an optional vertical arc, takes damage, and can be knocked
 * back. Every started instance registers in the static GlobalList so that KillAll can reach it.
 * Killing only sets a flag, and the object removes and destroys itself on its next Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ennemy : MonoBehaviour {
    Sprite mSprite;
    public float YGravity = 0.0f;
    public float YSpeed = 0.0f;
    public float UseAmbientcolor = 0.0f; // 0 -> pas affecte par la couleur, 1 -> entierement affecte par la couleur d'ambiance

    public bool HitSendBack = false;
    public float SendBackYSpeed = 0.0f;
    public float SendBackYGravity = 0.0f;
    float mCurrentSpeed = 0.0f;
    float mCurrentSpeedY = 0.0f;
    bool mSentBack = false;
    bool mToKill = false;

    public float Speed = 1.0f;
    public float MaxHp = 3.0f;
    public float MaxPosition = 40.0f;
    public float MinPosition = -70.0f;
    public Color MultiplyColor = Color.white;

    public PowerType PowerType = PowerType.Neutral;
    public bool TakeGlobalSpeed = true;

    // ENERGY
    float mHP = 3;

    public bool IsLiving {
        get {
            return !mToKill;
        }
    }

    public bool IsSentBack {
        get {
            return mSentBack;
        }
    }

    /// <summary>
    /// Returns true only when this hit drops HP to 0 or below, which also counts the death in
    /// Stats. A surviving enemy with HitSendBack is knocked back on a perfect hit and otherwise
    /// removed without being counted. For example, MaxHp 3 and damage 1 leaves 2 HP.
    /// </summary>
    public bool Hit(float damage, bool perfect) {
        mHP -=damage;
        if(mHP <= 0) {
            Kill();
            Stats.EnnemyDead();
            return true;
        }
        if(HitSendBack) {
            if(perfect)
                SendBack();
            else
                Kill();
        }
        return false;
    }

    public static Color GetPowerColor(PowerType type) {
        if(type == PowerType.Earth)
            return Color.green;
        if(type == PowerType.Electricity)
            return Color.blue;
        if(type == PowerType.Light)
            return Color.white;
        if(type == PowerType.Neutral)
            return Color.white;
        // Any type not listed maps to black.
        return Color.black;
    }

    /// <summary>
    /// Kill only sets a flag, so GlobalList is not modified while this loop walks it.
    /// </summary>
    public static void KillAll() {
        foreach(Ennemy ennemy in GlobalList) {
            if(ennemy.IsLiving)
                ennemy.Kill();
        }
    }

    public void Kill() {
        mToKill = true;
    }

    /// <summary>
    /// Reverses the z speed, launches the enemy upward at SendBackYSpeed and mirrors its z scale.
    /// From then on, SendBackYGravity applies instead of YGravity.
    /// </summary>
    void SendBack() {
        mCurrentSpeed = -mCurrentSpeed;
        mSentBack = true;
        mCurrentSpeedY = SendBackYSpeed;
        Vector3 scale = transform.localScale;
        scale.z = -scale.z;
        transform.localScale = scale;
        mSprite.Transform();
    }

    void Start() {
        mSprite = GetComponent<LookCamera>().Sprite;
        UVAnimation anim = mSprite.FindAnim("run");
        if(anim != null) {
            anim.loopCycles = -1;
            mSprite.PlayOrContinueAnim("run");
        }
        GlobalList.Add(this);

        mCurrentSpeed = Speed;
        mCurrentSpeedY = YSpeed;

        // Replaces the field's initial value of 3 with MaxHp.
        mHP = MaxHp;
    }

    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Stats.DrawQuad(transform);
    }

    void OnDestroy() {
        GlobalList.Remove(this);
    }

    void Update() {
        Color multColor = MultiplyColor;

        // Blends toward the ambient-tinted colour by UseAmbientcolor. With a white MultiplyColor,
        // an ambient grey of 0.5 and a weight of 0.5, each channel becomes 0.75.
        if(UseAmbientcolor > 0) {
            multColor = Color.Lerp(MultiplyColor, MultiplyColor * RenderSettings.ambientLight, UseAmbientcolor);
        }
        mSprite.SetColor(multColor);

        // A killed enemy is removed from the list and destroyed here, along with its sprite,
        // rather than inside Kill.
        if(mToKill) {
            GlobalList.Remove(this);
            Destroy(gameObject);
            GetComponent<LookCamera>().DestroySprite();
        }
        else if(!Stats.Paused) {
            Vector3 pos = transform.position;

            float dt = TakeGlobalSpeed ? (Time.deltaTime * Stats.GlobalSpeedFactor) : Time.deltaTime;
            // The vertical position uses the speed from before this frame's gravity step.
            pos.y += mCurrentSpeedY * dt;
            if(mSentBack)
                mCurrentSpeedY -= SendBackYGravity * dt;
            else
                mCurrentSpeedY -= YGravity * dt;

            pos.z += mCurrentSpeed * dt;
            // Leaving [MinPosition, MaxPosition] marks the enemy for removal on the next frame.
            // For example, Speed -10 at 0.02 s per frame moves z by -0.2.
            if(pos.z > MaxPosition || pos.z < MinPosition) {
                mToKill = true;
            }
            transform.position = pos;
        }
    }

    public static List<Ennemy> GlobalList = new List<Ennemy>();
}
