/*
 * Drives the main camera. It follows a target with a look-ahead offset and smoothing, clamps
 * itself inside a world rectangle, and draws every frame through a saturation material. Large
 * view, switched by Tab or by enableLargeView and disableLargeView, zooms out and fades, then
 * stops time once the zoom and fade are both done. Lock freezes every dynamic non-player body and
 * sets saturation to 0. FixedUpdate then raises saturation slowly and unfreezes those bodies when
 * it reaches 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class camera : MonoBehaviour
{
    /// <summary>
    /// This value is sent as _Saturation on every rendered frame. FixedUpdate moves it between 0
    /// and 1 in steps of 1/25, or 1/400 while locked.
    /// </summary>
    [Range(0.0f, 1.0f)]
    private float saturation = 1f;
    public Shader briSatConShader;//材质的shader
    private Material briSatConMaterial;//存在的材质
    /// <summary>
    /// These are world-space scene bounds. ActualMinPos and ActualMaxPos pull them inward by half
    /// the view size.
    /// </summary>
    public Vector2 minPos;
    public Vector2 maxPos;
    public float damping = 1.0f;
    public float chaseSpeed = 3.0f;
    public float closeToSlowlySpeed = 0.5f;
    /// <summary>
    /// If the follow point moves farther than this in one frame, the look-ahead snaps to the travel
    /// direction. Below it, the look-ahead decays toward zero.
    /// </summary>
    private float shouldChaseDistance = 0.07f;
    public Camera cam;
    public Transform target;

    private float m_offsetZ;
    private Vector3 m_lastTargetPosition;
    private Vector3 m_currentVelocity;
    private Vector3 m_lookAheadPos;
    private Vector2 moveDelta;
    private Vector3 followPos;
    private Boolean shouldChase;
    private Vector3 aheadTargetPos;
    private Vector3 newPos;
    private bool large_view_flag;

    private bool lock_flag;
    private List<Rigidbody2D> rd2ds;

    private AudioClip lock_sound;
    private AudioSource lock_soundAudioSource;

    /// <summary>
    /// Returns the given material when it already uses this supported shader, and null when the
    /// shader is missing or unsupported. Otherwise it returns a new material that is not saved with
    /// the scene.
    /// </summary>
    protected Material CheckShaderAndCreateMaterial(Shader shader, Material material)//检查shader和材质
    {
        if (shader == null)
        {
            return null;
        }
        if (shader.isSupported && material && material.shader == shader)
            return material;
        if (!shader.isSupported)
        {
            return null;
        }
        else
        {
            material = new Material(shader);
            material.hideFlags = HideFlags.DontSave;
            return material;
        }
    }

    public Material material
    {
        get
        {
            // This runs on every access, so the material is created on first use and reused after
            // that.
            briSatConMaterial = CheckShaderAndCreateMaterial(briSatConShader, briSatConMaterial);
            return briSatConMaterial;
        }
    }

    /// <summary>
    /// With no usable material the source is copied unchanged, so the frame still reaches the
    /// screen.
    /// </summary>
    void OnRenderImage(RenderTexture src, RenderTexture dest)//重写渲染
    {
        if (material != null)
        {
            material.SetFloat("_Saturation", saturation);//设置饱和度
            Graphics.Blit(src, dest, material);
        }
        else
        {
            Graphics.Blit(src, dest);
        }
    }

    Vector2 ActualMinPos
    {
        get
        {
            // Half the view's width is orthographicSize times the aspect ratio, and half its
            // height is orthographicSize. For example, size 5 on a 1920x1080 screen keeps the
            // centre 8.89 right of minPos.x and 5 above minPos.y.
            return new Vector2(this.minPos.x + Screen.width * this.cam.orthographicSize / Screen.height, this.minPos.y + this.cam.orthographicSize);
        }
    }


    Vector2 ActualMaxPos
    {
        get
        {
            return new Vector2(this.maxPos.x - Screen.width * this.cam.orthographicSize / Screen.height, this.maxPos.y - this.cam.orthographicSize);
        }
    }


    void Start()
    {
        if (material != null)
        {
            material.SetFloat("_Brightness", 1);
            material.SetFloat("_Contrast", 1);
        }

        // The follow point sits one unit above the target. Its starting value seeds the first
        // frame's movement delta.
        followPos = target.position;
        followPos.y += 1;
        m_lastTargetPosition = followPos;
        // This z offset holds the camera at its starting depth relative to the follow point in
        // every later frame.
        m_offsetZ = (transform.position - followPos).z;
        transform.parent = null;    // abandon parent, clean


        if (cam == null)
        {
            cam = GetComponent<Camera>();
        }

        rd2ds = new List<Rigidbody2D>();

        lock_sound = Resources.Load<AudioClip>("Sounds/lock");
        lock_soundAudioSource = this.gameObject.AddComponent<AudioSource>();
        lock_soundAudioSource.clip = lock_sound;
        lock_soundAudioSource.playOnAwake = false;
    }

    void LateUpdate()
    {
        followPos = target.position;
        followPos.y += 1;
        this.moveDelta = followPos - m_lastTargetPosition;
        // Worked example: the follow point moves 0.1 in a frame, which is above 0.07, so the
        // look-ahead becomes 3 units (chaseSpeed) in the direction of motion.
        this.shouldChase = this.moveDelta.magnitude > shouldChaseDistance;
        if (this.shouldChase)
        {
            m_lookAheadPos = this.chaseSpeed * this.moveDelta.normalized;
        }
        else
        {
            // The look-ahead shrinks by 0.5 units per second, so a 3-unit look-ahead takes 6
            // seconds to fall back to zero. It stays put while time is stopped.
            m_lookAheadPos = Vector3.MoveTowards(
                m_lookAheadPos,
                Vector3.zero,
                Time.deltaTime * closeToSlowlySpeed
            );
        }
        aheadTargetPos = followPos + m_lookAheadPos + Vector3.forward * m_offsetZ;
        // damping is the smoothing time. m_currentVelocity carries across frames so the motion
        // eases in and out.
        newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref m_currentVelocity, damping);
        transform.position = GetCamValidPos(newPos, ActualMinPos, ActualMaxPos);    //keep camera inside


        // This is saved after use, so next frame's delta measures only that frame's movement.
        m_lastTargetPosition = followPos;

        if (!large_view_flag)
        {//normal
            // FixedUpdate does not run while the time scale is 0, so once large view is off, this
            // line restarts time and lets the zoom-back begin.
            Time.timeScale = 1;
        }
    }


    /// <summary>
    /// These steps run once per physics tick. Starting from size 5, steps of 0.4 reach 15 in about
    /// 25 ticks, the same number of 1/25 steps saturation needs to go from 1 to 0.
    /// </summary>
    void FixedUpdate()
    {
        if (large_view_flag)
        {
            if (cam.orthographicSize < 15)
            {
                cam.orthographicSize += 0.4f;
            }
            // While locked, saturation is not lowered here, so the 0 set by Lock stays in place.
            if (saturation > 0 && !lock_flag)
            {
                saturation -= (1.0f / 25);
            }
            // Time stops only when both the zoom and the fade have finished.
            if (cam.orthographicSize >= 15 && saturation <= 0)
            {
                Time.timeScale = 0;   //sudden save speed
            }

        }
        else
        {
            if (cam.orthographicSize > 5)
            {
                cam.orthographicSize -= 0.4f;
            }
            if (saturation < 1 && !lock_flag)
            {
                saturation += (1.0f / 25);
            }
            else if(saturation < 1 && lock_flag)
            {
                // At 1/400 per tick, saturation takes about 400 ticks to climb from 0 back to 1.
                saturation += (1.0f / 400);     //very slow material to melt
            }

            // close to freeze from lock_flag (sature=1)
            else if (saturation >= 1 && lock_flag)
            {
                // Bodies are unfrozen only once saturation is back at 1 outside large view. The
                // null check skips bodies destroyed since Lock ran.
                foreach(Rigidbody2D rd in rd2ds)
                {
                    if (rd != null)
                    {
                        rd.bodyType = RigidbodyType2D.Dynamic;      //unfreeze
                    }
                }
                // Clearing the list and the flag lets a later Lock start a fresh freeze.
                rd2ds.Clear();
                lock_flag = false;
            }
        }
    }

    Vector3 GetCamValidPos(Vector3 targetPos, Vector2 minPos, Vector2 maxPos)//不让相机超出场景
    {
        return new Vector3(Mathf.Clamp(targetPos.x, minPos.x, maxPos.x),
            Mathf.Clamp(targetPos.y, minPos.y, maxPos.y),
            targetPos.z);
    }

    public void enableLargeView()
    {
        large_view_flag = true;
    }

    public void disableLargeView()
    {
        large_view_flag = false;
    }

    /// <summary>
    /// Plays the lock sound. It then makes every dynamic body not tagged Player kinematic, so it
    /// stops reacting to physics, records it for later unfreezing, and places a lock prefab at its
    /// position.
    /// </summary>
    public void Lock()
    {
        this.lock_soundAudioSource.Play();
        Rigidbody2D[] rds = GameObject.FindObjectsOfType<Rigidbody2D>();
        foreach (Rigidbody2D rd in rds)
        {
            if (rd.bodyType == RigidbodyType2D.Dynamic)
            {
                if (!rd.CompareTag("Player"))
                {
                    rd2ds.Add(rd);
                    rd.bodyType = RigidbodyType2D.Static;
                    rd.bodyType = RigidbodyType2D.Kinematic;     //freeze it

                    UnityEngine.Object lk = Instantiate(Resources.Load("Prefabs/lock"));
                    ((GameObject)lk).transform.position = rd.gameObject.transform.position;
                }
            }
        }
        lock_flag = true;
        // Setting saturation to 0 with lock_flag on makes FixedUpdate recover at the slow rate. A
        // second Lock skips bodies that are already kinematic, so none is recorded twice.
        saturation = 0;
    }

    /// <summary>
    /// Holding Tab switches the same large-view flag that the on-screen button uses.
    /// </summary>
    void OnGUI()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            large_view_flag = true;
        }
        if(Input.GetKeyUp(KeyCode.Tab))
        {
            large_view_flag = false;
        }
    }
}
