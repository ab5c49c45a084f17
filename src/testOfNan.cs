using UnityEngine;

public class testOfNan : MonoBehaviour
{
    public GameObject m_parent;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Disables the parent once this transform's x becomes NaN.
        if (float.IsNaN(transform.position.x))
        {
            m_parent.SetActive(false);
        }
    }
}
