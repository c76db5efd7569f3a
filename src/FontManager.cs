/*
 * Exposes GUI styles and colours set on an instance through static properties backed by the last
 * constructed instance.
 */
using UnityEngine;

public class FontManager : MonoBehaviour
{

	public GUIStyle _SmallLabel;
	public GUIStyle _BigLabel;
	public Color _ColorWhite;
	public Color _ColorYellow;
	public Color _ColorBlack;
	static FontManager mInstance = null;

	/// <summary>
	/// The constructor sets mInstance, so each new instance replaces it; until one exists, the
	/// static getters dereference null.
	/// </summary>
	FontManager()
	{
		mInstance = this;
	}

    public static GUIStyle BigLabel
    {
        get { return mInstance._BigLabel; }
    }
    public static GUIStyle SmallLabel
    {
        get { return mInstance._SmallLabel; }
    }

	public static Color ColorWhite
	{
		get { return mInstance._ColorWhite; }
	}
	
	public static Color ColorYellow
	{
		get { return mInstance._ColorYellow; }
	}
	
	public static Color ColorBlack
	{
		get { return mInstance._ColorBlack; }
	}


}
