/*
 * Handles hits of a cleaver thrown by ThrowZombie's throws. Touching the player spawns blood,
 * removes the cleaver and deals 10 damage. Touching an enemy spawns blood and, when the thrower is
 * known, turns that enemy's aggression onto the thrower before damaging it.
 */
using UnityEngine;

public class cleverScript : MonoBehaviour {

    public GameObject bodyBloodParticle;

    private Rigidbody m_rigidBody;

    public EnemyZombie m_throwZombie;
    // Use this for initialization
    void Start() {
        m_rigidBody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update() {

    }

    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            Instantiate(bodyBloodParticle, transform.position, transform.rotation);
            // Destroy takes effect at the end of the frame, so the damage lines below still run.
            Destroy(gameObject);

            playerController _playerController = other.gameObject.GetComponent<playerController>();
            if (_playerController != null) {
                playerHealth _playerHealth = _playerController.GetComponent<playerHealth>();
                if (_playerHealth != null) {
                    _playerHealth.addDamage(10f);
                }
            }

        } else if (other.tag == "enemy") {
            Instantiate(bodyBloodParticle, transform.position, transform.rotation);

            EnemyZombie enemy = other.GetComponentInParent<EnemyZombie>();
            if (enemy != null) {
                if (m_throwZombie != null) {
                    enemy.detectedTarget = m_throwZombie.transform;
                    enemy.m_enemyAggr = true;
                    enemy.enemyDamage();
                }

            }
            Destroy(gameObject);

        }
    }
}
