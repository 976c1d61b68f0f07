using UnityEngine;

/// <summary>
/// Floating score label: each fixed step it rises 0.04 and loses 0.008 alpha. It is destroyed under
/// 0.02 alpha, about 60 steps from full alpha.
/// </summary>
public class score_up_kiete : MonoBehaviour
{
    private Color temp;
    private TextMesh tempTextMesh;
    private Vector3 pos;
    // Start is called before the first frame update
    void Start()
    {
        tempTextMesh = gameObject.GetComponent<TextMesh>();
        temp = tempTextMesh.color;
    }
    // Update is called once per frame
    void FixedUpdate()
    {
        pos = transform.position;
        pos.y += 0.04f;
        transform.position = pos;

        temp[3] -= 0.008f;
        gameObject.GetComponent<TextMesh>().color = temp;
        if (temp[3] < 0.02f)
        {
            Destroy(gameObject);
        }
    }
}
