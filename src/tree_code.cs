using UnityEngine;

public class tree_code : MonoBehaviour
{
    Vector4 temp;
    bool ran_flag = false;
    void Start()
    {
        temp = (Vector4) gameObject.GetComponent<SpriteRenderer>().color;
    }

    private void FixedUpdate()
    {

        // Trees fade by 0.0025 per step even when unlit. From alpha 1 that is about 392 steps, or
        // about 7.8 s at the default 0.02 s step.
        temp[3] -= 0.0025f;
        if(ran_flag){
            temp[1] -= 0.015f;
            if(temp[1] <= 0){
                temp[0] -= 0.015f;
                temp[3] -= 0.015f;
            }

        }
        

        gameObject.GetComponent<SpriteRenderer>().color = temp;
        if(temp[3] < 0.02f){
            GameObject.Destroy(gameObject);
        }


    }


    public void Ran(){
        ran_flag = true;
    }
}
