/*
 * Animates a sprite sheet by scaling the main texture to one cell of a colCount by rowCount grid
 * and stepping its offset through totalCells frames at fps, halting while Stats is paused.
 */
using UnityEngine;

public class SpriteSheetCs : MonoBehaviour {
	
	public int colCount = 4;
	public int rowCount = 4;
	
	public int rowNumber = 0;
	public int colNumber = 0;
	public int totalCells = 4;
	public int fps = 10;
	
	Vector2 size;
	
	void Start()
	{
		size = new Vector2 (1.0f / colCount, 1.0f / rowCount);
		GetComponent<Renderer>().material.SetTextureScale ("_MainTex", size);
		
		mCurrentTime = 0;
	}
	
	void Update()
	{
		SetSpriteAnimation();
	}
	
	float mCurrentTime;
	void SetSpriteAnimation () {
		if (Stats.Paused)
			return;
		
		mCurrentTime += Time.deltaTime;
		
		int index = (int)(mCurrentTime * fps);
		index = index % totalCells;
		
		int uIndex = index % colCount;
		int vIndex = index / colCount;
		
		// Texture v runs bottom-up, so rows count down from the top: in a 4x4 grid, frame 5 sits
		// at column 1, row 1, offset (0.25, 0.5).
		Vector2 offset = new Vector2 ((uIndex + colNumber) * size.x, 1.0f - size.y - (vIndex + rowNumber) * size.y);
		
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", offset);
	}
}
