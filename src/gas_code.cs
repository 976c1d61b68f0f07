/*
 * Runs a gas cloud on a fixed-step counter. Its labels fade in. After 500 steps, emission stops
 * and the labels fade out, and the object is destroyed when alpha reaches 0 unless the gas has
 * been ignited. H2 and CH clouds remember overlapping O2 clouds. After Ran sets ran_flag, Update
 * handles ignition once. If O2 is present, it destroys those clouds and shows the boom trigger and
 * light. Otherwise, it shows the fire object and jumps the counter so the fade-out starts at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class gas_code : MonoBehaviour
{
    public string gasName;

    public GameObject gasParticalSystem;

    public List<GameObject> texts;

    public GameObject fire;
    public GameObject boom_trigger;

    public GameObject m_boom_light;

    bool grow_flag;
    bool kie_flag;

    int count;

    bool boomable_flag;

    List<GameObject> o2_list;

    Color text_color;
    void Start()
    {
        o2_list = new List<GameObject>();
        // The shared label colour is taken from the first entry, so texts must not be empty. Every
        // label then gets this one colour.
        text_color = texts[0].GetComponent<TextMesh>().color;
        grow_flag = true;
        foreach (var letter in texts)
        {
            letter.GetComponent<MeshRenderer>().sortingLayerName = "up_player";
            letter.GetComponent<MeshRenderer>().sortingOrder = 1;
        }
    }

    void DisableColliderAndAudio()
    {
        gameObject.GetComponent<CircleCollider2D>().enabled = false;
        gameObject.GetComponents<AudioSource>()[0].Stop();
    }

    /// <summary>
    /// Ignition is ignored during the first 100 fixed steps, and it applies only to H2 and CH.
    /// </summary>
    public void Ran()
    {
        if (count < 100)
            return;
        if (gasName == "H2" || gasName == "CH")
            ran_flag = true;
    }

    bool normal_end_flag = true;

    private void FixedUpdate()
    {

        count++;
        if (grow_flag)
        {
            text_color[3] += 0.0015f;
            foreach (var letter in texts)
            {
                if (letter == null)
                    continue;
                letter.GetComponent<TextMesh>().color = text_color;
            }
            // Alpha rises by 0.0015 per step. Starting from 0, it passes 0.65 after about 434
            // steps.
            if (text_color[3] > 0.65)
                grow_flag = false;

        }
        // This runs again on every later step, so grow_flag stays off and kie_flag stays on.
        if (count > 500)
        {
            

            if (gasParticalSystem != null)
            {
                var em = gasParticalSystem.GetComponent<ParticleSystem>().emission;
                em.enabled = false;
            }

            grow_flag = false;
            kie_flag = true;
        }
        if (kie_flag)
        {
            // Alpha falls by 0.0025 per step. From 0.65, it reaches 0 in about 260 steps.
            text_color[3] -= 0.0025f;
            foreach (var letter in texts)
            {
                if (letter == null)
                    continue;
                letter.GetComponent<TextMesh>().color = text_color;
            }
            // Once normal_end_flag is false, which happens on ignition, the fade-out no longer
            // destroys this object.
            if (text_color[3] <= 0 && normal_end_flag)
            {
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Gas")
        {
            if (gasName == "H2" || gasName == "CH")
            {
                var other_gas_code = collision.gameObject.GetComponent<gas_code>();
                if (other_gas_code != null)
                {
                    if (other_gas_code.gasName == "O2")
                    {
                        if (o2_list.IndexOf(collision.gameObject) < 0)
                            o2_list.Add(collision.gameObject);
                        boomable_flag = true;
                    }
                }
            }
        }
    }

    void Destroy_boom_trigger()
    {
        Destroy(boom_trigger);
    }

    bool ran_flag = false;

    private void Update()
    {
        if (boomable_flag && o2_list.Count > 0)
        {
            bool no_o2_left = true;
            // Iterates backwards so that RemoveAt does not skip entries; destroyed clouds compare
            // equal to null.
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

                no_o2_left = false;
            }
            if (no_o2_left)
            {
                o2_list.Clear();
                boomable_flag = false;
            }
        }

        // Clearing normal_end_flag makes this branch run only once.
        if (ran_flag && normal_end_flag)
        {
            normal_end_flag = false;
            DisableColliderAndAudio();
            if (boomable_flag)
            {
                for (int i = o2_list.Count - 1; i >= 0; --i)
                {
                    if (o2_list[i] != null)
                        Destroy(o2_list[i]);
                }

                if (boom_trigger != null)
                {
                    boom_trigger.SetActive(true);
                    // The boom trigger stays active for 0.2 s and is then destroyed.
                    Invoke("Destroy_boom_trigger", 0.2f);
                }
                if(m_boom_light != null)
                {
                    m_boom_light.SetActive(true);
                }
            }
            else
            {

                Debug.Log("Ran");
                // Setting the counter to 502 makes the check for more than 500 pass on the next
                // fixed step, which starts the fade-out.
                count = 502;
                if (fire != null)
                {
                    fire.SetActive(true);
                }
            }
        }
    }
}
