using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Follows the target with a lagging, border-limited camera, offset further left while the player
/// faces left.
/// </summary>
public class CameraFollow : MonoBehaviour {
	public Transform target;            // The position that that camera will be following.
	public GameObject m_leftBorder;            // The left limit of the camera movement.
	public GameObject m_rightBorder;            // The right limit of the camera movement.
	public float smoothing = 0.01f;
	
	Vector3 offset;                     // The initial offset from the target.
	
	void Start ()
	{
		// Calculate the initial offset.
		offset = transform.position - target.position;
	}
	
	void FixedUpdate ()
	{
		bool facingRight = true;
		if (target != null) {
			playerController playerControllerscript = target.gameObject.GetComponent<playerController> ();
			facingRight = playerControllerscript.GetFacingRight ();
		}

		if (target != null) {
			// Create a postion the camera is aiming for based on the offset from the target.
			Vector3 targetCamPos = target.position + offset;
			
			// Smoothly interpolate between the camera's current position and it's target position.

			if (facingRight) {
				targetCamPos.x = targetCamPos.x;
			} else {
				// Facing left, the camera aims 5 units further left, showing more of the level on
				// that side.
				targetCamPos.x = targetCamPos.x - 5f;
			}

			if (m_leftBorder != null) {
				// Within 10 units of the left border the camera may still move right but never
				// further left.
				if (m_leftBorder.transform.position.x + 10f >= transform.position.x) {
					if (targetCamPos.x < transform.position.x) {
						targetCamPos.x = transform.position.x;
					}
				}
			}

			if (m_rightBorder != null) {
				// At or past the right border the camera may move left but never further right.
				if (m_rightBorder.transform.position.x <= transform.position.x) {
					if (targetCamPos.x > transform.position.x) {
						targetCamPos.x = transform.position.x;
					}
				}
			}

			// Each fixed step closes 4% of the remaining gap; 10 units away, it moves 0.4.
			transform.position = Vector3.Lerp (transform.position, targetCamPos, 0.040f);
		}
		
	}
}
