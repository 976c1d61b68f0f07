/*
 * Counts fixed steps. For the first 29 steps, it raises every Light2D in x in proportion to the
 * count. After step 200, it stops the particles, fades the lights and the second audio source, and
 * destroys the parent 2 s later.
 */
using System.Collections.Generic;
using UnityEngine;
using Lighting2D;

public class fire_selfkill : MonoBehaviour
{
    private int count;

    public List<GameObject> x;

    private void Awake()
    {
        count = 0;
    }

    void destroyParent()
    {
        Destroy(transform.parent.gameObject);
    }
    bool final_flag = false;
    private void FixedUpdate()
    {
        if (final_flag == true)
        {
            // Needs at least two AudioSources on this object, because index 1 is faded.
            gameObject.GetComponents<AudioSource>()[1].volume -= 0.01f;
            foreach (var fire_part in x)
            {
                if (fire_part.GetComponent<Light2D>() != null && fire_part.GetComponent<Light2D>().Intensity > 0.02)
                    fire_part.GetComponent<Light2D>().Intensity -= 0.02f;
            }
            return;
        }

        count++;
        if (count < 30)
        {
            foreach (var fire_part in x)
            {
                if (fire_part.GetComponent<Light2D>() != null)
                    fire_part.GetComponent<Light2D>().Intensity = (4.0f / 150.0f) * count;
            }
        }
        if (count > 200)
        {
            final_flag = true;
            foreach (var fire_part in x)
            {

                fire_part.GetComponent<ParticleSystem>().Stop();
                // One delayed destroyParent call is scheduled for each entry in x.
                Invoke("destroyParent", 2.0f);
            }
        }

    }
}
