/*
 * Lowers the mesh material's alpha by 0.0003 each fixed step and destroys the object at 0.001 or
 * below; from alpha 1 that takes about 3330 steps.
 */
using UnityEngine;

public class boli_piece_code:MonoBehaviour
{
    private Color piece_color;
    // Start is called before the first frame update
    private void Start()
    {
        piece_color = gameObject.GetComponent<MeshRenderer>().material.color;
    }

    private void FixedUpdate()
    {
        piece_color[3] -= 0.0003f;
        gameObject.GetComponent<MeshRenderer>().material.color = piece_color;
        if (piece_color[3] <= 0.001)
        {
            Destroy(gameObject);
        }
    }
}
