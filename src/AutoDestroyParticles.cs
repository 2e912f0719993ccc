using UnityEngine;

public class AutoDestroyParticles : MonoBehaviour {

	ParticleSystem ps;
	
	void Start () {
		ps = GetComponent<ParticleSystem>();
		// Removes the object one system duration after Start.
		Destroy(gameObject, ps.duration);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
