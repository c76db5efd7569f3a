using System.Globalization;
using IniParser;
using UnityEngine;

/// <summary>
/// Holds one sprite built from a sprite sheet, plays its animation and faces the main camera. The
/// sheets' animations are read from the SpriteSheets resource: a section a sheet, a key an
/// animation, the value "frames, fps".
/// </summary>
public class LookCamera : MonoBehaviour
{
	/// <summary>
	/// The sheet it shows; built in Awake, so that other components find the sprite in Start.
	/// </summary>
	public string SpriteSheet;

	static IniData msSheets;
	Sprite mSprite;

	public Sprite Sprite { get { return mSprite; } }

	void Awake ()
	{
		if (!string.IsNullOrEmpty(SpriteSheet))
			ReloadSprite(SpriteSheet);
	}

	/// <summary>
	/// Builds the named sheet's sprite with all its animations; an unknown sheet gives null.
	/// </summary>
	public Sprite ReloadSprite (string sheet)
	{
		if (msSheets == null)
			msSheets = new FileIniDataParser().LoadString(((TextAsset)Resources.Load("SpriteSheets")).text);

		SpriteSheet = sheet;
		mSprite = null;
		KeyDataCollection anims = msSheets[sheet];
		if (anims == null)
		{
			Debug.Log("Unknown sprite sheet " + sheet);
			return null;
		}

		mSprite = new Sprite();
		foreach (string anim in anims)
		{
			string[] frames = anims[anim].Split(',');
			mSprite.AddAnimation(new UVAnimation(anim, int.Parse(frames[0]), float.Parse(frames[1], CultureInfo.InvariantCulture)));
		}
		return mSprite;
	}

	public void DestroySprite ()
	{
		mSprite = null;
	}

	void Update ()
	{
		if (mSprite != null)
			mSprite.StepAnim(Time.deltaTime);
		Camera cam = Camera.main;
		if (cam != null)
			transform.rotation = cam.transform.rotation;
	}
}
