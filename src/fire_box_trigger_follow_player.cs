/*
 * Keeps a trigger object 1.34 units above the player. When it is enabled, its three emitters start
 * in stages; my_disable stops them in stages and then deactivates the object. While it is active,
 * each trigger entry by a Wood-tagged object calls Ran on the first of tree_code, plank_code or
 * stable_plank_code that the object carries. An object tagged IceGround gets ice_code.Ran.
 */
using UnityEngine;

public class fire_box_trigger_follow_player : MonoBehaviour
{


    public GameObject m_player;

    public GameObject m_b;
    public GameObject m_m;
    public GameObject m_l;






    void enable_b()
    {
        var em = m_b.GetComponent<ParticleSystem>().emission;
        em.enabled = true;
    }
    void enable_m()
    {
        var em = m_m.GetComponent<ParticleSystem>().emission;
        em.enabled = true;
    }
    void enable_l()
    {
        var em = m_l.GetComponent<ParticleSystem>().emission;
        em.enabled = true;
    }

    void disable_b()
    {
        var em = m_b.GetComponent<ParticleSystem>().emission;
        em.enabled = false;
    }
    void disable_m()
    {
        var em = m_m.GetComponent<ParticleSystem>().emission;
        em.enabled = false;
    }
    void disable_l()
    {
        var em = m_l.GetComponent<ParticleSystem>().emission;
        em.enabled = false;
    }

    /// <summary>
    /// Runs 2.0 s into my_disable, after the last emitter stops at 1.0 s.
    /// </summary>
    void dis_active()
    {
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Steps still pending from an earlier my_disable are dropped.
        CancelInvoke();
        this.enable_l();
        Invoke("enable_m", 0.5f);
        Invoke("enable_b", 1.0f);

    }


    public void my_disable()
    {
        // Drops enable_m and enable_b if they are still pending from OnEnable; otherwise they
        // would restart emission during the shutdown.
        CancelInvoke();
        this.disable_b();

        Invoke("disable_m", 0.5f);
        Invoke("disable_l", 1.0f);
        Invoke("dis_active", 2.0f);



    }

    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {
        transform.position = m_player.transform.position + new Vector3(0.0f, 1.34f, 0.0f);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only the first matching component in the order tree, plank, stable plank gets Ran.
        if (col.gameObject.tag == "Wood")
        {
            if (col.gameObject.GetComponent<tree_code>() != null)
            {
                col.gameObject.GetComponent<tree_code>().Ran();
            }
            else if (col.gameObject.GetComponent<plank_code>() != null)
            {
                col.gameObject.GetComponent<plank_code>().Ran();
            }
            else if (col.gameObject.GetComponent<stable_plank_code>() != null)
            {
                col.gameObject.GetComponent<stable_plank_code>().Ran();
            }
        }
        if (col.gameObject.tag == "IceGround")
        {
            if (col.gameObject.GetComponent<ice_code>() != null)
            {
                col.gameObject.GetComponent<ice_code>().Ran();
            }
        }
    }
}
