/*
 * Lights the camera image through a command buffer when the renderer-selection flag in
 * kanji.settings is 1. Awake attaches one buffer to the camera before image effects, and
 * OnPreRender records it again each frame. The recorded steps copy the camera target aside, clear
 * the light map to the scene's initial light level, and let each enabled Light2D draw into it.
 * They then blend the copy with the map back into the camera target through LightingMaterial.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using Lighting2D;

public class Light2DRendererForXiaomi : MonoBehaviour
{
    private Camera cam;
    private Light2DProfile profile;
    public Material LightingMaterial;
    public Shader Light2DforXiaomi;
    private float initial_float;

    private void Awake()
    {
        if(kanji.settings.no_xiaomi_huawei_flag!=1)
        {
            gameObject.GetComponent<Light2DRendererForXiaomi>().enabled=false;
            return;
        }
        cam = GetComponent<Camera>();
        initial_float = kanji.sence_control.initial_light_float[SceneManager.GetActiveScene().name];
        SetupCamera(cam);
    }

    
    private void SetupCamera(Camera camera)
    {
        // Rendering
        camera.RemoveAllCommandBuffers();
        // The light map is allocated once, in Awake, at the camera's pixel size.
        profile = new Light2DProfile()
        {
            Camera = camera,
            CommandBuffer = new CommandBuffer(),
            LightMapOrig = new RenderTexture(camera.pixelWidth, camera.pixelHeight, 0, RenderTextureFormat.ARGBFloat)
        };
        profile.LightMapOrig.filterMode=FilterMode.Point;
        profile.LightMapOrig.antiAliasing = 1;
        profile.CommandBuffer.name = "2D Lighting";
        // BeforeImageEffects runs the recorded buffer after the scene is drawn and before any
        // image effects.
        camera.AddCommandBuffer(CameraEvent.BeforeImageEffects, profile.CommandBuffer);
    }

    private void RenderDeffer()
    {
        Light2DProfile profile = this.profile;
        CommandBuffer cmd = profile.CommandBuffer;
        // Clearing first keeps the buffer to one frame's commands, since it is recorded again
        // every frame.
        cmd.Clear();

        cmd.BeginSample("2D Lighting");
        RenderTargetIdentifier FrameBuffer;
        RenderTargetIdentifier LightMap;
        FrameBuffer = BuiltinRenderTextureType.CameraTarget;
        LightMap = profile.LightMapOrig;

        int rtIdDiffuse = Shader.PropertyToID("_Diffuse");
        cmd.GetTemporaryRT(rtIdDiffuse, -1, -1, 0, FilterMode.Bilinear, RenderTextureFormat.Default, RenderTextureReadWrite.Default, 1);
        cmd.Blit(FrameBuffer, rtIdDiffuse);
        
        RenderTexture rt = profile.LightMapOrig;
        cmd.SetRenderTarget(rt);
        cmd.ClearRenderTarget(true, true, new Color(initial_float, initial_float, initial_float));

        // Lighting
        foreach (var light in GameObject.FindObjectsOfType<Light2D>())
        {
            if (light.enabled)
            {
                // The target is set again before each light because each light blits from and to
                // the current active target.
                cmd.SetRenderTarget(rt);
                light.RenderLightForXiaomi(cmd, Light2DforXiaomi);
            }
        }

        LightingMaterial.SetTexture("_LightMap", rt);
        cmd.Blit(rtIdDiffuse, FrameBuffer, LightingMaterial, 0);
        cmd.ReleaseTemporaryRT(rtIdDiffuse);
        cmd.EndSample("2D Lighting");
    }

    void OnPreRender()
    {
        if(kanji.settings.no_xiaomi_huawei_flag==1)
            RenderDeffer();
    }
}
