/*
 * Tracer projectile that destroys itself after despawnTime and deactivates itself on a trigger
 * hit; a Player hit also deals 10 damage through playerHealth.
 */
using UnityEngine;
using System.Collections;

public class TracerScript : MonoBehaviour {

    public float despawnTime;

	// Use this for initialization
	void Start () {

        StartCoroutine(Despawn());

	}

    IEnumerator Despawn ()
    {
        yield return new WaitForSeconds(despawnTime);
        Destroy(gameObject);
    }
    
    private void OnTriggerEnter(Collider other)
    {
        // The tags are checked independently, but a collider has one tag, so it matches at most
        // one branch.
        if(other.tag == "Player")
        {
            Debug.Log("Player");

            playerHealth health = other.gameObject.GetComponent<playerHealth>();

            if (health != null)
            {
                health.addDamage(10f);   
            }

            gameObject.SetActive(false);
        }

        if (other.tag == "enemy")
        {
            Debug.Log("Enemy");
            
            gameObject.SetActive(false);
        }

        if (other.tag == "ground")
        {
            Debug.Log("ground");

            gameObject.SetActive(false);
        }
    }
}
