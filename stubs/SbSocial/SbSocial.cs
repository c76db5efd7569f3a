// Stand-in for the game-centre / play-games sign-in service. Signed in unless a test signs out; it
// keeps the best score of each leaderboard, the unlocked achievements and their progress, and
// prints each call as one line.
using System.Collections.Generic;
using UnityEngine;

public static class SbSocial
{
	public class CrossId
	{
		public readonly string AndroidId;
		public readonly string IosId;

		public CrossId(string androidId, string iosId)
		{
			AndroidId = androidId;
			IosId = iosId;
		}
	}

	public static bool SignedIn = true;
	static readonly Dictionary<string, int> msBestScores = new Dictionary<string, int>();
	static readonly Dictionary<string, int> msProgress = new Dictionary<string, int>();

	public static bool IsSignedIn() { return SignedIn; }

	public static void SubmitScore(CrossId id, int value)
	{
		int best;
		if (!msBestScores.TryGetValue(id.AndroidId, out best) || value > best)
			msBestScores[id.AndroidId] = best = value;
		Debug.Log(string.Format("SbSocial SubmitScore {0} {1} (best {2})", id.AndroidId, value, best));
	}

	public static void UnlockAchievement(CrossId id)
	{
		msProgress[id.AndroidId] = 100;
		Debug.Log("SbSocial UnlockAchievement " + id.AndroidId);
	}

	public static void ProgressAchievement(CrossId id, int current, int total)
	{
		int percent = current * 100 / total;
		int old;
		if (!msProgress.TryGetValue(id.AndroidId, out old) || percent > old)
			msProgress[id.AndroidId] = percent;
		Debug.Log(string.Format("SbSocial ProgressAchievement {0} {1}/{2}", id.AndroidId, current, total));
	}
}
