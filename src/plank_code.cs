using UnityEngine;

public class plank_code : MonoBehaviour
{
    Vector4 temp;
    bool ran_flag = false;
    void Start()
    {
        temp = (Vector4) gameObject.GetComponent<SpriteRenderer>().color;
    }

    private void FixedUpdate()
    {

        // A spawned plank fades by 0.0025 per step even when unlit, as trees do: about 392 steps
        // from alpha 1. Once lit it also burns as stable_plank_code does.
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
