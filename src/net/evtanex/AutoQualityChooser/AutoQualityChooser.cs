using UnityEngine;
using net.evtanex.Singleton;

namespace net.evtanex.AutoQualityChooser {
	/// <summary>
	/// Lowers the quality level while the game runs too slowly, as its settings describe.
	/// </summary>
	public class AutoQualityChooser : SingletonBase {

		public AutoQualityChooserSettings settings;

		private float slowSeconds;
		private int chosenLevel;
		private bool disabled;

		public override void Elect() {
			if (settings.forceBestQualityOnStart) {
				QualitySettings.SetQualityLevel(QualitySettings.names.Length - 1);
			}
			chosenLevel = QualitySettings.GetQualityLevel();
		}

		void Update() {
			if (disabled) {
				return;
			}
			if (QualitySettings.GetQualityLevel() != chosenLevel) {
				// Somebody else changed the quality.
				disabled = settings.disableAfterManualQualityChange;
				chosenLevel = QualitySettings.GetQualityLevel();
				slowSeconds = 0;
				return;
			}
			float fps = 1 / Time.deltaTime;
			if (fps < settings.minAcceptableFramerate && chosenLevel > 0) {
				// Each slow frame counts 1/fps seconds.
				slowSeconds += 1 / fps;
				if (slowSeconds >= settings.timeBeforeQualityDowngrade) {
					chosenLevel--;
					QualitySettings.SetQualityLevel(chosenLevel);
					slowSeconds = 0;
				}
			}
		}
	}
}
