/*
 * On each left mouse press, spawns a copy of the tracer prefab at the spawn point and launches it
 * along this object's local x axis at tracerSpeed.
 */
using UnityEngine;

public class ShootScript : MonoBehaviour {

    public Rigidbody tracer;
    public Transform tracerSpawnPoint;
    [Space(10)]
    public float tracerSpeed;  

    void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            tracer.transform.rotation = tracerSpawnPoint.transform.rotation;

            Rigidbody tracerSpawned = Instantiate(tracer, tracerSpawnPoint.transform.position, tracerSpawnPoint.transform.rotation);
            tracerSpawned.velocity = transform.TransformDirection(Vector3.right * tracerSpeed);
        }
    }
}
