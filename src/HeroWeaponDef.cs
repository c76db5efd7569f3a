using UnityEngine;

/// <summary>
/// The hero's sprite sheets and swing particle effect for each level. Levels start at 1; a level
/// past a table gets its last entry.
/// </summary>
public class HeroWeaponDef : MonoBehaviour
{
	public static HeroWeaponDef Instance = null;

	public string[] HeroSpriteSheets = new string[] { "Hero_BigSword" };
	public string[] WeaponSpriteSheets = new string[] { "Weapon_BigSword" };
	public string[] ElementSpriteSheets = new string[] { "Element_BigSword_Neutral" };
	/// <summary>
	/// Names of particle-effect objects; an empty name plays none.
	/// </summary>
	public string[] ParticleEffects = new string[] { "" };

	void Awake ()
	{
		Instance = this;
	}

	public string GetHeroSpriteSheet (int level) { return ForLevel(HeroSpriteSheets, level); }
	public string GetWeaponSpriteSheet (int level) { return ForLevel(WeaponSpriteSheets, level); }
	public string GetElementSpriteSheet (int level) { return ForLevel(ElementSpriteSheets, level); }
	public string GetParticleEffect (int level) { return ForLevel(ParticleEffects, level); }

	static string ForLevel (string[] table, int level)
	{
		return table[Mathf.Min(level, table.Length) - 1];
	}
}
