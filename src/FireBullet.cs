/*
 * Spawns the projectile prefab at this object's position while Fire1 is held, at most once every
 * timeBetweenBullets seconds, yawed toward the player's facing.
 */
using UnityEngine;

public class FireBullet : MonoBehaviour {

	public GameObject projectile;
	private float nextBullet;
	public float timeBetweenBullets = 0.15f;

	// Use this for initialization
	void Awake () {
		nextBullet = 0f;
	}

	void Start() {
	}
	// Update is called once per frame

	void Update () {
		playerController pc = transform.root.GetComponent<playerController>();
		if (Input.GetAxisRaw ("Fire1") > 0 && nextBullet < Time.time) {
			nextBullet = Time.time + timeBetweenBullets;

			Vector3 rot;
			// A facing of -1 gives a yaw of -90 degrees and any other value gives 90.
			if (pc.GetFacing() == -1) {
				rot = new Vector3 (0f, -90f, 0f);
			} else {
				rot = new Vector3 (0f, 90f, 0f);
			}
			Instantiate(projectile, transform.position, Quaternion.Euler(rot));
		}
	}
}
