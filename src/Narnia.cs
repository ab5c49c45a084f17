using UnityEngine;

public class Narnia : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			other.gameObject.GetComponent<playerHealth> ().makeDead();
		}
		// Every entering object is disabled; a player is marked dead first.
		other.gameObject.SetActive (false);
	}
}
