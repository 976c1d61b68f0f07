using UnityEngine;

public class follow_something : MonoBehaviour
{
    public GameObject m_something;
    public Vector3 m_offset;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Position only, set every frame; rotation is not followed.
        transform.position = m_something.transform.position + m_offset;
    }
}
