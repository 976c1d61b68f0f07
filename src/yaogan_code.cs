using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Touch joystick. With settings.moveable_scroll_flag on, pointer-down moves the centre to the
/// finger; otherwise the centre stays at this object's place. While held, the stick follows the
/// finger within radius and pushes the player sideways like the keyboard's axis; pointer-up
/// returns it to rest.
/// </summary>
public class yaogan_code : EventTrigger
{
    // The knob; it sits in the same parent as this object.
    public RectTransform m_stick;
    public float radius = 100f;
    private float moveSpeed = 6f;

    private RectTransform rect;
    private Rigidbody2D m_Rigidbody2D;
    private Vector2 rest_position;
    private Vector2 central_position;
    private Vector2 offset;
    private bool hold_flag = false;

    void Awake()
    {
        rect = transform as RectTransform;
        // follow_yaogan1 may ask for the centre before Start.
        rest_position = rect.anchoredPosition;
        central_position = rest_position;
    }

    void Start()
    {
        // Looks up an object named exactly "player", as click_jump_button does.
        m_Rigidbody2D = GameObject.Find("player").GetComponent<Rigidbody2D>();
    }

    public Vector2 GetCentralPosition()
    {
        return central_position;
    }

    // A screen point in this object's anchored space; the canvas is a screen-space overlay at
    // scale 1, where a RectTransform's position is in screen pixels.
    Vector2 to_anchored(Vector2 screen_position)
    {
        return rect.anchoredPosition + screen_position - (Vector2)rect.position;
    }

    void move_stick(Vector2 screen_position)
    {
        offset = to_anchored(screen_position) - central_position;
        if (offset.magnitude > radius)
            offset = offset.normalized * radius;
        if (m_stick != null)
            m_stick.anchoredPosition = central_position + offset;
    }

    void release()
    {
        hold_flag = false;
        central_position = rest_position;
        offset = Vector2.zero;
        if (m_stick != null)
            m_stick.anchoredPosition = central_position;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        hold_flag = true;
        if (kanji.settings.moveable_scroll_flag)
            central_position = to_anchored(eventData.position);
        move_stick(eventData.position);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        if (hold_flag)
            move_stick(eventData.position);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        release();
    }

    void OnDisable()
    {
        // A hidden joystick gets no pointer-up, so it lets go here.
        release();
    }

    void FixedUpdate()
    {
        if (hold_flag)
        {
            // As player.FixedUpdate does with the axis: the stick at full radius is axis 1.
            Vector2 Vector2_move = new Vector2(offset.x / radius, 0f);
            Vector2_move *= 2f;

            m_Rigidbody2D.AddForce(Vector2_move * moveSpeed);
        }
    }
}
