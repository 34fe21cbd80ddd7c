/*
 * Developer shortcuts that zero or set the stored scores in PlayerPrefs, or assign
 * CollisionController's static score straight to 30 or 20, which the HUD shows on its next
 * refresh.
 */
using UnityEngine;

public class DebugHelper : MonoBehaviour 
{

    public static void resetScore()
    {
        PlayerPrefs.SetInt("last_score",0);
		PlayerPrefs.SetInt("best_score",0);
    }

    public static void displayHardStages()
    {
        CollisionController._score = 30;
    }

    public static void displayNormalStages()
    {

        CollisionController._score = 20;
    }

	public static void setBestScoreTo(int score)
	{
		PlayerPrefs.SetInt("best_score",score);
	}

    public static  void disableCollision()
    {
    }
}
