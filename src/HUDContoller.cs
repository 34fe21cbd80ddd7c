using UnityEngine;

/// <summary>
/// The game scene's HUD: the first tap starts the run, and the first frame after the orb meets a
/// wall ends it (scores saved, result shown, score reported, interstitial shown). It also holds the
/// settings panel and its music switch. The flags are static so other scripts read them without a
/// reference.
/// </summary>
public class HUDContoller : MonoBehaviour {

	public static bool isNewBest = false;
	public static bool isInSettings = false;
	private static bool gameStarted = false;
	private bool isResultShown = false;

	public GameObject startLayer;
	public GameObject resultPanel;
	public GameObject settingsPanel;
	public RankingManager rankingManager;

	/// <summary>
	/// Begins a new run; CollisionController never resets its own score and end flag.
	/// </summary>
	void Start () {
		gameStarted = false;
		isNewBest = false;
		isInSettings = false;
		CollisionController.setGametermination(false);
		CollisionController._score = 0;
		resultPanel.SetActive(false);
	}

	void Update () {
		if(Input.GetMouseButtonDown(0) && !isInSettings) {
			if(!gameStarted) {
				gameStarted = true;
				startLayer.SetActive(false);
				AudioController.stopTitleBgm();
				AudioController.playGameBgm();
			}
			else if(!CollisionController.isGameTerminated()) {
				AudioController.playTapSE();
			}
		}

		if(!isResultShown && CollisionController.isGameTerminated()) {
			isResultShown = true;
			showResult();
		}
	}

	/// <summary>
	/// Saves the scores before anything reads them: the share texts and the best text use the
	/// saved values.
	/// </summary>
	private void showResult() {
		int score = CollisionController.getCurrentScore();

		PlayerPrefs.SetInt("last_score", score);
		AudioController.stopGameBgm();

		if(score > PlayerPrefs.GetInt("best_score", 0)) {
			PlayerPrefs.SetInt("best_score", score);
			isNewBest = true;
			AudioController.playNewBestBgm();
		}

		rankingManager.reportScore(score);
		resultPanel.SetActive(true);
		AdController.showInterstitial();
	}

	public static bool isGameStarted() {
		return gameStarted;
	}

	public void openSettings() {
		isInSettings = true;
		settingsPanel.SetActive(true);
	}

	public void closeSettings() {
		isInSettings = false;
		settingsPanel.SetActive(false);
	}

	/// <summary>
	/// 0 means off. Switching off stops the music at once; switching on lets the next play call
	/// sound.
	/// </summary>
	public void switchMusic() {
		if(PlayerPrefs.GetInt("music", 1) != 0) {
			PlayerPrefs.SetInt("music", 0);
			AudioController.stopTitleBgm();
			AudioController.stopGameBgm();
		}
		else {
			PlayerPrefs.SetInt("music", 1);
		}
	}
}
