/*
 * Computes gem rewards for a level result from the winning side and the current level.
 */
using UnityEngine;

using game;

public static class GemTable
{
    private const int BASE_GEM = 20;
    private const int LEVEL_GEM = 2;
    private const int AD_GEM = 100;
    private const int LOSE_GEM = 10;
    private const int LOSE_AD_GEM = 100;

    public static int GetLevelWin()
    {
        if( GameManager.Instance.WinSide == SIDE.DOWN )
        {
            // Winning level 5 gives 20 + (5 - 1) * 2 = 28 gems; when the up side wins, the reward
            // is LOSE_GEM.
            return BASE_GEM + ( GameData.GetCurrentLevel() - 1 ) * LEVEL_GEM;
        }
        else
        {
            return LOSE_GEM;
        }

    }

    public static int GetLevelWinAds()
    {
        if( GameManager.Instance.WinSide == SIDE.DOWN )
        {
            // Adds the ad bonus and then doubles the total: for level 5, (28 + 100) * 2 = 256.
            return ( GetLevelWin() + AD_GEM ) * 2;
        }
        else
        {
            return LOSE_AD_GEM;
        }
    }

    public static int GetLevelLose()
    {
        return 0;
    }

    public static int GetLevelDraw()
    {
        return 0;
    }
}
