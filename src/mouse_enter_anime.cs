/*
 * When the pointer enters this object, pushes the two linked bodies in random directions with a
 * force of length 500 each.
 */
using Common.EventBus;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mouse_enter_anime : MonoBehaviour
{
    public GameObject m_left;
    public GameObject m_right;
    Rigidbody2D m_Rigidbody2D_left;
    Rigidbody2D m_Rigidbody2D_right;
    System.Random rd;
    void Start()
    {
        rd=new System.Random();
        m_Rigidbody2D_left=m_left.GetComponent<Rigidbody2D>();
        m_Rigidbody2D_right=m_right.GetComponent<Rigidbody2D>();
    }
    void Update()
    {

    }
    void OnMouseEnter()
    {
        Vector2 dx_1=new Vector2(rd.Next(-100, 100), rd.Next(-100, 100));
        Vector2 dx_2=new Vector2(rd.Next(-100, 100), rd.Next(-100, 100));
        // Each component is an integer from -100 to 99; the vector is scaled to length 500 unless
        // both are 0, in which case no force is added.
        if(dx_1.magnitude!=0)
            dx_1=dx_1/dx_1.magnitude*500;
        if(dx_2.magnitude!=0)
            dx_2=dx_2/dx_2.magnitude*500;
        m_Rigidbody2D_left.AddForce(dx_1);
        m_Rigidbody2D_right.AddForce(dx_2);
    }
}
