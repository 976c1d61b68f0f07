/*
 * Glides its object toward a target in fixed-size steps each FixedUpdate, x and y separately, and
 * snaps onto the target once closer than one step. SetTarget uses the normal y step, 0.05, or 0.1
 * after beFast; SetDownTarget uses 0.25 for hard drops. The board controller sets a target for
 * every move, drop and fall.
 */
using UnityEngine;

public class smooth_move : MonoBehaviour
{
    private Vector3 target_pos;
    private Vector3 temp_pos;

    // FiexedUpdate每次的移动距离
    private float m_step_x, m_step_y, m_step_down;
    
    // 两种速度，普通速度，下落速度
    private bool normal_flag;
    
    void Start()
    {
        m_step_x = 0.2f;
        m_step_y = 0.05f;
        m_step_down = 0.25f;
        normal_flag = true;

        // Starts at its own position, so nothing moves until a target is set.
        target_pos = transform.position;
    }

    public void beFastinvoke()
    {
        m_step_y = 0.1f;
    }

    /// <summary>
    /// Unity runs Start after Instantiate returns, before the object's first update, so setting
    /// m_step_y right after spawning would be overwritten by Start's 0.05; the half-second delay
    /// lets Start run first.
    /// </summary>
    public void beFast()
    {
        // 参数为方法名
        Invoke(nameof(beFastinvoke), 0.5f);
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // 修改x坐标，靠近
        float offset_x = target_pos.x - transform.position.x;
        if (offset_x > m_step_x)
        {
            // 注意，不能直接操作position里面的x，编译器会出错
            temp_pos = transform.position;
            temp_pos.x += m_step_x;
            transform.position = temp_pos;
        }
        else if (offset_x < -m_step_x)
        {
            temp_pos = transform.position;
            temp_pos.x -= m_step_x;
            transform.position = temp_pos;
        }
        else
        {
            // Within one step the axis snaps exactly, e.g. 0.15 left at step 0.2, so it never
            // overshoots and jitters.
            temp_pos = transform.position;
            temp_pos.x = target_pos.x;
            transform.position = temp_pos;
        }
        
        // 修改y坐标，靠近
        float offset_y = target_pos.y - transform.position.y;
        if (normal_flag)
        {
            if (offset_y > m_step_y)
            {
                temp_pos = transform.position;
                temp_pos.y += m_step_y;
                transform.position = temp_pos;
            }
            else if (offset_y < -m_step_y)
            {
                temp_pos = transform.position;
                temp_pos.y -= m_step_y;
                transform.position = temp_pos;
            }
            else
            {
                temp_pos = transform.position;
                temp_pos.y = target_pos.y;
                transform.position = temp_pos;
            }
        }
        else
        {
            if (offset_y > m_step_down)
            {
                temp_pos = transform.position;
                temp_pos.y += m_step_down;
                transform.position = temp_pos;
            }
            else if (offset_y < -m_step_down)
            {
                temp_pos = transform.position;
                temp_pos.y -= m_step_down;
                transform.position = temp_pos;
            }
            else
            {
                temp_pos = transform.position;
                temp_pos.y = target_pos.y;
                transform.position = temp_pos;
            }
        }
    }
    
    // 设定移动的终点坐标，采用平缓速度
    public void SetTarget(Vector3 target)
    {
        normal_flag = true;
        target_pos = target;
    }

    /// <summary>
    /// Example: a hard drop of 6 units at 0.25 per step takes 24 fixed steps instead of 120 at
    /// 0.05.
    /// </summary>
    public void SetDownTarget(Vector3 target)
    {
        normal_flag = false;
        target_pos = target;
    }
}
