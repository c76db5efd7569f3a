/*
 * Base for GameLoop states; each hook does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class GameState : MonoBehaviour
{
	public GameState ()
	{
	}

	public virtual void BeginGs ()
	{
	
	}

	public virtual void UpdateGs ()
	{
	
	}

	public virtual void DrawGs ()
	{
	
	}

	public virtual void EndGs ()
	{
	}
}
