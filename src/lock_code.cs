using UnityEngine;

public class lock_code : MonoBehaviour
{
    private Vector4 temp;

    private bool ran_flag;
    // Start is called before the first frame update
    void Start()
    {
        temp = (Vector4)this.gameObject.GetComponent<SpriteRenderer>().color;
    }

    void FixedUpdate()
    {
        // Alpha drops 0.0025 per fixed step, so a fully opaque sprite fades over 400 steps, then
        // is destroyed.
        temp[3] -= 0.0025f;
        this.gameObject.GetComponent<SpriteRenderer>().color = temp;
        if (temp[3] <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
