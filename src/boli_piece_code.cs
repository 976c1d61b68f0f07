using UnityEngine;

public class boli_piece_code:MonoBehaviour
{
    private Color temp;
    // Start is called before the first frame update
    private void Start()
    {
        temp = gameObject.GetComponent<MeshRenderer>().material.color;
    }

    private void FixedUpdate()
    {
        // At 0.0003 per fixed step, full alpha reaches 0.001 after about 3330 steps.
        temp[3] -= 0.0003f;
        gameObject.GetComponent<MeshRenderer>().material.color = temp;
        if (temp[3] <= 0.001)
        {
            Destroy(gameObject);
        }
    }
}
