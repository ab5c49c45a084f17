using UnityEngine;

public class biohazardScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		// Spins one degree about local z every physics step.
		transform.Rotate(Vector3.forward);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
