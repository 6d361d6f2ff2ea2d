using UnityEngine;
using System;

namespace net.evtanex.AutoQualityChooser {
	/// <summary>
	/// Serializable so Unity saves and shows these values inside the owning component. For example,
	/// at 10 fps each slow frame counts 0.1 s, so 50 slow frames reach the 5 second default.
	/// </summary>
	[Serializable]
	public class AutoQualityChooserSettings {

		// if the framerate goes below this while testing a quality level, the quality is lowered
		public float minAcceptableFramerate = 20;

		// after enough slow frames were counted, the quality is lowered.
		// this option defines the number of seconds this takes, since we know that
		// one frame is worth 1/fps seconds.
		public int timeBeforeQualityDowngrade = 5;

		// if set to true, the quality will be set to the maximum quality on startup and checks if the current hardware
		// can sustain playing at this quality (default setting).
		// if set to false, only qualities being at most at the current projects quality setting will be tested.
		public bool forceBestQualityOnStart = true;

		// once the user has manually set the quality, we assume she wants to choose her level of quality
		// and disable the quality checks. this option allows to disable unchanging this setting.
		public bool disableAfterManualQualityChange = true;

	}
}
