/*
 * Once Ran is called, green falls 0.015 per physics step; after green reaches 0, red and alpha
 * fall at the same rate, and the plank is destroyed when alpha drops below 0.02.
 */
using UnityEngine;

public class stable_plank_code : MonoBehaviour
{

    Vector4 sprite_color;
    bool ran_flag = false;
    // Start is called before the first frame update
    void Start()
    {
        sprite_color = gameObject.GetComponent<SpriteRenderer>().color;
    }

    public void Ran(){
        ran_flag = true;
    }

private void FixedUpdate()
    {

       
        if(ran_flag){
            sprite_color[1] -= 0.015f;
            if(sprite_color[1] <= 0){
                sprite_color[0] -= 0.015f;
                sprite_color[3] -= 0.015f;
            }

        }
        

        gameObject.GetComponent<SpriteRenderer>().color = sprite_color;
        // This check runs with or without Ran, so a plank whose starting alpha is already below
        // 0.02 is destroyed on its first step.
        if(sprite_color[3] < 0.02f){
            GameObject.Destroy(gameObject);
        }


    }
}
