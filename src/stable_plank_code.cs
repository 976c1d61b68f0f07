using UnityEngine;

public class stable_plank_code : MonoBehaviour
{

    Vector4 temp;
    bool ran_flag = false;
    // Start is called before the first frame update
    void Start()
    {
        temp = (Vector4) gameObject.GetComponent<SpriteRenderer>().color;
    }

    public void Ran(){
        ran_flag = true;
    }

private void FixedUpdate()
    {

       
        // Once lit, green falls by 0.015 per step. At 0, red and alpha fall too, and the object is
        // destroyed below 0.02 alpha, about 133 steps from full.
        if(ran_flag){
            temp[1] -= 0.015f;
            if(temp[1] <= 0){
                temp[0] -= 0.015f;
                temp[3] -= 0.015f;
            }

        }
        

        // An unlit plank keeps its colour and is never destroyed.
        gameObject.GetComponent<SpriteRenderer>().color = temp;
        if(temp[3] < 0.02f){
            GameObject.Destroy(gameObject);
        }


    }
}
