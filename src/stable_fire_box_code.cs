/*
 * Grows a fire once from a small set of flame emitters to a big set, with sound and trail changes.
 * ran_up, called by stable_fire_trigger on wood contact, starts big l and stops small b at once,
 * swaps the m emitters after 1 s, then starts big b, stops small l and switches the trigger
 * colliders after 2 s. The first continuous sound stops, the second starts with a one-shot start
 * clip, and the small trail fades out while the big trail activates. ran_up_flag turns every later
 * call into a no-op.
 */
using UnityEngine;

public class stable_fire_box_code : MonoBehaviour
{
    public GameObject small_b;
    public GameObject small_m;
    public GameObject small_l;

    public GameObject big_b;
    public GameObject big_m;
    public GameObject big_l;

    public GameObject small_trigger;
    public GameObject big_trigger;

    public GameObject small_fly_trigger;
    public GameObject big_fly_trigger;

    public GameObject small_trail;
    public GameObject big_trail;


    private Xft.XffectComponent trail_small_xffect;
    private Xft.XffectComponent trail_big_xffect;

    private bool ran_up_flag = false;


    private AudioSource soundAudioSource_fireContinued;
    private AudioSource soundAudioSource_fireContinuedStrong;
    private AudioClip sound_fireStart;
    private AudioSource soundAudioSource_fireStart;


    private void Start()
    {
        trail_small_xffect = small_trail.GetComponent<Xft.XffectComponent>();
        trail_big_xffect = big_trail.GetComponent<Xft.XffectComponent>();

        // The big trail starts inactive and is only activated by ran_up.
        trail_big_xffect.DeActive();

        // Indices 0 and 1 are read before AddComponent below; the added start-sound source would
        // otherwise become one of the indexed components.
        soundAudioSource_fireContinued = gameObject.GetComponents<AudioSource>()[0];
        soundAudioSource_fireContinuedStrong = gameObject.GetComponents<AudioSource>()[1];

        sound_fireStart = Resources.Load<AudioClip>("Sounds/fireStart1");
        soundAudioSource_fireStart = gameObject.AddComponent<AudioSource>();
        soundAudioSource_fireStart.clip = sound_fireStart;
        soundAudioSource_fireStart.playOnAwake = false;
        soundAudioSource_fireStart.volume = 0.4f;
    }
    private void disable_b()
    {
        // EmissionModule is a handle onto the particle system, so setting enabled on the local
        // copy changes the emitter itself; myKie is called on the same object's fire_light_random.
        ParticleSystem.EmissionModule em_b = small_b.GetComponent<ParticleSystem>().emission;
        em_b.enabled = false;
        small_b.GetComponent<fire_light_random>().myKie();
    }

    private void disable_m()
    {
        ParticleSystem.EmissionModule em_m = small_m.GetComponent<ParticleSystem>().emission;
        em_m.enabled = false;
        small_m.GetComponent<fire_light_random>().myKie();
    }

    private void disable_l()
    {
        ParticleSystem.EmissionModule em_l = small_l.GetComponent<ParticleSystem>().emission;
        em_l.enabled = false;
        small_l.GetComponent<fire_light_random>().myKie();
    }


    private void enable_b()
    {
        ParticleSystem.EmissionModule em_b = big_b.GetComponent<ParticleSystem>().emission;
        em_b.enabled = true;
        big_b.GetComponent<fire_light_random>().myAwake();
    }

    private void enable_m()
    {
        ParticleSystem.EmissionModule em_m = big_m.GetComponent<ParticleSystem>().emission;
        em_m.enabled = true;
        big_m.GetComponent<fire_light_random>().myAwake();
    }

    private void enable_l()
    {
        ParticleSystem.EmissionModule em_l = big_l.GetComponent<ParticleSystem>().emission;
        em_l.enabled = true;
        big_l.GetComponent<fire_light_random>().myAwake();
    }

    private void to_big_trigger()
    {
        small_trigger.SetActive(false);
        big_trigger.SetActive(true);

        small_fly_trigger.SetActive(false);
        big_fly_trigger.SetActive(true);
    }

    public void ran_up()
    {
        // stable_fire_trigger calls this on every physics step that wood stays inside, so the flag
        // keeps the staged swap from restarting.
        if (ran_up_flag)
        {
            return;
        }


        enable_l();
        disable_b();
        soundAudioSource_fireContinued.Stop();
        soundAudioSource_fireContinuedStrong.Play();
        soundAudioSource_fireStart.Play();

        // Invoke looks the methods up by name string, so renaming any of these methods stops that
        // stage without a compile error.
        Invoke("enable_m", 1f);
        Invoke("disable_m", 1f);
        Invoke("enable_b", 2f);
        Invoke("disable_l", 2f);
        trail_small_xffect.StopSmoothly(1f);
        trail_big_xffect.Active();
        Invoke("to_big_trigger", 2f);


        ran_up_flag = true;
    }
}
