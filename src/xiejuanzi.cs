/*
 * On click, records ti_ans for question ti_num in the juanzi on m_jiaodian, without checking the
 * answers.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class xiejuanzi : MonoBehaviour
{
    public GameObject m_jiaodian;
    public int ti_num;
    public bool ti_ans;
    void OnMouseDown()
    {
        m_jiaodian.GetComponent<juanzi>().set(ti_num, ti_ans);
    }
}
