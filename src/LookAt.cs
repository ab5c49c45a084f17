/*
 * Each frame it casts a ray from the mouse through the main camera and turns shoulderTrans toward
 * the hit point, moved onto this object's z.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {
	public Vector3 lookPos;
	public Transform shoulderTrans;
	int i = 0;
	void HandleAimingPos() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		// On a miss, lookPos keeps its previous value.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
			Vector3 tempPos = hit.point;
			tempPos.z = transform.position.z;
			lookPos = tempPos;
		}
	}

	void HandleShoulder() {
		shoulderTrans.LookAt (lookPos);
	}
	// Use this for initialization
	void Start () {
	
	}


	
	// Update is called once per frame
	void Update () {
		HandleAimingPos ();
		HandleShoulder ();
	}

}
