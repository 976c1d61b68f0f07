/*
 * On click, plays this object's sound and moves m_jiaodian to new_jiaodian_position; z becomes 0,
 * since a Vector2 is assigned to the position.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class jiaodian_jump_to : MonoBehaviour
{
    public GameObject m_jiaodian;
    public Vector2 new_jiaodian_position;
    AudioSource m_tas;
    
    void Start()
    {
        m_tas=gameObject.GetComponent<AudioSource>();
    }
    void OnMouseDown()
    {
        m_tas.Play();
        m_jiaodian.transform.position=new_jiaodian_position;
    }
}
