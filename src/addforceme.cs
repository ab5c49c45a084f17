/*
 * Applies a force for a single frame each time m_forceFlag is set, then clears the flag.
 */
using UnityEngine;

public class addforceme : MonoBehaviour {

	public float m_forcePower;
	public bool m_forceFlag;
	public Rigidbody m_rigidBody;
	public float m_directionX;
	public float m_directionY;
	public float m_directionZ;
	
	// Use this for initialization
	void Start () {
		m_rigidBody = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (m_rigidBody != null && m_forceFlag == true) {
			Vector3 addForce = new Vector3(m_directionX, m_directionY, m_directionZ);
			// The direction vector also serves as the world-space point where the force is
			// applied.
			m_rigidBody.AddForceAtPosition (addForce*m_forcePower, addForce);
			m_forceFlag = false;
		}
	}
}
