/*
 * Sets a LineRenderer as a straight shot line from this object along its forward axis. The line
 * ends distance ahead when hitFlag is set, or range ahead otherwise. setPoint only stores three
 * coordinates. RayFunction casts a 25-unit ray against every layer except ignoreList and draws it
 * as a debug line.
 */
using UnityEngine;

public class shootBullet : MonoBehaviour
{
    Ray shootRay;
    public bool hitFlag = false;
    public RaycastHit shootHit;
    int shootableMask;
    LineRenderer gunLine;
    public float point_x;
    public float point_y;
    public float point_z;
    public LayerMask ignoreList;
    public float distance;
    public float range = 10;
    

    public void setPoint(float x, float y, float z)
    {
        point_x = x;
        point_y = y;
        point_z = z;
    }
    void RayFunction()
    {
        float max_range = 25.0f;

        Ray ray = new Ray(transform.position, transform.forward);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, max_range, ~ignoreList))
        {
        }

        Debug.DrawRay(transform.position, transform.forward * max_range, Color.red);
    }
    void Awake()
    {
        // Needs a LineRenderer on the same object. hitFlag, distance and range are read only here,
        // so changing them later does not move the line.
        shootableMask = LayerMask.GetMask("Shootable");
        gunLine = GetComponent<LineRenderer>();
        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;
        gunLine.SetPosition(0, transform.position);
        if (hitFlag)
        {
            gunLine.SetPosition(1, shootRay.origin + shootRay.direction * distance);
        }
        else
        {
            gunLine.SetPosition(1, shootRay.origin + shootRay.direction * range);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


}
