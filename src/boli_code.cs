using UnityEngine;

public class boli_code : MonoBehaviour
{
    /// <summary>
    /// The pane shatters: each child piece comes loose, starts fading (boli_piece_code) and is
    /// pushed away from the blast with 1000, as boom_trigger_code pushes; the pane is removed.
    /// </summary>
    public void Boom(Vector3 position)
    {
        // From the last child down, as detaching a piece shifts the indices after it.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Transform piece = transform.GetChild(i);
            piece.SetParent(null);
            piece.gameObject.GetComponent<boli_piece_code>().enabled = true;

            Rigidbody2D rg = piece.gameObject.GetComponent<Rigidbody2D>();
            if (rg == null)
            {
                rg = piece.gameObject.AddComponent<Rigidbody2D>();
            }
            rg.bodyType = RigidbodyType2D.Dynamic;
            rg.AddForce((piece.position - position).normalized * 1000);
        }

        // Destroy acts at the end of the frame; the pieces are no longer children by then.
        Destroy(gameObject);
    }
}
