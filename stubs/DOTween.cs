// Replaces the tween library (DG.Tweening), which no registry serves: linear tweens of a
// material's alpha, a transform's scale and its position, advanced by the engine's frames through a
// hidden object's Update and killed by target. Only the members the game's scripts call are here.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening {

	public delegate void TweenCallback();

	public class Tween {

		internal Object target;
		internal Action<float> apply;
		internal float duration, elapsed;
		internal bool paused, killed;
		TweenCallback onComplete;

		public bool IsPlaying() {
			return !killed && !paused;
		}

		/// <summary>
		/// Runs the tween again from its start value.
		/// </summary>
		public void Restart() {
			elapsed = 0;
			paused = false;
			apply(0);
		}

		public void TogglePause() {
			paused = !paused;
		}

		public Tween OnComplete(TweenCallback action) {
			onComplete = action;
			return this;
		}

		internal void update(float dt) {
			if(paused)
				return;
			elapsed = Math.Min(elapsed + dt, duration);
			apply(duration > 0 ? elapsed / duration : 1);
			if(elapsed >= duration) {
				killed = true;
				onComplete?.Invoke();
			}
		}
	}

	public static class DOTween {

		static readonly List<Tween> tweens = new List<Tween>();
		static GameObject runner;

		public static void TogglePauseAll() {
			foreach(var t in tweens)
				t.TogglePause();
		}

		internal static Tween add(Object target, Action<float> apply, float duration) {
			if(!runner)
				runner = new GameObject("[DOTween]").AddComponent<TweenRunner>().gameObject;
			var tween = new Tween { target = target, apply = apply, duration = duration };
			tweens.Add(tween);
			return tween;
		}

		internal static void kill(Object target) {
			foreach(var t in tweens)
				if(t.target == target)
					t.killed = true;
		}

		/// <summary>
		/// Advances every live tween one frame; a tween whose target is destroyed is dropped.
		/// </summary>
		internal static void update() {
			foreach(var t in tweens.ToArray()) {
				if(t.target == null)
					t.killed = true;
				else if(!t.killed)
					t.update(Time.deltaTime);
			}
			tweens.RemoveAll(t => t.killed);
		}
	}

	class TweenRunner : MonoBehaviour {

		void Update() {
			DOTween.update();
		}
	}

	public static class ShortcutExtensions {

		/// <summary>
		/// Stops the target's tweens where they stand, without their completion callbacks.
		/// </summary>
		public static void DOKill(this Component target) {
			DOTween.kill(target);
		}

		public static Tween DOFade(this Material target, float endValue, float duration) {
			float from = target.color.a;
			return DOTween.add(target, p => target.color = new Color(target.color.r, target.color.g, target.color.b, from + (endValue - from) * p), duration);
		}

		public static Tween DOScale(this Transform target, Vector3 endValue, float duration) {
			var from = target.localScale;
			return DOTween.add(target, p => target.localScale = from + (endValue - from) * p, duration);
		}

		public static Tween DOMove(this Transform target, Vector3 endValue, float duration) {
			var from = target.position;
			return DOTween.add(target, p => target.position = from + (endValue - from) * p, duration);
		}
	}
}
