/*
 * Moves its object up and to the left by 0.01 per fixed step until its y passes -4; it starts at
 * once unless sence_control.be_entrance_flag is set, or when my_start is called.
 */
using UnityEngine;

public class up25 : MonoBehaviour
{
    Vector3 pos;
    bool up_flag;

    void Start()
    {
        up_flag = !kanji.sence_control.be_entrance_flag;
    }

    public void my_start()
    {
        up_flag = true;
    }

    private void FixedUpdate()
    {
        if (!up_flag)
            return;
        pos = transform.position;
        pos.y += 0.01f;
        pos.x -= 0.01f;
        // The check comes before the write, so the final step still moves the object, ending just
        // above -4.
        if (pos.y > -4f)
        {
            up_flag = false;
        }
        transform.position = pos;
    }
}
