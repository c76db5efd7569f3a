using UnityEngine;

/// <summary>
/// The play screen: brings up the HUD, and resumes the music where Continue left it.
/// </summary>
public class PlayGs : GameState
{
	public static PlayGs Instance = null;

	public GameObject HUD;

	GameObject mHud;

	void Start ()
	{
		Instance = this;
	}

	public override void BeginGs ()
	{
		mHud = Object.Instantiate(HUD) as GameObject;
		Stats.OnHudCreated();

		// DeadGs saves the music position before Continue reloads the level.
		GameObject.Find("AUDIO/Music_DarkG").GetComponent<AudioSource>().time = Stats.MusicSeek;
	}

	public override void EndGs ()
	{
		KillHud();
	}

	public void KillHud ()
	{
		if (mHud != null)
		{
			Stats.OnHudDestroying();
			Destroy(mHud);
			mHud = null;
		}
	}

	/// <summary>
	/// A won run never reaches the upgrade screen, so the run goes to the game centre here.
	/// </summary>
	public void GameWin ()
	{
		DarkSocial.UpdateSocialIfConnected();
	}
}
