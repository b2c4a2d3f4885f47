/*
 * Switches the particle emission, trail renderers and lights under @object on for OnCharge and off
 * for OnDischarge.
 */
using UnityEngine;

[System.Serializable]
public class ShowEffect : MonoBehaviour {
	public GameObject @object;

	void OnCharge () {
		// GetComponentsInChildren without includeInactive skips components on inactive objects, so
		// effects under hidden children keep their old setting.
		Component[] particles = null;	
		particles = @object.GetComponentsInChildren(typeof(ParticleEmitter));
		foreach(ParticleEmitter particle in particles)
			if (particle != null)
				particle.emit = true;
		
		
		Component[] trails = null;
		trails = @object.GetComponentsInChildren(typeof(TrailRenderer));
		foreach(TrailRenderer trail in trails)
			if (trail != null)
				trail.enabled = true;		
		
		Component[] lights = null;
		lights = @object.GetComponentsInChildren(typeof(Light));
		foreach(Light light in lights)
			if (light != null)
				light.enabled = true;

	}

	void OnDischarge() {

		Component[] particles = null;	
		particles = @object.GetComponentsInChildren(typeof(ParticleEmitter));
		foreach(ParticleEmitter particle in particles)
			if (particle != null)
				particle.emit = false;
		
		Component[] trails = null;
		trails = @object.GetComponentsInChildren(typeof(TrailRenderer));
		foreach(TrailRenderer trail in trails)
			if (trail != null)
				trail.enabled = false;
		
		Component[] lights = null;
		lights = @object.GetComponentsInChildren(typeof(Light));
		foreach(Light light in lights)
			if (light != null)
				light.enabled = false;
	}
}
