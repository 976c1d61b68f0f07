using UnityEngine;

/// <summary>
/// Floats the object upward 0.01 per fixed step until it passes y = 8. It starts already moving
/// unless be_entrance_flag is set.
/// </summary>
public class up : MonoBehaviour
{
    Vector3 pos;
    bool up_flag;
    // Start is called before the first frame update
    void Start()
    {
        if (kanji.sence_control.be_entrance_flag)
        {
            up_flag = false;
        }
        else
        {
            up_flag = true;
            
        }
    }

    public void my_start()
    {
        up_flag = true;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // 向上飘
        if (up_flag)
        {
            pos = transform.position;
            pos.y += 0.01f;
            if (pos.y > 8.0f)
            {
                up_flag = false;
            }

            transform.position = pos;
        }
    }
}
