/*
 * Tracks xueliang for a spawned dajia and shows it with three bar pieces placed by x position.
 * diaoxue and jiaxue move m_jiaxue straight to the position for the new value, and FixedUpdate
 * then slides m_diaoxue left and m_basical right by 0.04 per step until each meets its target.
 * When xueliang reaches 0, myDestroy removes children not in baoliu, drops a random pickup wired
 * for kanji_pickup_able25, enables the matching destroy_dajia component and removes this
 * controller. ice applies a hit that depends on the dajia's ai component.
 */
using System.Collections.Generic;
using UnityEngine;

public class xuetiao_controler : MonoBehaviour
{
    public GameObject m_basical;
    public GameObject m_jiaxue;
    public GameObject m_diaoxue;
    public GameObject kanji_text;
    public GameObject kanji_press_control;
    public GameObject player;
    public List<GameObject> baoliu;
    public Transform parent;

    bool diaoxue_updating_flag;
    bool jiaxue_updating_flag;
    int xueliang = 1000;
    float leftpx = -10.51f;

    /// <summary>
    /// Example: xueliang 1000 gives 0, 500 gives -5.255 and 0 gives -10.51, so lower values sit
    /// further left.
    /// </summary>
    float current_bar_x()
    {
        return leftpx * (1f - xueliang / 1000f);
    }

    public void diaoxue(int amount)
    {
        // Already dead: the component itself is only removed at the end of the frame.
        if (xueliang <= 0)
            return;
        xueliang -= amount;
        if (xueliang <= 0)
        {
            myDestroy();
            return;
        }
        m_jiaxue.transform.localPosition = new Vector3(current_bar_x(), 0f, 0f);
        // When the new position is left of m_basical it snaps there at once; only the rightward
        // catch-up in FixedUpdate is animated.
        if (m_basical.transform.localPosition.x > m_jiaxue.transform.localPosition.x)
        {
            m_basical.transform.localPosition = m_jiaxue.transform.localPosition;
        }
        diaoxue_updating_flag = true;
        jiaxue_updating_flag = true;
    }

    public void jiaxue(int amount)
    {
        if (xueliang == 1000)
            return;
        // Capped at 1000, the same value that makes the early return above.
        xueliang = Mathf.Min(xueliang + amount, 1000);
        m_jiaxue.transform.localPosition = new Vector3(current_bar_x(), 0f, 0f);
        diaoxue_updating_flag = true;
        jiaxue_updating_flag = true;
    }

    private void FixedUpdate()
    {
        if (diaoxue_updating_flag)
        {
            // m_diaoxue trails behind by 0.04 per step and is set exactly onto m_jiaxue once it
            // passes it.
            m_diaoxue.transform.localPosition -= new Vector3(0.04f, 0f, 0f);
            if (m_diaoxue.transform.localPosition.x < m_jiaxue.transform.localPosition.x)
            {
                m_diaoxue.transform.localPosition = m_jiaxue.transform.localPosition;
                diaoxue_updating_flag = false;
            }
        }
        if (jiaxue_updating_flag)
        {
            m_basical.transform.localPosition += new Vector3(0.04f, 0f, 0f);
            if (m_basical.transform.localPosition.x > current_bar_x())
            {
                m_basical.transform.localPosition = new Vector3(current_bar_x(), 0f, 0f);
                jiaxue_updating_flag = false;
            }
        }
    }

    public void myDestroy()
    {
        // Destroy takes effect at the end of the frame, so childCount and the indexes stay stable
        // during this loop; children in baoliu are kept.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (!baoliu.Contains(child))
            {
                Destroy(child);
            }
        }

        GameObject drop = (GameObject)Instantiate(Resources.Load("Prefabs/dajia_kanji"));
        // The integer Random.Range excludes the upper bound, so any entry of may_kanji_list25 can
        // be chosen.
        int index = Random.Range(0, kanji.dictionary_unicode.may_kanji_list25.Count);
        int drop_unicode = kanji.dictionary_unicode.may_kanji_list25[index];
        drop.transform.position = transform.position;
        kanji_pickup_able25 pickup = drop.GetComponent<kanji_pickup_able25>();
        pickup.m_kanji_text = kanji_text;
        pickup.parent = parent;
        pickup.kanji_press_control = kanji_press_control;
        drop.GetComponent<TextMesh>().text = kanji.dictionary_unicode.int_to_string_dic[drop_unicode];
        pickup.kanji_unicode = drop_unicode;

        // Only the first destroy_dajia component found, in this order, is enabled.
        if (gameObject.GetComponent<destroy_dajia_mu>() != null)
            gameObject.GetComponent<destroy_dajia_mu>().enabled = true;
        else if (gameObject.GetComponent<destroy_dajia_ice>() != null)
            gameObject.GetComponent<destroy_dajia_ice>().enabled = true;
        else if (gameObject.GetComponent<destroy_dajia_fire>() != null)
            gameObject.GetComponent<destroy_dajia_fire>().enabled = true;
        else if (gameObject.GetComponent<destroy_dajia_Fe>() != null)
            gameObject.GetComponent<destroy_dajia_Fe>().enabled = true;

        // Only this controller is removed; the object itself stays for the enabled destroy_dajia
        // component.
        Destroy(gameObject.GetComponent<xuetiao_controler>());
    }

    public void ice()
    {
        // Damage by type: 500 for mu, none for ice, 800 for fire, 200 for Fe; mu and Fe also get
        // their own ice call after the damage.
        if (gameObject.GetComponent<ai_dajia_mu>() != null)
        {
            diaoxue(500);
            gameObject.GetComponent<ai_dajia_mu>().ice();
        }
        else if (gameObject.GetComponent<ai_dajia_ice>() != null)
        {
        }
        else if (gameObject.GetComponent<ai_dajia_fire>() != null)
        {
            diaoxue(800);
        }
        else if (gameObject.GetComponent<ai_dajia_Fe>() != null)
        {
            diaoxue(200);
            gameObject.GetComponent<ai_dajia_Fe>().ice();
        }
    }
}
