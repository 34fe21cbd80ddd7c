using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest {

	[Fact]
	public void firstTapStartsTheRunAndTheOrbFlies() {
		Host.frame();
		// The title music is checked after one frame and before any input.
		Assert.True(AudioController.titleBgm.isPlaying);
		tap();
		Assert.True(HUDContoller.isGameStarted());
		Assert.False(AudioController.titleBgm.isPlaying);
		Assert.True(AudioController.gameBgm.isPlaying);

		var glow = ball.intensObject.GetComponent<SpriteRenderer>().material;
		float start = orb.y;
		// The press is held through the run, so the orb rises and the glow and tap sound are
		// checked while it is held.
		Input.press();
		Host.run(0.2f);
		Assert.True(orb.y > start);
		Assert.True(glow.color.a > 0.1f);
		Assert.True(AudioController.tapSE.isPlaying);

		float top = orb.y;
		Input.release();
		// After release the orb falls, the glow fades to zero within three decimals, and x stays
		// between 0 and 0.05.
		Host.run(1.2f);
		Assert.True(orb.y < top);
		Assert.Equal(0f, glow.color.a, 3);
		Assert.InRange(orb.x, 0f, 0.05f);
	}

	[Fact]
	public void sectionsScrollOnceTheOrbIsCentredAndATapSpeedsThemUp() {
		// With gravityScale 0 the Rigidbody2D step adds only forces, so the orb stays put while
		// the section is watched.
		ball.ballObject.GetComponent<Rigidbody2D>().gravityScale = 0;
		Host.frame();
		var section = MapController.getAddedMaps()[0].transform;
		float x = section.position.x;
		tap();
		Assert.Equal(3f, BallController.getBgSpeed());
		Host.run(0.3f);
		// At 0.3 s the section has not moved yet; by 1 s it has.
		Assert.Equal(x, section.position.x);

		Host.run(0.7f);
		Assert.True(section.position.x < x);
		Host.run(0.6f);
		// After another 0.6 s the tap's speed of 3 has dropped back to 1.
		Assert.Equal(1f, BallController.getBgSpeed());
		x = section.position.x;
		Host.frame();
		// At speed 1 one frame of Time.deltaTime 0.02 s moves the section 1 × 0.02 = 0.02 to the
		// left, checked to three decimals.
		Assert.Equal(x - 0.02f, section.position.x, 3);
	}

	[Theory]
	[InlineData(0, "stage_easy")]
	[InlineData(16, "stage_normal")]
	[InlineData(31, "stage_hard")]
	public void aSectionPastTheEndMakesWayForOneOfTheScoresBand(int score, string band) {
		Host.frame();
		var maps = MapController.getAddedMaps();
		var oldest = maps[0];
		var last = maps[1];
		// The score picks the band: 0 easy, 16 normal, 31 hard, as the inline data pairs them.
		CollisionController._score = score;
		// At x = -43 the oldest section is past the end, so the next frame replaces it.
		oldest.transform.position = new Vector3(-43f, 0, 0);
		Host.frame();
		Assert.True(oldest == null);
		Assert.Same(last, maps[0]);
		Assert.StartsWith(band, maps[1].name);
		// The new section sits 68.26 - 0.033 right of the old last one: with the last at x = 50 it
		// lands at 118.227, checked to two decimals.
		Assert.Equal(last.transform.position.x + 68.26f - 0.033f, maps[1].transform.position.x, 2);
	}

	[Fact]
	public void aboveFortyTheHardPoolTakesTheNamedNormalSectionsOnce() {
		Host.frame();
		var map = Host.find<MapController>();
		CollisionController._score = 41;
		// Two sections are pushed past the end at score 41; the hard pool must then hold exactly
		// these two names, with no repeat.
		for(int i = 0; i < 2; i++) {
			MapController.getAddedMaps()[0].transform.position = new Vector3(-43f, 0, 0);
			Host.frame();
		}
		Assert.Equal(new[] { "stage_hard_1", "stage_normal_3" }, map.hardMaps.Select(m => m.name));
	}

	[Fact]
	public void lightsSpawnAtTheBarInTheScoresColourAndGoPastTheLeftEdge() {
		tap();
		// fly taps whenever the orb sinks below y = 0, so it stays in the cave while lights spawn.
		fly(4.5f);
		var first = Host.findAll<RandomLightMover>();
		Assert.NotEmpty(first);
		Assert.All(first, l => Assert.Equal("enemy_blue", l.tag));
		Assert.All(first, l => Assert.InRange(l.transform.position.y, -3.5f, 3.5f));

		CollisionController._score = 31;
		fly(4f);
		// Except(first) keeps only the lights spawned after the score moved to 31.
		var red = Host.findAll<RandomLightMover>().Except(first).ToList();
		Assert.NotEmpty(red);
		Assert.All(red, l => Assert.Equal("enemy_red", l.tag));

		// At x = -10.5 the light is past the left edge, so the next frame removes it.
		red[0].transform.position = new Vector3(-10.5f, 0, 0);
		Host.frame();
		Assert.True(red[0] == null);
	}

	[Fact]
	public async Task theSpawnerPutsACopyInsideItsAreaEveryTwoSeconds() {
		var manager = Host.find<LightPositionManager>();
		var area = manager.posObj.GetComponent<PolygonCollider2D>();
		// In 6.1 s three copies appear, one every two seconds, and each must pass the area's
		// even-odd OverlapPoint test.
		Host.run(6.1f);
		var copies = Host.findAll<Transform>().Where(t => t.tag == "enemy").ToList();
		Assert.Equal(3, copies.Count);
		Assert.All(copies, c => Assert.True(area.OverlapPoint(c.position)));

		// A box that misses the area holds back the copy, not the frames.
		manager.minX = manager.maxX = 20;
		// The frames run on a worker task with a five second limit; WhenAny returning frames shows
		// they finished, and the count stays at three.
		var frames = Task.Run(() => Host.run(2f));
		Assert.Same(frames, await Task.WhenAny(frames, Task.Delay(5000)));
		await frames;
		Assert.Equal(3, Host.findAll<Transform>().Count(t => t.tag == "enemy"));
	}

	[Fact]
	public void meetingALightScoresAndRecoloursAndPulsesTheGlow() {
		tap();
		// The light is placed on the orb; two frames let the meeting register and remove the
		// light.
		var light = (GameObject)Object.Instantiate(Host.find<RandomLightController>().lightObjects[1], orb, Quaternion.identity);
		Host.frame();
		Host.frame();
		Assert.True(light == null);
		Assert.Equal(1, CollisionController.getCurrentScore());
		Assert.Equal("1", ball.scoreText.text);
		Assert.True(AudioController.orbCollisionSE.isPlaying);
		// Light index 1 sets the orb's and the scale object's sprites to entry 1 of their sprite
		// arrays.
		Assert.Same(ball.lightSprites[1], ball.ballObject.GetComponent<SpriteRenderer>().sprite);
		Assert.Same(ball.lightScaleSprites[1], ball.scaleObject.GetComponent<SpriteRenderer>().sprite);

		// A second light in the middle of the pulse starts it anew.
		var scale = ball.scaleObject.transform;
		Host.run(1f);
		Object.Instantiate(Host.find<RandomLightController>().lightObjects[1], orb, Quaternion.identity);
		Host.frame();
		Host.run(2f);
		Assert.Equal(2, CollisionController.getCurrentScore());
		// Two seconds after the second light the scale is between 1.45 and 1.5; ten seconds later
		// it is back at 0.1.
		Assert.InRange(scale.localScale.x, 1.45f, 1.5f);
		Host.run(10f);
		Assert.Equal(0.1f, scale.localScale.x, 3);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(9, false)]
	public void aWallEndsTheRunAndTheHudSavesAndShowsTheResult(int best, bool newBest) {
		// With a score of 5, best 0 gives a new best and best 9 keeps 9.
		DebugHelper.setBestScoreTo(best);
		tap();
		CollisionController._score = 5;
		// No taps follow, so frames run until the run ends; one more frame lets the HUD and audio
		// react.
		while(!CollisionController.isGameTerminated())
			Host.frame();
		Host.frame();
		Assert.False(ball.ballObject.activeInHierarchy);
		Assert.Single(Host.findAll<Animator>());
		Assert.True(AudioController.terminationSE.isPlaying);
		Assert.False(BallController.isBgMoving());
		Assert.False(AudioController.gameBgm.isPlaying);
		Assert.True(Host.find<HUDContoller>().resultPanel.activeInHierarchy);
		Assert.Equal(5, GameUtils.getLastScorePref());
		Assert.Equal(newBest ? 5 : best, GameUtils.getBestScorePref());
		Assert.Equal(newBest, HUDContoller.isNewBest);
		Assert.Equal(newBest, AudioController.newBestBgm.isPlaying);
		// The ranking and ad scripts print these lines into the captured output.
		Assert.Contains("score 5 reported to rinka_leaderboard", output.ToString());
		Assert.Contains("Google interstitial shown", output.ToString());

		Host.run(1f);
		// The one Animator left at the end is gone within a second.
		Assert.Empty(Host.findAll<Animator>());
	}

	[Fact]
	public void pauseHoldsEverythingAndTheSecondPressCountsDownToPlay() {
		tap();
		fly(1.5f);
		var section = MapController.getAddedMaps()[0].transform;
		var glow = ball.intensObject.GetComponent<SpriteRenderer>().material;
		// The first call pauses; orb, section and glow must stay exactly where they were.
		ball.pauseGame();
		Host.frame();
		Assert.True(ball.pauseImage.activeInHierarchy);
		float y = orb.y, x = section.position.x, alpha = glow.color.a;
		Host.run(1f);
		Assert.Equal(y, orb.y);
		Assert.Equal(x, section.position.x);
		Assert.Equal(alpha, glow.color.a);

		ball.pauseGame();
		var shown = new List<string>();
		// The second call starts the countdown; each frame the shown digit is collected, and
		// Distinct leaves each number once.
		while(BallController.getPauseStat()) {
			Host.frame();
			if(ball.pauseTimerObj.activeInHierarchy)
				shown.Add(ball.pauseTimerText.text);
		}
		Assert.Equal(new[] { "3", "2", "1" }, shown.Distinct());
		Assert.True(ball.pauseButtonObj.activeInHierarchy);
		Host.run(0.1f);
		Assert.NotEqual(y, orb.y);
		Assert.True(section.position.x < x);
	}
}
