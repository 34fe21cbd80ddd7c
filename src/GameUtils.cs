/*
 * Provides helpers around PlayerPrefs and the device: a play counter updated when this object
 * starts, first-run detection, the stored last and best scores, a screen capture, and share text
 * built from those scores. Score getters read PlayerPrefs on every call and cache the result in
 * static fields, and the share builders cache their text the same way.
 */
using UnityEngine;

public class GameUtils : MonoBehaviour {

	public static int best_pref;
	public static int last_pref = 0;
    public static string msg_jp;
    public static string msg_eng;
    public static int playCount;


    public enum MessageType
    {
        LAST_SCORE = 0,
        BEST_SCORE = 1
    }

    void Start()
    {
       
       

        playCounter();


    }


    void nativeTest()
    {
        iOSNativeWrapper.showSimpleNativeAlert("message");


    }


    /// <summary>
    /// Caps the stored count at 20: a stored 19 becomes 20, and a stored 20 stays 20. On the first
    /// run the key is created as 1, but the static playCount stays 0 for that session.
    /// </summary>
    void playCounter()
    {
        playCount = PlayerPrefs.GetInt("playcount",0);

        if(!PlayerPrefs.HasKey("playcount"))
        {
            PlayerPrefs.SetInt("playcount",1);
        }

        else if(playCount < 20)
        {
            playCount ++;
            PlayerPrefs.SetInt("playcount",playCount);

        }

    }

	public static int getLastScorePref()
	{
		last_pref = PlayerPrefs.GetInt("last_score",0);

		return last_pref;
	}

	public static int getBestScorePref()
	{
		best_pref = PlayerPrefs.GetInt("best_score",0);

		return best_pref;
	}


	/// <summary>
	/// Random.Range with int arguments excludes y, so genRandoms(1, 4) returns 1, 2 or 3.
	/// </summary>
	public int genRandoms(int x, int y)
	{
		return Random.Range (x, y);
	}

	public static void takeScreenshot()
	{
		Application.CaptureScreenshot("screenshot.png");		

	}

	public static Texture2D getScreenTexture()
	{
		// ReadPixels copies from the active render target, so the capture shows whatever has been
		// rendered when this runs; the texture is full-screen RGB24 with mipmaps.
		Texture2D screenTexture = 
			new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect (0f,0f,Screen.width,Screen.height), 0,0);
		screenTexture.Apply();
		return screenTexture;
	}

    public static string getJapaneseSocialMsg(MessageType msg)
    {
        if(msg == MessageType.LAST_SCORE)
        {
            return msg_jp = "[Rinka]でスコア"+ getLastScorePref()+ "獲得！http://game.example/ ♯Rinka";
        }
        
        else if(msg == MessageType.BEST_SCORE)
        {
            return msg_jp = "[Rinka]獲得スコア"+ getBestScorePref()+ "で自己ベスト更新したよ！http://game.example/ ♯Rinka";
        }

        // Reached only for enum values other than the two defined.
        return null;

    }


    public static string getEnglishSocialMsg(MessageType msg)
    {
        if(msg == MessageType.LAST_SCORE)
        {
            return msg_eng = "Just scored "+ getLastScorePref()+" points in #Rinka.Anyone up to beat my best score of "+getBestScorePref()+"?"+ " http://game.example/en/";
        }

        else if (msg == MessageType.BEST_SCORE)
        {
            return msg_eng = "Just scored "+ getLastScorePref()+ " points in #Rinka.Can anyone match this?"+ "http://game.example/en/";
        }

        return null;


    }


    //switching twitter message 
    public static string getSocialMessage()
    {
        // A Japanese system language gets Japanese text and any other language gets English.
        // HUDContoller.isNewBest selects the best-score variant.
        if(Application.systemLanguage  ==  SystemLanguage.Japanese)
            {
                if(HUDContoller.isNewBest)
                    {
                        return getJapaneseSocialMsg(MessageType.BEST_SCORE);
                    }
                    
                    else
                        return getJapaneseSocialMsg(MessageType.LAST_SCORE);
            }

            else
                {
                    if(HUDContoller.isNewBest)
                        return getEnglishSocialMsg(MessageType.BEST_SCORE);
                       
                    
                    else 
                       return getEnglishSocialMsg(MessageType.LAST_SCORE);
                }



    }


    public static bool isIPad
    {
            get {
                    return SystemInfo.deviceModel.Contains("iPad");
                }
    }


    public static bool isPlayingFirstTime()
    {
        bool flg = false;

        // Writes the key on the first call, so this returns true once per install and false on
        // every later call.
        if(!PlayerPrefs.HasKey("started"))
        {
            PlayerPrefs.SetInt("started",1);
            flg = true;
        }
        else
        {
            flg = false;
        }

       return flg ;
    }




    public static int getGamePlayCount()
    {
        return playCount;
    }

    public static void resetScores()
    {

        PlayerPrefs.SetInt("last_score",0);
        PlayerPrefs.SetInt("best_score",0);



    }

}
