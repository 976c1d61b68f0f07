/*
 * On click, records ti_bool as the answer for question ti_num in the juanzi on m_jiaodian. It then
 * moves that object to true_jiaodian_position if all five answers are now true, or to
 * false_jiaodian_position otherwise.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class jiaojuan : MonoBehaviour
{
    public GameObject m_jiaodian;
    public Vector2 true_jiaodian_position;
    public Vector2 false_jiaodian_position;
    public int ti_num;
    public bool ti_bool;
    AudioSource m_tas;
    // Start is called before the first frame update
    void Start()
    {
        m_tas=gameObject.GetComponent<AudioSource>();
    }

    void OnMouseDown()
    {
        m_tas.Play();
        m_jiaodian.GetComponent<juanzi>().set(ti_num, ti_bool);
        
        if(m_jiaodian.GetComponent<juanzi>().check())
        {
            m_jiaodian.transform.position=true_jiaodian_position;
        }
        else
        {
            m_jiaodian.transform.position=false_jiaodian_position;
        }
        
    }
}
