using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It builds the game scene, then reads one command a line from
/// standard input (tap, hold S, wait S, click TYPE METHOD [N], install SCHEME, status) until the
/// input ends. An optional first argument seeds Random.
/// </summary>
public static class Program {

	public static void Main(string[] args) {
		if(args.Length > 0)
			UnityEngine.Random.InitState(int.Parse(args[0]));
		Scenes.register();
		Host.loadLevel("GameScene");
		Host.frame();
		string line;
		while((line = Console.ReadLine()) != null) {
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0)
				continue;
			try {
				run(words);
			} catch(Exception e) when(e is FormatException || e is IndexOutOfRangeException || e is TargetParameterCountException) {
				Console.WriteLine("usage: tap | hold S | wait S | click TYPE METHOD [N] | install SCHEME | status");
			}
		}
	}

	static void run(string[] words) {
		switch(words[0]) {
			case "tap":
				Input.press();
				Host.frame();
				Input.release();
				Host.frame();
				break;
			case "hold":
				Input.press();
				Host.run(float.Parse(words[1], CultureInfo.InvariantCulture));
				Input.release();
				Host.frame();
				break;
			case "wait":
				Host.run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "click":
				click(words[1], words[2], words.Skip(3).Select(int.Parse).Cast<object>().ToArray());
				break;
			case "install":
				iOSNativeWrapper.installApp(words[1]);
				break;
			case "status":
				Console.WriteLine(status());
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	/// <summary>
	/// A UI button: calls the public method of the scene's component of that type (a static method
	/// needs none), then lets the frame finish.
	/// </summary>
	static void click(string typeName, string methodName, object[] args) {
		var type = typeof(BallController).Assembly.GetType(typeName);
		var method = type?.GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
		var target = method == null || method.IsStatic ? null : Host.findAll<MonoBehaviour>().FirstOrDefault(b => b.GetType() == type);
		if(method == null || (!method.IsStatic && target == null)) {
			Console.WriteLine("no " + typeName + "." + methodName + " in " + Application.loadedLevelName);
			return;
		}
		var anyObject = Host.find<Transform>();
		method.Invoke(target, args);
		Host.frame();
		// A level loaded at the end of that frame: its objects start in the next one.
		if(!anyObject)
			Host.frame();
	}

	static string status() {
		var line = "scene=" + Application.loadedLevelName + " score=" + CollisionController.getCurrentScore()
			+ " last=" + GameUtils.getLastScorePref() + " best=" + GameUtils.getBestScorePref() + " plays=" + PlayerPrefs.GetInt("playcount");
		var ball = Host.find<BallController>();
		if(ball == null)
			return line;
		var hud = Host.find<HUDContoller>();
		var music = new[] { ("title", AudioController.titleBgm), ("game", AudioController.gameBgm), ("newbest", AudioController.newBestBgm) };
		line += " orb=" + at(ball.ballObject)
			+ " started=" + HUDContoller.isGameStarted() + " ended=" + CollisionController.isGameTerminated()
			+ " paused=" + BallController.getPauseStat() + " newBest=" + HUDContoller.isNewBest
			+ " speed=" + BallController.getBgSpeed().ToString(CultureInfo.InvariantCulture)
			+ " lights=" + string.Join(",", Host.findAll<RandomLightMover>().Select(l => l.tag + at(l.gameObject)))
			+ " copies=" + Host.findAll<Transform>().Count(t => t.tag == "enemy")
			+ " sections=" + string.Join(",", MapController.getAddedMaps().Select(m => m.name + at(m)))
			+ " music=" + string.Join(",", music.Where(m => m.Item2.isPlaying).Select(m => m.Item1).DefaultIfEmpty("none"));
		if(ball.pauseTimerObj.activeInHierarchy)
			line += " countdown=" + ball.pauseTimerText.text;
		if(hud.resultPanel.activeInHierarchy)
			line += " result=" + ball.result_current_text.text + " " + ball.result_best_text.text.Replace(' ', '_');
		return line;
	}

	static string at(GameObject o) {
		var p = o.transform.position;
		return string.Format(CultureInfo.InvariantCulture, "({0:F2},{1:F2})", p.x, p.y);
	}
}
