using UnityEngine;

/// <summary>
/// Draws a line from a fixed start point toward the player, ending where a 2D ray first hits a
/// collider. The fire object sits at that hit point.
/// </summary>
public class line_code : MonoBehaviour
{
	public GameObject m_player, m_fire,
        //标杆对象
        m_startGameobj;

    //线性渲染器
    LineRenderer lr;

    RaycastHit2D info;

    //起点的坐标
    Vector3 start_point;
    // Start is called before the first frame update
    void Start()
    {
         //标杆位置的x,y坐标，小车位置的z坐标
        start_point = new Vector3(m_startGameobj.transform.position.x, m_startGameobj.transform.position.y, transform.position.z);

        //获取线性渲染器组件
        lr = gameObject.GetComponent<LineRenderer>();
        //只有2个点
        lr.positionCount = 2;
        //设置好起点的位置
        lr.SetPosition(0, start_point);
    }

    // Update is called once per frame
    void Update()
    {
        //方向、终点到起点的方向
        info = Physics2D.Raycast(start_point, m_player.transform.position - start_point);

        //因为长度不确定，所以Z坐标必然还是平面的Z坐标
        lr.SetPosition(1, info.point);

        // The fire is offset by (0.2, 1.5) from the hit point.
        m_fire.transform.position = info.point + new Vector2(0.2f, 1.5f);
    }
}
