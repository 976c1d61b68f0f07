/*
 * Runs a staged light flash. Start enables the Light2D and destroys every non-null object in
 * deslist. Stage 1 raises intensity up to 1.5 and distance by 2 per step until distance reaches
 * 20. Stage 2 dims intensity to 0 or below. Later stages only count steps.
 */
using UnityEngine;
using System.Collections.Generic;
using Lighting2D;

public class boom_light:MonoBehaviour
{
    private int stage_num;
    private Light2D l2d;
    public List<GameObject> deslist;
    // Start is called before the first frame update
    private void Start()
    {
        l2d = this.GetComponent<Light2D>();
        l2d.enabled = true;
        stage_num = 1;
        foreach(var temp_obj in deslist)
        {
            if (temp_obj != null) {
                Destroy(temp_obj);
            }
        }
    }

    private void FixedUpdate()
    {
        if (this.stage_num == 1)
        {
            if (l2d.Intensity < 1.5)
            {
                l2d.Intensity += 0.15f;
            }
            if (l2d.LightDistance < 20)
            {
                l2d.LightDistance += 2;
            }
            else
            {
                this.stage_num = 2; 
            }
        } else if (this.stage_num == 2)
        {
            if (l2d.Intensity > 0)
            {
                l2d.Intensity -= 0.05f;
            } else
            {
                this.stage_num = 3;
            }

        } else if (this.stage_num > 2)
        {
            // From stage 3 the value works as a step counter, so the parent object is destroyed
            // 198 steps after dimming ends.
            this.stage_num++;
            if (this.stage_num > 200)
            {
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
