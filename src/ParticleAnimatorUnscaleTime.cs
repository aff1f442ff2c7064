/*
 * Advances the attached particle system each frame by real elapsed time, so its effect keeps
 * playing when the game's time scale is slowed or zero.
 */
using UnityEngine;

public class ParticleAnimatorUnscaleTime : MonoBehaviour {

	private double lastTime;
	
	private ParticleSystem particle;
	void Awake () {
		particle = GetComponent<ParticleSystem>();
	}
	
	void Start () {
		this.lastTime = Time.realtimeSinceStartup;
	}

	// Update is called once per frame
	void Update () {
		float deltaTime = Time.realtimeSinceStartup - (float)lastTime;
		particle.Simulate (deltaTime, true, false);
		lastTime = Time.realtimeSinceStartup;
	}
}
