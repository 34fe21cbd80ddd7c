using System;
using System.Globalization;
using System.IO;
using System.Net;
using UnityEngine;
using Xunit;

public class ServicesTests : SceneTest {

	[Fact]
	public void musicOffSilencesPlayCallsAndTheSettingsPanelHoldsTheTap() {
		Host.frame();
		var hud = Host.find<HUDContoller>();
		// While settings are open a tap does not start the game.
		hud.openSettings();
		tap();
		Assert.True(HUDContoller.isInSettings);
		Assert.False(HUDContoller.isGameStarted());

		// Music off is saved as 0 under "music" and stops the title music at once.
		hud.switchMusic();
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.False(AudioController.titleBgm.isPlaying);
		hud.closeSettings();
		Host.frame();
		tap();
		Assert.True(HUDContoller.isGameStarted());
		Assert.False(AudioController.gameBgm.isPlaying);

		// With music back on, a later playGameBgm call plays again.
		hud.switchMusic();
		Host.frame();
		AudioController.playGameBgm();
		Assert.True(AudioController.gameBgm.isPlaying);
	}

	[Theory]
	[InlineData("ja-JP", "i-mobile banner shown", "i-mobile full screen shown")]
	[InlineData("fr-FR", "Google banner shown", "Google interstitial shown")]
	public void adsGoThroughTheNetworkOfTheDevicesLanguage(string culture, string banner, string interstitial) {
		// The culture is set before reloading: "ja" makes systemLanguage Japanese and gets
		// i-mobile; any other language gets Google.
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		Host.loadLevel("GameScene");
		Host.frame();
		AdController.showInterstitial();
		Assert.Contains(banner, output.ToString());
		Assert.Contains(interstitial, output.ToString());
	}

	[Fact]
	public void menuButtonsLoadTheirScenesAndTheReviewButtonOpensTheStore() {
		var buttons = new (Action<MenuController>, string)[] {
			(m => m.toStartScene(), "StartScene"), (m => m.toHelpScene(), "HelpScene"), (m => m.toMoreGames(), "MoreGamesScene"),
			(m => m.toResult(), "ResultScene"), (m => m.toGameScene(), "GameScene")
		};
		foreach(var (press, scene) in buttons) {
			Host.frame();
			press(Host.find<MenuController>());
			// LoadLevel only marks the level as pending, so a frame must pass before
			// loadedLevelName changes.
			Host.frame();
			Assert.Equal(scene, Application.loadedLevelName);
		}
		Host.frame();
		Host.find<MenuController>().toReviewPage();
		Assert.True(AudioController.buttonTap.isPlaying);
		Assert.Contains("open URL: itms-apps://itunes.apple.com/", output.ToString());
	}

	[Fact]
	public void theLeaderboardNeedsTheSignedInPlayer() {
		Host.frame();
		var ranking = Host.find<RankingManager>();
		ranking.reportScore(1000);
		ranking.showLeaderboardUI();
		Assert.Contains("leaderboard rinka_leaderboard: 1000", output.ToString());

		// Clearing the output lets the exact match show that the alert is the only line, with no
		// report or leaderboard.
		GameCenterManager.IsPlayerAuthenticated = false;
		output.GetStringBuilder().Clear();
		ranking.reportScore(2000);
		ranking.showLeaderboardUI();
		Assert.Equal("alert: player not logged in" + Environment.NewLine, output.ToString());
	}

	[Fact]
	public void sharingPostsTheSavedScoresOrAsksForTheApp() {
		Host.frame();
		var sns = Host.find<SNSManager>();
		PlayerPrefs.SetInt("last_score", 3);
		PlayerPrefs.SetInt("best_score", 8);
		// Until the schemes are installed, Twitter and LINE fall back to an alert; the LINE one
		// comes in Japanese after the culture switch.
		sns.postTwitterMessage();
		CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
		sns.sendLineMessage();
		Assert.Contains("alert: please install the application", output.ToString());
		Assert.Contains("alert: このアプリはインストールされていません。", output.ToString());
		Assert.Equal("[Rinka]でスコア3獲得！http://game.example/ ♯Rinka", GameUtils.getSocialMessage());

		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		// Installing "twitter", "fb" and "line" makes checkAppInstalled find each app.
		foreach(var app in new[] { "twitter", "fb", "line" })
			iOSNativeWrapper.installApp(app);
		var text = "Just scored 3 points in #Rinka.Anyone up to beat my best score of 8? http://game.example/en/";
		sns.postTwitterMessage();
		Assert.Contains("Twitter post: " + text + " [image 640x1136]", output.ToString());
		Host.find<HUDContoller>().openSettings();
		sns.postFacebookMessage();
		Assert.Contains("Facebook post: " + text + Environment.NewLine, output.ToString());

		HUDContoller.isNewBest = true;
		sns.sendLineMessage();
		var best = "Just scored 3 points in #Rinka.Can anyone match this?http://game.example/en/";
		Assert.Contains("open URL: line://msg/text/" + WebUtility.UrlEncode(best), output.ToString());
	}

	[Fact]
	public void playerDataCountsPlaysAndKeepsScoresAndTheScreenshot() {
		for(int plays = 1; plays <= 21; plays++) {
			Host.frame();
			// Each load adds one play, and the count stops at 20 on the 21st load.
			Assert.Equal(Math.Min(plays, 20), PlayerPrefs.GetInt("playcount"));
			Host.loadLevel("GameScene");
		}
		// The first call reports a first play and the second does not.
		Assert.True(GameUtils.isPlayingFirstTime());
		Assert.False(GameUtils.isPlayingFirstTime());

		PlayerPrefs.SetInt("last_score", 4);
		PlayerPrefs.SetInt("best_score", 6);
		Assert.Equal(4, GameUtils.getLastScorePref());
		Assert.Equal(6, GameUtils.getBestScorePref());
		GameUtils.resetScores();
		Assert.Equal(0, GameUtils.getBestScorePref());

		var screenshot = Path.Combine(Application.persistentDataPath, "screenshot.png");
		// The file is deleted first, so its existence shows this call wrote it.
		File.Delete(screenshot);
		GameUtils.takeScreenshot();
		Assert.True(File.Exists(screenshot));

		Assert.False(GameUtils.isIPad);
		SystemInfo.deviceModel = "iPad4,1";
		Assert.True(GameUtils.isIPad);
		SystemInfo.deviceModel = "iPhone";
		// genRandoms(3, 5) must fall between 3 and 4, leaving 5 out.
		Assert.InRange(Host.find<GameUtils>().genRandoms(3, 5), 3, 4);
	}

	[Fact]
	public void debugHelpersSetTheScoresTheyName() {
		Host.frame();
		DebugHelper.setBestScoreTo(12);
		Assert.Equal(12, GameUtils.getBestScorePref());
		DebugHelper.displayHardStages();
		Assert.Equal(30, CollisionController.getCurrentScore());
		DebugHelper.displayNormalStages();
		Assert.Equal(20, CollisionController.getCurrentScore());
		PlayerPrefs.SetInt("last_score", 7);
		DebugHelper.resetScore();
		Assert.Equal(0, GameUtils.getLastScorePref());
		Assert.Equal(0, GameUtils.getBestScorePref());
	}

	[Fact]
	public void afterStartIsRaisedOnceAFrameAfterTheLoadAndRenderedAfterTheFirstFrame() {
		int raised = 0;
		OnLevelLoadCallback.OnLoadScene count = () => raised++;
		// AfterStart is a static event, so the counter is removed in finally and does not count
		// loads in later tests.
		OnLevelLoadCallback.AfterStart += count;
		try {
			Host.frame();
			Assert.Equal(0, raised);
			// After the first frame the scene has rendered, but AfterStart has not yet been
			// raised; it is raised once within the next second.
			Assert.True(OnRenderCallback.rendered);
			Host.run(1f);
			Assert.Equal(1, raised);
		} finally {
			OnLevelLoadCallback.AfterStart -= count;
		}
	}

	[Fact]
	public void theBarKeepsTheLastTagAndTheLastSection() {
		Host.frame();
		Host.frame();
		var section = MapController.getAddedMaps()[0];
		Assert.Equal("stage", BarCollider.getTag());
		Assert.Same(section, BarCollider.getObject());

		var bar = Host.find<BarCollider>().transform.position;
		// A blue light at the bar updates the tag, while the remembered object stays the last
		// section.
		UnityEngine.Object.Instantiate(Host.find<RandomLightController>().lightObjects[0], bar, Quaternion.identity);
		Host.frame();
		Assert.Equal("enemy_blue", BarCollider.getTag());
		Assert.Same(section, BarCollider.getObject());
	}
}
