using UnityEngine;

/// <summary>
/// Floating score label: each fixed step it rises 0.04 and loses 0.008 alpha. It is destroyed under
/// 0.02 alpha, about 60 steps from full alpha.
/// </summary>
public class score_up_kiete : MonoBehaviour
{
    private Color text_color;
    private TextMesh text_mesh;
    private Vector3 pos;
    // Start is called before the first frame update
    void Start()
    {
        text_mesh = gameObject.GetComponent<TextMesh>();
        text_color = text_mesh.color;
    }
    // Update is called once per frame
    void FixedUpdate()
    {
        pos = transform.position;
        pos.y += 0.04f;
        transform.position = pos;

        text_color[3] -= 0.008f;
        gameObject.GetComponent<TextMesh>().color = text_color;
        if (text_color[3] < 0.02f)
        {
            Destroy(gameObject);
        }
    }
}
