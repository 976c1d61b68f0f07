using UnityEngine;

public class ice_code : MonoBehaviour
{
    Vector4 temp;
    // Start is called before the first frame update
    void Start()
    {
        // The colour is stored as a Vector4, so indices 0 to 3 are r, g, b, a.
        temp = gameObject.GetComponent<SpriteRenderer>().color;
    }

    bool ran_flag = false;
    void FixedUpdate()
    {
        // Alpha always drops 0.005 per step, about 196 steps from 1 to below 0.02. When melting,
        // green falls 0.03 per step; once green reaches 0, red and alpha fall too.
        temp[3] -= 0.005f;
        if(ran_flag)
        {
            temp[1] -= 0.03f;
            if(temp[1] <= 0)
            {
                temp[0] -= 0.03f;
                temp[3] -= 0.03f;
            }
        }
        gameObject.GetComponent<SpriteRenderer>().color = temp;
        if (temp[3] < 0.02f)
        {
            Destroy(gameObject);
        }
    }

    public void Ran()
    {
        ran_flag = true;
    }
}
