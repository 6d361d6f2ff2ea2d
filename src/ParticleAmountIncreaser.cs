/*
 * Starts the particle emission rate at zero and raises it while the measured framerate stays at or
 * above 90% of the quality chooser's minimum acceptable framerate.
 */
using UnityEngine;
using net.evtanex.Singleton;
using net.evtanex.FPSCounter;
using net.evtanex.AutoQualityChooser;

public class ParticleAmountIncreaser : MonoBehaviour {

	private ParticleSystem particles;

	// Use this for initialization
	void Start () {
		particles = GetComponent<ParticleSystem>();
		particles.emissionRate = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(Singleton<FramerateCounter>.Instance.currentFrameRate >= 0.9*Singleton<AutoQualityChooser>.Instance.settings.minAcceptableFramerate) {
			// The rate grows by 10 per second above the threshold; for example, it reaches 30
			// after three such seconds.
			particles.emissionRate = particles.emissionRate + Time.deltaTime*10;
		}
	}
}
