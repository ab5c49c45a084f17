/*
 * Handles a thrown hammer that starts as a trigger and turns solid once clear of its thrower.
 * Update waits until the hammer is more than 0.3 units from m_throwZombie along X, then makes both
 * colliders solid, once; hits count only after that. A player hit spawns blood, removes the hammer
 * and deals 10 damage. An enemy other than the thrower gets blood, aggression onto the thrower and
 * damage, and the hammer stays.
 */
using UnityEngine;

public class hummerScript : MonoBehaviour {

    public GameObject bodyBloodParticle;

    private Rigidbody m_rigidBody;

    public EnemyZombie m_throwZombie;

    float m_delayBeforeCollider = 0.2f;
    float m_delayBeforeColliderCount;
    bool m_collider;
    BoxCollider m_boxCollider;
    CapsuleCollider m_capsuleCollider;
    // Use this for initialization
    void Start() {
        m_boxCollider = GetComponent<BoxCollider>();
        m_capsuleCollider = GetComponent<CapsuleCollider>();
        m_rigidBody = GetComponent<Rigidbody>();
        // Start uses both colliders without null checks, so the object needs a BoxCollider and a
        // CapsuleCollider. As triggers they let the hammer pass out of the thrower's body.
        m_boxCollider.isTrigger = true;
        m_capsuleCollider.isTrigger = true;



    }

    // Update is called once per frame
    void Update() {
        if (!m_collider) {
            // m_throwZombie must be assigned before the first Update. For example, a thrower at x
            // = 2 and a hammer at x = 2.4 give 0.4, which is over 0.3, so the colliders turn
            // solid.
            if (Mathf.Abs(m_throwZombie.transform.position.x - transform.position.x) > 0.3f) {
                m_collider = true;
                if (m_boxCollider != null) {
                    Debug.Log("BOXCOLLIDER");
                    m_boxCollider.isTrigger = false;

                }
                if (m_capsuleCollider != null) {
                    Debug.Log("CAPSULECOLLIDER");
                    m_capsuleCollider.isTrigger = false;

                }
                Debug.Log("m_collider");

            }
        }

    }

    private void OnTriggerEnter(Collider other) {
        if (m_collider) {
            if (other.tag == "Player") {
                Instantiate(bodyBloodParticle, transform.position, transform.rotation);
                Destroy(gameObject);


                playerController _playerController = other.gameObject.GetComponent<playerController>();
                if (_playerController != null) {
                    playerHealth _playerHealth = _playerController.GetComponent<playerHealth>();
                    if (_playerHealth != null) {
                        _playerHealth.addDamage(10f);
                    }
                }
            } else if (other.tag == "enemy") {

                EnemyZombie enemy = other.GetComponentInParent<EnemyZombie>();

                if (enemy != null) {
                    if (m_throwZombie != null) {
                        if (enemy.gameObject != m_throwZombie.gameObject) {
                            Instantiate(bodyBloodParticle, transform.position, transform.rotation);

                            enemy.detectedTarget = m_throwZombie.transform;
                            enemy.m_enemyAggr = true;
                            enemy.enemyDamage();
                        }
                    }
                }

            }
        }

    }

    // Once solid, the hammer's contacts come as collisions; they are handled as trigger contacts.
    private void OnCollisionEnter(Collision collision) {
        OnTriggerEnter(collision.collider);
    }
}
