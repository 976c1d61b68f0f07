/*
 * Turns ice particles touching the player into damage. Start registers the player's
 * CircleCollider2D as the system's trigger collider. OnParticleTrigger only raises a flag when
 * particles enter that collider. FixedUpdate deals 10 damage at most once per 10 steps, and only
 * if the flag was raised in that window.
 */
using System.Collections.Generic;
using UnityEngine;

public class ice_trigger : MonoBehaviour
{
    private kanji_press_anime25 kpa;
    private ParticleSystem ps;

    private bool diaoxue_flag = false;
    private int counter;
    // Start is called before the first frame update
    void Start()
    {
        kpa = this.transform.parent.GetComponent<xuetiao_controler>().kanji_press_control.GetComponent<kanji_press_anime25>();

        ps = this.GetComponent<ParticleSystem>();

        ps.trigger.SetCollider(0, this.transform.parent.GetComponent<xuetiao_controler>().player.GetComponent<CircleCollider2D>());
    }

    void OnParticleTrigger()
    {
        List<ParticleSystem.Particle> enter = new List<ParticleSystem.Particle>();

        // get the particles which matched the trigger conditions this frame  
        int numEnter = ParticlePhysicsExtensions.GetTriggerParticles(ps, ParticleSystemTriggerEventType.Enter, enter);
        if(numEnter > 0)
        {
            diaoxue_flag = true;
        }
    }

    private void FixedUpdate()
    {
        counter++;
        // Damage does not scale with particle count: 30 particle hits within one 10-step window
        // still cost 10.
        if(counter >= 10)
        {
            counter = 0;
            if (diaoxue_flag == true)
            {
                kpa.player_diaoxue(10);
                diaoxue_flag = false;
            }
        }
    }
}
