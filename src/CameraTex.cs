using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Blurs the camera's picture while the bag is open: enabling it adds a command buffer that
/// GaussianBlur.Blur fills, end_Gaosi takes it off again. The lighting's own buffer stays.
/// </summary>
public class CameraTex : MonoBehaviour
{
    public Material blur_material;
    public int blur_radius = 4;

    private Camera cam;
    private CommandBuffer blur_cmd;

    void OnEnable()
    {
        cam = GetComponent<Camera>();
        blur_cmd = new CommandBuffer();
        blur_cmd.name = "Gaussian Blur";
        // The picture is blurred in place, after the lighting and the saturation effect.
        GaussianBlur.Blur(blur_radius, blur_cmd, BuiltinRenderTextureType.CameraTarget, BuiltinRenderTextureType.CameraTarget, blur_material);
        cam.AddCommandBuffer(CameraEvent.AfterImageEffects, blur_cmd);
    }

    void OnDisable()
    {
        if (blur_cmd != null && cam != null)
            cam.RemoveCommandBuffer(CameraEvent.AfterImageEffects, blur_cmd);
        blur_cmd = null;
    }

    public void end_Gaosi()
    {
        // OnDisable removes the buffer.
        this.enabled = false;
    }
}
