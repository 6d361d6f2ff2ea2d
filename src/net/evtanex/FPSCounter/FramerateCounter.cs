using UnityEngine;
using net.evtanex.Singleton;

namespace net.evtanex.FPSCounter {
	/// <summary>
	/// Measures the frame rate over each half second of frames.
	/// </summary>
	public class FramerateCounter : SingletonBase {

		public float currentFrameRate;

		private int frames;
		private float elapsed;

		public override void Elect() {
			frames = 0;
			elapsed = 0;
		}

		void Update() {
			frames++;
			elapsed += Time.deltaTime;
			if (elapsed >= 0.5f) {
				currentFrameRate = frames / elapsed;
				frames = 0;
				elapsed = 0;
			}
		}
	}
}
