using UnityEngine;

/// <summary>
/// The wings hang under the player object (player.wings). Shown, they raise its jump force; lit,
/// they fade out, then the jump force is reset and the wings object is deactivated.
/// </summary>
public class wings_code : MonoBehaviour
{
    Color original_color;
    Vector4 sprite_color;
    bool ran_flag = false;
    player m_player;

    // Awake runs when the wings are first activated, before kanji_press_anime calls my_start.
    void Awake()
    {
        original_color = gameObject.GetComponent<SpriteRenderer>().color;
        sprite_color = original_color;
    }

    public void my_start()
    {
        // Wings burnt before come back whole.
        ran_flag = false;
        m_player = transform.parent.GetComponent<player>();
        sprite_color = original_color;
        gameObject.GetComponent<SpriteRenderer>().color = original_color;
        if (m_player != null)
        {
            m_player.set_jumpForce(700f);
        }
    }

    public void Ran(){
        ran_flag = true;
    }

    private void FixedUpdate()
    {
        // Lit wings lose 0.02 alpha per step: about 50 steps, 1 s, from full.
        if(ran_flag){
            sprite_color[3] -= 0.02f;
            gameObject.GetComponent<SpriteRenderer>().color = sprite_color;
            if(sprite_color[3] < 0.02f){
                ran_flag = false;
                if (m_player != null)
                {
                    m_player.reset_jumpForce();
                }
                gameObject.SetActive(false);
            }
        }
    }
}
