/*
 * Fades a tree on every physics step: alpha drops 0.0025 per step, so from 1 it is destroyed after
 * about 393 steps. Once Ran is called, green falls 0.015 per step, and after green reaches 0 red
 * and alpha also fall 0.015, which speeds up its removal.
 */
using UnityEngine;

public class tree_code : MonoBehaviour
{
    Vector4 sprite_color;
    bool ran_flag = false;
    void Start()
    {
        sprite_color = gameObject.GetComponent<SpriteRenderer>().color;
    }

    private void FixedUpdate()
    {

        sprite_color[3] -= 0.0025f;
        if(ran_flag){
            sprite_color[1] -= 0.015f;
            if(sprite_color[1] <= 0){
                sprite_color[0] -= 0.015f;
                sprite_color[3] -= 0.015f;
            }

        }
        

        gameObject.GetComponent<SpriteRenderer>().color = sprite_color;
        if(sprite_color[3] < 0.02f){
            GameObject.Destroy(gameObject);
        }


    }


    public void Ran(){
        ran_flag = true;
    }
}
