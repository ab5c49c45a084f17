/*
 * Handles a hit on one enemy body part. Hit sets a hit animation from the player's side and this
 * part's yaw, passes the hit to each zombie component found above it, adds a part-scaled score,
 * plays a sound and subtracts m_damage from hp. References that are still missing are looked up
 * again each Update, so Hit skips any that stay null, except hp.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputDamage : MonoBehaviour {
	public EnemyHealth hp;
	public string DebugString;
	public int m_damage;
	private playerController m_playerController;
	public Animator m_animator;
	/// <summary>
	/// The switches in Hit read this as 1 for head, 2 for body and 3 for legs; other values match
	/// no case.
	/// </summary>
	public int m_partBody;
	private bulletManager m_bulletManager;
	public AudioSource m_audioSource;
	private saveDataObj m_saveDataObj;

	void Awake() {
		if (hp != null) {
			m_saveDataObj = hp.m_saveDataObj;
		}
		m_audioSource = GetComponentInParent<AudioSource> ();
		m_bulletManager = FindObjectOfType<bulletManager> ();
	}

	// Use this for initialization
	void Start () {
		if (hp != null && m_saveDataObj == null) {
			m_saveDataObj = hp.m_saveDataObj;
		}
		m_playerController = FindObjectOfType<playerController>();
		m_animator = GetComponentInParent<Animator> ();

	}
	
	// Update is called once per frame
	void Update () {
		// This keeps retrying every frame until hp exposes a save object, so one that is assigned
		// later is still picked up.
		if (hp != null && m_saveDataObj == null) {
			m_saveDataObj = hp.m_saveDataObj;
		}
		if (m_audioSource == null) {
			m_audioSource = GetComponentInParent<AudioSource> ();
		}
		if (m_bulletManager == null) {
			m_bulletManager = FindObjectOfType<bulletManager> ();
		}
		if (m_animator == null) {
			m_animator = GetComponentInParent<Animator>();
		}
	}

	void HitPartBody() {
		if (m_playerController == null) {
			m_playerController = FindObjectOfType<playerController>();
		}

		if (m_playerController != null) {
			// When the player is at or left of this part, the yaw bands near 0, 90, 180 and 270
			// set hitIndex to 4, 3, 1 and 2 for the head, or 8, 6, 7 and 5 for the body. A yaw of
			// exactly 45, 135, 225 or 315, or a legs hit, leaves hitIndex unchanged.
			if (m_playerController.transform.position.x <= transform.position.x) {
				if ((transform.rotation.eulerAngles.y > 315f) || (transform.rotation.eulerAngles.y < 45f)) {
					if (m_partBody == 1) {
						if (m_animator != null) {
							m_animator.SetInteger("hitIndex", 4);
						}
					} else if (m_partBody == 2) {
						if (m_animator != null) {
							m_animator.SetInteger("hitIndex", 8);
						}
					}
				}
				if (transform.rotation.eulerAngles.y > 45f) {
					if (transform.rotation.eulerAngles.y < 135f) {
						if (m_partBody == 1) {
							if (m_animator != null) {
								m_animator.SetInteger("hitIndex", 3);
							}
						} else if (m_partBody == 2) {
							if (m_animator != null) {
								m_animator.SetInteger("hitIndex", 6);
							}
						}
					}
				}
				if (transform.rotation.eulerAngles.y > 135f) {
					if (transform.rotation.eulerAngles.y < 225f) {
						if (m_partBody == 1) {
							if (m_animator != null) {
								m_animator.SetInteger("hitIndex", 1);
							}
						} else if (m_partBody == 2) {
							if (m_animator != null) {
								m_animator.SetInteger("hitIndex", 7);
							}
						}
					}
				}
				if (transform.rotation.eulerAngles.y > 225f) {
					if (transform.rotation.eulerAngles.y < 315f) {
						if (m_partBody == 1) {
							if (m_animator != null) {
								m_animator.SetInteger("hitIndex", 2);
							}
						} else if (m_partBody == 2) {
							if (m_animator != null) {
								m_animator.SetInteger("hitIndex", 5);
							}
						}
					}
				}
			} else {
				// When the player is to the right, each band takes the codes of the band 180
				// degrees away above; for example, yaw 10 on the head gives 1 instead of 4.
				if ((transform.rotation.eulerAngles.y > 315f) || (transform.rotation.eulerAngles.y < 45f)) {
					if (m_partBody == 1) {
						if (m_animator != null) {
							m_animator.SetInteger("hitIndex", 1);
						}
					} else if (m_partBody == 2) {
						if (m_animator != null) {
							m_animator.SetInteger("hitIndex", 7);
						}
					}
				}
				if (transform.rotation.eulerAngles.y > 45f) {
					if (transform.rotation.eulerAngles.y < 135f) {
						if (m_partBody == 1) {
							if (m_animator != null) {
								m_animator.SetInteger("hitIndex", 2);
							}
						} else if (m_partBody == 2) {
							if (m_animator != null) {
								m_animator.SetInteger("hitIndex", 5);
							}
						}
					}
				}
				if (transform.rotation.eulerAngles.y > 135f) {
					if (transform.rotation.eulerAngles.y <225f) {
						if (m_partBody == 1) {
							if (m_animator != null) {
								m_animator.SetInteger("hitIndex", 4);
							}
						} else if (m_partBody == 2) {
							if (m_animator != null) {
								m_animator.SetInteger("hitIndex", 8);
							}
						}
					}
				}
				if (transform.rotation.eulerAngles.y > 225f) {
					if (transform.rotation.eulerAngles.y < 315f) {
						if (m_partBody == 1) {
							if (m_animator != null) {
								m_animator.SetInteger("hitIndex", 3);
							}
						} else if (m_partBody == 2) {
							if (m_animator != null) {
								m_animator.SetInteger("hitIndex", 6);
							}
						}
					}
				}
			}
			// The trigger fires whenever a player was found, even when hitIndex was left
			// unchanged.
			if (m_animator != null) {
				m_animator.SetTrigger("RangeAtack");
			}
		}
	}

	public void Hit(int damage, float y) {
		HitPartBody ();
		// Each of the three zombie types is looked up on its own, so a parent carrying several
		// gets the hit once from each of them.
		EnemyZombie ez = GetComponentInParent<EnemyZombie> ();
		if (ez != null) {
			switch (m_partBody) {
			case 1: //head
				ez.hitHead (y);
				break;
			case 2: // body
				ez.hitBody(y);
				break;
			case 3: //legs
				ez.hitLegs(y);
				break;
			}
		}

		EnemyZombieExtrime ezE = GetComponentInParent<EnemyZombieExtrime> ();
		if (ezE != null) {
			switch (m_partBody) {
			case 1: //head
				ezE.hitHead (y);
				break;
			case 2: // body
				ezE.hitBody(y);
				break;
			case 3: //legs
				ezE.hitLegs(y);
				break;
			}
		}
		Jason2EnemyZombie ezJ = GetComponentInParent<Jason2EnemyZombie> ();
		if (ezJ != null) {
			switch (m_partBody) {
			case 1: //head
				ezJ.hitHead (y);
				break;
			case 2: // body
				ezJ.hitBody(y);
				break;
			case 3: //legs
				ezJ.hitLegs(y);
				break;
			}
		}
		// The score is m_damage times 3 for the head, 2 for the body and 1 for the legs; for
		// example, 10 on the head adds 30.
		if (m_saveDataObj != null) {
			int tempDamage = m_damage;
			switch (m_partBody) {
			case 1: //head
				tempDamage *= 3;
				break;
			case 2: // body
				tempDamage *= 2;
				break;
			case 3: //legs
				tempDamage *= 1;
				break;
			}
			m_saveDataObj.addScore(tempDamage);
		}
		if (m_bulletManager != null && m_audioSource != null) {
			m_bulletManager.soundHitReactionZombie(m_audioSource);
		}
		// Health drops by the unscaled m_damage, since the part multiplier affects only the score.
		hp.CurHealth -= m_damage;	
	}
}
