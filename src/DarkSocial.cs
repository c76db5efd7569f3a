/*
 * Pushes run statistics to leaderboards and achievements through SbSocial. Each CrossId pairs two
 * identifier strings for one entry. UpdateSocialIfConnected reads Stats and submits everything,
 * but only when a player is signed in.
 */
using UnityEngine;

public class DarkSocial {
    public static SbSocial.CrossId LbMaxDistance = new SbSocial.CrossId("LEADERBOARD_ID_BEST_DISTANCE", "DG.BestDistance");
    public static SbSocial.CrossId LbMaxCombo = new SbSocial.CrossId("LEADERBOARD_ID_BEST_COMBO", "DG.BestCombo");
    public static SbSocial.CrossId AchRun2000 = new SbSocial.CrossId("ACHIEVEMENT_ID_RUN_1", "DG.Run1");
    public static SbSocial.CrossId AchRun5000 = new SbSocial.CrossId("ACHIEVEMENT_ID_RUN_2", "DG.Run2");
    public static SbSocial.CrossId AchRun10000 = new SbSocial.CrossId("ACHIEVEMENT_ID_RUN_3", "DG.Run3");
    public static SbSocial.CrossId AchKill1000 = new SbSocial.CrossId("ACHIEVEMENT_ID_KILL_1", "DG.Kill1");
    public static SbSocial.CrossId AchCombo25 = new SbSocial.CrossId("ACHIEVEMENT_ID_COMBO_1", "DG.Combo1");

    /// <summary>
    /// Scores are cast to int, so a distance of 2345.9 is submitted as 2345.
    /// </summary>
    public static void UpdateSocialIfConnected() {
        if (SbSocial.IsSignedIn()) {
            SbSocial.SubmitScore(LbMaxDistance, (int)Stats.Distance);
            SbSocial.SubmitScore(LbMaxCombo, (int)Stats.MaxCombo);

            if (Stats.MaxCombo >= 25)
                SbSocial.UnlockAchievement(AchCombo25);

            // Below 1000 kills, the achievement gets progress against a target of 1000, for
            // example 400 of 1000. At 1000 or more it is unlocked outright.
            if (Stats.TotalEnnemyDeadCount >= 1000)
                SbSocial.UnlockAchievement(AchKill1000);
            else
                SbSocial.ProgressAchievement(AchKill1000, Stats.TotalEnnemyDeadCount, 1000);

            // The distance checks are independent, so a run of 6000 unlocks both the 2000 and 5000
            // achievements in one call.
            if (Stats.Distance >= 2000)
                SbSocial.UnlockAchievement(AchRun2000);
            if (Stats.Distance >= 5000)
                SbSocial.UnlockAchievement(AchRun5000);
            if (Stats.Distance >= 10000)
                SbSocial.UnlockAchievement(AchRun10000);
        }
    }
}
