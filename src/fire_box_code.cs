/*
 * Keeps a fire effect on the player's position and switches five emitter groups (m_l, m_m, m_b,
 * m_sm, m_sb) to match the value of fire_state: 0 after my_disable, 1 after my_enable1, 2 after
 * my_enable2. Each group has a target_* flag, and its enable_/disable_ method acts only when the
 * flag agrees, so steps delayed with Invoke can be cancelled by flipping the flag. Callers
 * register oxygen clouds through O2_enable. Update turns each change of o2_flag into one call of
 * O2_enable_reaction or O2_disable_reaction. These swap in the sm/sb groups and larger fire
 * objects, and O2 is dropped once no registered cloud is within 5 units of the player. Start must
 * run first, because it creates o2_list and the audio sources.
 */
using System.Collections.Generic;
using UnityEngine;


public class fire_box_code : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // O2_enable and Update both use this list, so neither may run before Start has created it.
        o2_list = new List<GameObject>();
        start_sound_index = 0;
        for (int i = 0; i < 3; ++i)
        {
            // Loads clips "Sounds/fireStart0" to "fireStart2". There is one source per clip, so
            // back-to-back starts overlap instead of cutting each other off; start_sound_index cycles through
            // them.
            sound_fireStart[i] = Resources.Load<AudioClip>("Sounds/fireStart" + System.Convert.ToString(i));
            // Each AddComponent call adds another AudioSource to this GameObject, so after Start
            // there are four sources: three start sources and one looping source.
            soundAudioSource_fireStart[i] = gameObject.AddComponent<AudioSource>();
            soundAudioSource_fireStart[i].clip = sound_fireStart[i];
            soundAudioSource_fireStart[i].playOnAwake = false;
            soundAudioSource_fireStart[i].volume = 0.4f;

        }
        // This loop keeps playing from ignition until my_disable stops it. The O2 reactions play
        // only start clips and never restart this one.
        sound_fireContinued = Resources.Load<AudioClip>("Sounds/fireContinued");
        soundAudioSource_fireContinued = gameObject.AddComponent<AudioSource>();
        soundAudioSource_fireContinued.clip = sound_fireContinued;
        soundAudioSource_fireContinued.playOnAwake = false;
        soundAudioSource_fireContinued.loop = true;
        soundAudioSource_fireContinued.volume = 0.4f;

    }

    /// <summary>
    /// A null object is ignored. SetActive is called only when activeSelf differs from the
    /// requested state, so repeating a call with the same state does nothing.
    /// </summary>
    public static void mySetActive(GameObject go, bool state)
    {
        if (go == null)
            return;
        if (go.activeSelf != state)
            go.SetActive(state);
    }

    public GameObject m_player;

    public GameObject m_b;
    public GameObject m_m;
    public GameObject m_l;

    public GameObject m_sb;
    public GameObject m_sm;

    public GameObject m_small_fire;
    public GameObject m_big_fire;
    public GameObject m_superbig_fire;

    /// <summary>
    /// The O2 reactions read this value but never change it. Only my_enable1, my_enable2 and
    /// my_disable write it.
    /// </summary>
    private int fire_state = 0;

    AudioClip[] sound_fireStart = new AudioClip[3];
    AudioClip sound_fireContinued;

    AudioSource[] soundAudioSource_fireStart = new AudioSource[3];
    AudioSource soundAudioSource_fireContinued;

    private int start_sound_index;

    /// <summary>
    /// Every enable_ method acts only while its target flag is true, and every disable_ method acts
    /// only while it is false. For example, my_enable1 schedules enable_m for 0.3 s later. If
    /// my_disable clears target_m before then, enable_m returns without restarting the emission.
    /// </summary>
    void enable_sm()
    {
        if (!target_sm)
            return;

        var em = m_sm.GetComponent<ParticleSystem>().emission;
        em.enabled = true;
        // Every group object must carry both a ParticleSystem and a fire_light_random component;
        // myAwake starts the light's fade-in.
        m_sm.GetComponent<fire_light_random>().myAwake();
    }
    void enable_sb()
    {
        if (!target_sb)
            return;

        var em = m_sb.GetComponent<ParticleSystem>().emission;
        em.enabled = true;
        m_sb.GetComponent<fire_light_random>().myAwake();
    }
    void enable_b()
    {
        if (!target_b)
            return;

        var em = m_b.GetComponent<ParticleSystem>().emission;
        em.enabled = true;
        m_b.GetComponent<fire_light_random>().myAwake();
    }
    void enable_m()
    {
        if (!target_m)
            return;

        var em = m_m.GetComponent<ParticleSystem>().emission;
        em.enabled = true;
        m_m.GetComponent<fire_light_random>().myAwake();
    }
    void enable_l()
    {
        if (!target_l)
            return;

        var em = m_l.GetComponent<ParticleSystem>().emission;
        em.enabled = true;
        m_l.GetComponent<fire_light_random>().myAwake();
    }


    void disable_sm()
    {
        if (target_sm)
            return;

        var em = m_sm.GetComponent<ParticleSystem>().emission;
        em.enabled = false;
        m_sm.GetComponent<fire_light_random>().myKie();
    }
    void disable_sb()
    {
        if (target_sb)
            return;

        var em = m_sb.GetComponent<ParticleSystem>().emission;
        em.enabled = false;
        m_sb.GetComponent<fire_light_random>().myKie();
    }
    void disable_b()
    {
        if (target_b)
            return;

        var em = m_b.GetComponent<ParticleSystem>().emission;
        em.enabled = false;
        m_b.GetComponent<fire_light_random>().myKie();
    }
    void disable_m()
    {
        if (target_m)
            return;

        var em = m_m.GetComponent<ParticleSystem>().emission;
        em.enabled = false;
        m_m.GetComponent<fire_light_random>().myKie();
    }
    void disable_l()
    {
        if (target_l)
            return;

        var em = m_l.GetComponent<ParticleSystem>().emission;
        em.enabled = false;
        m_l.GetComponent<fire_light_random>().myKie();
    }


    /// <summary>
    /// Acts only from state 0, so calling it again in state 1 or 2 changes nothing. Group l starts
    /// at once and group m starts 0.3 s later.
    /// </summary>
    public void my_enable1()
    {

        if (fire_state == 0)
        {
            fire_state = 1;

            target_l = true;
            target_m = true;

            enable_l();
            Invoke("enable_m", 0.3f);

            mySetActive(m_small_fire, true);

            soundAudioSource_fireStart[start_sound_index].Play();
            // The index cycles 0, 1, 2, 0, so three quick ignitions use three different sources.
            start_sound_index = (start_sound_index + 1) % 3;
            soundAudioSource_fireContinued.Play();
            // If a cloud arrived while fire_state was still 0, Update has already set
            // o2_now_reaction_flag and run a reaction that did nothing. Update will not call it
            // again, so the reaction is applied directly here.
            if (o2_flag)
                O2_enable_reaction();
        }



    }
    /// <summary>
    /// From state 0, this lights l, m and b, staggered at 0 s, 0.3 s and 0.8 s. From state 1, it
    /// only adds b and leaves the looping sound already playing. In state 2, it does nothing.
    /// </summary>
    public void my_enable2()
    {
        if (fire_state == 0)
        {
            fire_state = 2;

            target_l = true;
            target_m = true;
            target_b = true;

            enable_l();
            Invoke("enable_m", 0.3f);
            Invoke("enable_b", 0.8f);
            mySetActive(m_small_fire, false);
            mySetActive(m_big_fire, true);

            soundAudioSource_fireStart[start_sound_index].Play();
            start_sound_index = (start_sound_index + 1) % 3;
            soundAudioSource_fireContinued.Play();

            if (o2_flag)
                O2_enable_reaction();
        }
        else if (fire_state == 1)
        {
            fire_state = 2;

            target_b = true;
            enable_b();

            mySetActive(m_small_fire, false);
            mySetActive(m_big_fire, true);

            soundAudioSource_fireStart[start_sound_index].Play();
            start_sound_index = (start_sound_index + 1) % 3;
            if (o2_flag)
                O2_enable_reaction();
        }





    }

    /// <summary>
    /// These flags hold the group set that should be on; the enable_/disable_ methods check them,
    /// including when they run late through Invoke.
    /// </summary>
    bool target_sb = false;
    bool target_sm = false;
    bool target_b = false;
    bool target_m = false;
    bool target_l = false;

    bool o2_flag = false;
    /// <summary>
    /// Records whether the reaction for the current o2_flag has been applied, so Update fires each
    /// transition only once.
    /// </summary>
    bool o2_now_reaction_flag = false;

    List<GameObject> o2_list;
    public void O2_enable(GameObject o2_cloud)
    {
        // fire_trigger calls this on every physics step while a cloud overlaps, so the IndexOf
        // check keeps each cloud in the list only once.
        if (o2_list.IndexOf(o2_cloud) < 0)
            o2_list.Add(o2_cloud);

        o2_flag = true;
    }
    public void O2_disable()
    {
        o2_flag = false;
    }

    void Update()
    {
        // Checks for a change of o2_flag: rising runs the enable reaction, and falling runs the
        // disable reaction.
        if (o2_flag && !o2_now_reaction_flag)
        {
            o2_now_reaction_flag = true;
            O2_enable_reaction();
        }
        if (!o2_flag && o2_now_reaction_flag)
        {
            o2_now_reaction_flag = false;
            O2_disable_reaction();
        }

        transform.position = m_player.transform.position;
        if (o2_flag && o2_list.Count > 0)
        {
            bool no_o2_near = true;
            // Iterates backwards so that RemoveAt does not skip the next entry. Destroyed Unity
            // objects compare equal to null, so they are dropped here.
            for (int i = o2_list.Count - 1; i >= 0; --i)
            {
                if (o2_list[i] == null)
                {
                    o2_list.RemoveAt(i);
                    continue;
                }
                if (!o2_list[i].activeInHierarchy)
                {
                    o2_list.RemoveAt(i);
                    continue;
                }

                if ((m_player.transform.position - o2_list[i].transform.position).magnitude < 5.0f)
                    no_o2_near = false;
            }
            // When no registered cloud is active within 5 units of the player, O2 is cleared, and
            // the next Update runs O2_disable_reaction.
            if (no_o2_near)
            {
                o2_list.Clear();
                O2_disable();
            }
        }
    }
    /// <summary>
    /// In state 1, the reaction shows l and sm with the big fire object. In state 2, it shows l, m
    /// and sb with the superbig object. Group b is off in both states. In state 0, nothing happens.
    /// </summary>
    void O2_enable_reaction()
    {
        if (fire_state == 1)
        {
            target_b = false;
            target_m = false;
            target_l = true;
            target_sb = false;
            target_sm = true;

            this.enable_l();
            this.enable_sm();
            this.disable_b();
            this.disable_sb();
            this.disable_m();

            mySetActive(m_small_fire, false);
            mySetActive(m_big_fire, true);
            mySetActive(m_superbig_fire, false);


            soundAudioSource_fireStart[start_sound_index].Play();
            start_sound_index = (start_sound_index + 1) % 3;
        }
        if (fire_state == 2)
        {
            target_b = false;
            target_m = true;
            target_l = true;
            target_sb = true;
            target_sm = false;

            this.enable_l();
            this.enable_m();
            this.enable_sb();
            this.disable_b();
            this.disable_sm();

            mySetActive(m_small_fire, false);
            mySetActive(m_big_fire, false);
            mySetActive(m_superbig_fire, true);

            soundAudioSource_fireStart[start_sound_index].Play();
            start_sound_index = (start_sound_index + 1) % 3;
        }

    }

    void O2_disable_reaction()
    {
        // This clears o2_flag itself, so Update does not treat the flag as still set.
        o2_flag = false;
        // Restores the base group set and fire object for the current state, the same ones
        // my_enable1 or my_enable2 produce.
        if (fire_state == 1)
        {
            target_b = false;
            target_m = true;
            target_l = true;
            target_sb = false;
            target_sm = false;

            this.enable_l();
            this.enable_m();
            this.disable_b();
            this.disable_sb();
            this.disable_sm();

            mySetActive(m_small_fire, true);
            mySetActive(m_big_fire, false);
            mySetActive(m_superbig_fire, false);

        }
        if (fire_state == 2)
        {
            target_b = true;
            target_m = true;
            target_l = true;
            target_sb = false;
            target_sm = false;

            this.enable_l();
            this.enable_m();
            this.enable_b();
            this.disable_sb();
            this.disable_sm();

            mySetActive(m_small_fire, false);
            mySetActive(m_big_fire, true);
            mySetActive(m_superbig_fire, false);

        }
    }

    /// <summary>
    /// All target flags are cleared first. Pending enable_ calls then become no-ops, and the
    /// delayed disable_ calls go through. In state 2, b and sb stop at once, m and sm at 0.5 s, and
    /// l at 1.0 s. In state 1, only l is delayed, to 1.0 s. In state 0, only the flags are reset.
    /// </summary>
    public void my_disable()
    {
        if (fire_state == 2)
        {
            target_b = false;
            target_m = false;
            target_l = false;
            target_sb = false;
            target_sm = false;

            this.disable_b();
            this.disable_sb();
            mySetActive(m_small_fire, false);
            mySetActive(m_big_fire, false);
            mySetActive(m_superbig_fire, false);

            Invoke("disable_m", 0.5f);
            Invoke("disable_sm", 0.5f);
            Invoke("disable_l", 1.0f);
            soundAudioSource_fireContinued.Stop();

        }
        else if (fire_state == 1)
        {
            target_m = false;
            target_l = false;

            target_b = false;
            target_m = false;
            target_l = false;
            target_sb = false;
            target_sm = false;

            this.disable_m();
            this.disable_b();
            this.disable_sm();
            this.disable_sb();
            mySetActive(m_small_fire, false);
            mySetActive(m_big_fire, false);
            mySetActive(m_superbig_fire, false);

            Invoke("disable_l", 1.0f);
            soundAudioSource_fireContinued.Stop();
        }


        // The O2 flags are cleared here without running O2_disable_reaction. A new fire therefore
        // starts without the O2 groups until a cloud is registered again.
        o2_flag = false;
        o2_now_reaction_flag = false;

        fire_state = 0;
    }
}
