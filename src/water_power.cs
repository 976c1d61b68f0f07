using UnityEngine;

public class water_power : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // Lift applies only below y = -13 and grows with depth. Non-players get 40 times the lift,
        // plus a steady sideways push of 2.
        float delt_h = -13f - other.transform.position.y;
        if (delt_h > 0f)
        {

            if (other.gameObject.tag == "Player")
            {
                // Everything that enters must have a Rigidbody2D.
                other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(2, delt_h));
            }
            else
            {
                other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(2, delt_h * 40f));
            }
        }



    }
}
