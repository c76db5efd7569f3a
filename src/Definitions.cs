using UnityEngine;

/*!
	Commun definitions:
	Constants used in different places of the code.
 */


public enum BonusType {
	Sword, Health
}

public enum PowerType {
	Fire,
	Electricity,
	Earth,
	Neutral,
	None,
	Light
};

public enum CinematicBlocAction {
	PlayParticle,
	Nothing,
	Show,
	Hide,
	MoveX,
	MoveY,
	MoveZ,
	PlaySound,
	SpawnEntity,
	KillHud,
	WinGame,
	RestartGame,
	Scale
};

public enum CinematicBlocEase {
	Linear,
	EaseIn,
	EaseOut,
	EaseInOut,
};

[System.Serializable]
public struct OGuiInfo
{
	public Rect Rc;
	public Texture Tex;
};
