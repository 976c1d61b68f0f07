/*
 * While an object stays inside this trigger, it pushes a winged player upward toward target_y.
 * Random noise is added to the push.
 */
using UnityEngine;

public class fly_trigger_code : MonoBehaviour
{
    public float target_y;

    void OnTriggerStay2D(Collider2D other)
    {
        float acc = target_y - other.transform.position.y;
        // Example: with target_y 10 and y 4, the base value is 6. Noise of −10 gives −4, so there
        // is no push. Noise of +5 gives 11, so the force is (0, 22).
        acc += UnityEngine.Random.Range(-20.0f, 20.0f);
        if (acc > 0)
        {
            if (other.gameObject.tag == "Player")
            {
                if (other.gameObject.GetComponent<player>().wings.activeInHierarchy)
                    other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0f, 2.0f*acc));
            }
        }
    }

}
