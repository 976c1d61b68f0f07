/*
 * Fades a Light2D in and out and makes it flicker, using zgrk_num as its phase. Phase 1 ramps up
 * to the configured intensity and then moves to phase 2. Phase 2 adds random flickers. Phase 3
 * ramps down to zero, disables the light and returns to phase 0. myAwake starts phase 1, and myKie
 * starts phase 3.
 */
using UnityEngine;

public class fire_light_random : MonoBehaviour
{
    Lighting2D.Light2D l2d;
    float m_Intensity;

    float randomA;
    bool raodong_flag = false;

    void Start()
    {
        l2d = GetComponent<Lighting2D.Light2D>();
        // The configured intensity is captured once; every ramp and flicker is measured against
        // it. myAwake must not run before Start, since l2d is assigned here.
        m_Intensity = l2d.Intensity;
        l2d.Intensity = 0.0f;
    }

    public int zgrk_num = 0;
    bool stage_flag = false;
    public void myAwake()
    {
        zgrk_num = 1;
        l2d.enabled = true;
    }
    public void myKie()
    {
        zgrk_num = 3;
    }
    float flicker_offset = 0;
    void FixedUpdate()
    {
        if (zgrk_num == 1)
        {
            if (l2d.Intensity < m_Intensity)
            {
                // Each step adds 1/20 of the target, so the ramp takes about 20 fixed steps. The
                // last step can overshoot slightly.
                l2d.Intensity += m_Intensity / 20.0f;
            }
            else
            {
                // The phase checks below are separate ifs, so the same step that reaches full
                // intensity also enters the phase-2 block.
                zgrk_num = 2;
            }
        }
        if (zgrk_num == 3)
        {
            if (l2d.Intensity > 0)
            {
                // Intensity can go one step below zero before the light is disabled.
                l2d.Intensity -= m_Intensity / 20.0f;
            }
            else
            {
                zgrk_num = 0;
                l2d.enabled = false;
            }
        }

        if (zgrk_num == 2)
        {
            if (!raodong_flag)
            {
                // Random.Range(0, 100) returns an integer from 0 to 99. Values above 80 match 19
                // of them, so each idle step has a 19% chance to start a flicker.
                int rad_gs = Random.Range(0, 100);
                if (rad_gs > 80)
                {
                    raodong_flag = true;
                    // Example: if randomA is 0.06, the offset grows by 0.003 per step for 20 steps
                    // up to 0.06, then falls back to 0 over about 20 steps. Intensity peaks at
                    // m_Intensity + 0.06. If randomA is exactly 0, the flicker ends within two
                    // steps.
                    randomA = Random.Range(-0.1f, 0.1f);
                    flicker_offset = 0;
                    stage_flag = false;
                }


            }
            else
            {
                if (randomA > 0)
                {
                    if (!stage_flag)
                    {
                        if (flicker_offset < randomA)
                        {
                            flicker_offset += randomA / 20.0f;
                            l2d.Intensity = m_Intensity + flicker_offset;
                        }
                        else
                            stage_flag = true;
                    }
                    else
                    {
                        if (flicker_offset > 0)
                        {
                            flicker_offset -= randomA / 20.0f;
                            l2d.Intensity = m_Intensity + flicker_offset;
                        }
                        else
                            raodong_flag = false;
                    }

                }
                else
                {
                    // Negative mirror: flicker_offset falls to randomA, then subtracting the negative
                    // step climbs back to 0.
                    if (!stage_flag)
                    {
                        if (flicker_offset > randomA)
                        {
                            flicker_offset += randomA / 20.0f;
                            l2d.Intensity = m_Intensity + flicker_offset;
                        }
                        else
                            stage_flag = true;
                    }
                    else
                    {
                        if (flicker_offset < 0)
                        {
                            flicker_offset -= randomA / 20.0f;
                            l2d.Intensity = m_Intensity + flicker_offset;
                        }
                        else
                            raodong_flag = false;
                    }

                }


            }
        }
    }
}
