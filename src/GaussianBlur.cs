/*
 * Records a two-pass blur of src into dst with one material: horizontal into a temporary texture,
 * then vertical into dst.
 */
using UnityEngine;
public class GaussianBlur : MonoBehaviour
{
  
    public static void Blur(int radius, UnityEngine.Rendering.CommandBuffer cmd, UnityEngine.Rendering.RenderTargetIdentifier src, UnityEngine.Rendering.RenderTargetIdentifier dst,UnityEngine.Material material)
    {
        int temporaryRTId = UnityEngine.Shader.PropertyToID("__GaussianBlurTexture");
        cmd.SetGlobalInt("_BlurRadius", radius);
        // A size of -1 means the camera's pixel size.
        cmd.GetTemporaryRT(temporaryRTId, -1, -1);
        cmd.SetGlobalVector("_BlurDirection", new Vector2(1, 0));
        cmd.Blit(src, temporaryRTId, material);
        cmd.SetGlobalVector("_BlurDirection", new Vector2(0, 1));
        cmd.Blit(temporaryRTId, dst, material);
        cmd.ReleaseTemporaryRT(temporaryRTId);
    }
}
