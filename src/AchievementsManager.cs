/*
 * Unlocks platform achievements from saved progress: each static method reads values from UserData
 * and calls GoolePlayManager.UnLock for every condition the player currently meets. The clear and
 * level methods return early unless Social.localUser is authenticated, so they can be called after
 * any progress change and only report once a user is signed in. Met conditions are sent again on
 * every call, because nothing here records which achievements were already unlocked.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AchievementsManager : MonoBehaviour
{
    public static void NormalClearAchievements()
    {
        //---ノーマルクリア---//
        if (!Social.localUser.authenticated)
        {
            return;
        }

        // A chapter counts as cleared when its final stage has a score of at least 1. Stage 6 ends
        // chapter 1, stage 13 ends chapter 2, stage 18 ends chapter 3 and stage 23 ends chapter 4.
        if (UserData.GetStageClearScore(6) >= 1) // CH1_Normal
        {
            GoolePlayManager.UnLock(GoolePlayID.CH1CLEAR);
        }
        if (UserData.GetStageClearScore(13) >= 1) // CH2_Normal
        {
            GoolePlayManager.UnLock(GoolePlayID.CH2CLEAR);
        }
        if (UserData.GetStageClearScore(18) >= 1) //CH3_Normal
        {
            GoolePlayManager.UnLock(GoolePlayID.CH3CLEAR);
        }
        if (UserData.GetStageClearScore(23) >= 1) //CH4_Normal
        {
            GoolePlayManager.UnLock(GoolePlayID.CH4CLEAR);
        }

    }

    public static void HardClearAchievements()
    {
        //---ハードクリア---//
        if (!Social.localUser.authenticated)
        {
            return;
        }

        // The full-clear achievement needs a score of exactly 3 on every stage of the chapter:
        // stages 1 to 6, 7 to 13, 14 to 18 or 19 to 23. A single stage at 2 blocks it, and the &&
        // chain stops reading scores at the first stage that falls short.
        if (UserData.GetStageClearScore(1) == 3
            && UserData.GetStageClearScore(2) == 3
            && UserData.GetStageClearScore(3) == 3
            && UserData.GetStageClearScore(4) == 3
            && UserData.GetStageClearScore(5) == 3
            && UserData.GetStageClearScore(6) == 3) // CH1_Hard
        {
            GoolePlayManager.UnLock(GoolePlayID.CH1CLEARALL);
        }
        if (UserData.GetStageClearScore(7) == 3
            && UserData.GetStageClearScore(8) == 3
            && UserData.GetStageClearScore(9) == 3
            && UserData.GetStageClearScore(10) == 3
            && UserData.GetStageClearScore(11) == 3
            && UserData.GetStageClearScore(12) == 3
            && UserData.GetStageClearScore(13) == 3) // CH2_Hard
        {
            GoolePlayManager.UnLock(GoolePlayID.CH2CLEARALL);
        }
        if (UserData.GetStageClearScore(14) == 3
        && UserData.GetStageClearScore(15) == 3
        && UserData.GetStageClearScore(16) == 3
        && UserData.GetStageClearScore(17) == 3
        && UserData.GetStageClearScore(18) == 3) // CH3_Hard
        {
            GoolePlayManager.UnLock(GoolePlayID.CH3CLEARALL);
        }
        if (UserData.GetStageClearScore(19) == 3
        && UserData.GetStageClearScore(20) == 3
        && UserData.GetStageClearScore(21) == 3
        && UserData.GetStageClearScore(22) == 3
        && UserData.GetStageClearScore(23) == 3) // CH4_Hard
        {
            GoolePlayManager.UnLock(GoolePlayID.CH4CLEARALL);
        }
    }

    public static void BuySkinAchievements()
    {
        //---スキンを購入する---//

        if (!Social.localUser.authenticated)
        {
            return;
        }

        // The checks add up rather than exclude each other: a user at level 5 unlocks LV2, LV3,
        // LV4 and LV5 in one call, while level 1 or lower unlocks nothing.
        if (UserData.GetUserLevel() >= 2)
        {
            GoolePlayManager.UnLock(GoolePlayID.LV2);
        }
        if (UserData.GetUserLevel() >= 3)
        {
            GoolePlayManager.UnLock(GoolePlayID.LV3);
        }
        if (UserData.GetUserLevel() >= 4)
        {
            GoolePlayManager.UnLock(GoolePlayID.LV4);
        }
        if (UserData.GetUserLevel() >= 5)
        {
            GoolePlayManager.UnLock(GoolePlayID.LV5);
        }
        if (UserData.GetUserLevel() >= 6)
        {
            GoolePlayManager.UnLock(GoolePlayID.LV6);
        }
        if (UserData.GetUserLevel() >= 7)
        {
            GoolePlayManager.UnLock(GoolePlayID.LV7);
        }
    }

    public static void InAppAchievements()
    {
        //---課金をする---//
        if (!UserData.GetUserIsAds())
        {
            // This is unlocked whenever GetUserIsAds returns false, and unlike the other methods
            // it runs without checking Social.localUser.authenticated.
            GoolePlayManager.UnLock(GoolePlayID.InApp);
        }

    }
}
