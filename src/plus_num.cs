/*
 * Raises a percentage shown on a TextMesh by one at random intervals: the first step waits 50
 * fixed steps, and each later wait is drawn from 5 to 79.
 */
using UnityEngine;

public class plus_num : MonoBehaviour
{
    private int count;
    private int random_count;
    private int random_int = 50;

    private TextMesh tm;

    // Start is called before the first frame update
    void Start()
    {
        tm = this.GetComponent<TextMesh>();
    }

    void FixedUpdate()
    {
        random_count += 1;
        if (random_count >= random_int)
        {
            count += 1;
            tm.text = count.ToString() + "%";
            random_count = 0;

            // Random.Range with integers excludes the upper bound, so waits run from 5 to 79
            // steps.
            random_int = Random.Range(5, 80);
        }

    }
}
