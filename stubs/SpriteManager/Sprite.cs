// Stand-in for the sprite library's Sprite and UVAnimation. There is no renderer: a sprite keeps its
// animations, plays them frame by frame at their rate and calls its complete delegate when one ends.
using System.Collections.Generic;
using UnityEngine;

public class UVAnimation
{
	public string name;
	/// <summary>-1 loops forever, 0 plays once, n plays n more times.</summary>
	public int loopCycles;
	public int frameCount;
	public float framerate;

	public UVAnimation(string name, int frameCount, float framerate)
	{
		this.name = name;
		this.frameCount = frameCount;
		this.framerate = framerate;
	}
}

public class Sprite
{
	public delegate void AnimCompleteDelegate(Sprite sprite);

	readonly List<UVAnimation> mAnims = new List<UVAnimation>();
	AnimCompleteDelegate mAnimComplete;
	UVAnimation mCurAnim;
	bool mPlaying;
	float mFrameTime;
	int mFrame;
	int mLoopsDone;

	public bool hidden;
	public Color color = Color.white;

	public UVAnimation CurAnim { get { return mCurAnim; } }
	public int CurFrame { get { return mFrame; } }

	public void AddAnimation(UVAnimation anim) { mAnims.Add(anim); }
	public UVAnimation FindAnim(string name) { return mAnims.Find(a => a.name == name); }

	/// <summary>From its first frame.</summary>
	public void PlayAnim(UVAnimation anim)
	{
		mCurAnim = anim;
		mFrame = 0;
		mFrameTime = 0;
		mLoopsDone = 0;
		mPlaying = true;
	}

	/// <summary>Goes on when that animation is already playing, else plays it.</summary>
	public void PlayOrContinueAnim(UVAnimation anim)
	{
		if (mCurAnim != anim || !mPlaying)
			PlayAnim(anim);
	}

	public void PlayOrContinueAnim(string name) { PlayOrContinueAnim(FindAnim(name)); }
	public void PauseAnim() { mPlaying = false; }
	public void SetColor(Color c) { color = c; }
	/// <summary>Re-applies the owner's transform to the drawn quad; there is nothing drawn here.</summary>
	public void Transform() { }
	public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { mAnimComplete = del; }

	/// <summary>Advances the playing animation by a time, looping or ending as its loopCycles say.</summary>
	public void StepAnim(float time)
	{
		if (!mPlaying || mCurAnim == null)
			return;
		mFrameTime += time;
		while (mPlaying && mFrameTime >= 1f / mCurAnim.framerate)
		{
			mFrameTime -= 1f / mCurAnim.framerate;
			if (++mFrame < mCurAnim.frameCount)
				continue;
			if (mCurAnim.loopCycles == -1 || mLoopsDone < mCurAnim.loopCycles)
			{
				mLoopsDone++;
				mFrame = 0;
			}
			else
			{
				mFrame = mCurAnim.frameCount - 1;
				mPlaying = false;
				if (mAnimComplete != null)
					mAnimComplete(this);
			}
		}
	}
}
