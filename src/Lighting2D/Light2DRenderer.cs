using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

namespace Lighting2D
{
    /// <summary>
    /// What Light2DRendererForXiaomi keeps for its camera: the command buffer it rebuilds each
    /// frame and the light map that buffer draws into.
    /// </summary>
    public class Light2DProfile
    {
        public Camera Camera;
        public CommandBuffer CommandBuffer;
        public RenderTexture LightMapOrig;
    }

    /// <summary>
    /// One light of the 2D light map: a disc of LightColor around this object, LightDistance world
    /// units wide, whose strength is Intensity. The renderers draw every enabled Light2D; the
    /// shader they pass adds the disc to the light map.
    /// </summary>
    public class Light2D : MonoBehaviour
    {
        public float Intensity = 1f;
        public float LightDistance = 5f;
        public Color LightColor = Color.white;

        // One material per light: a command buffer reads the properties when it runs, so lights
        // can't share one.
        private Material material;

        private Material GetMaterial(Shader shader)
        {
            if (!material || material.shader != shader)
            {
                material = new Material(shader);
                material.hideFlags = HideFlags.DontSave;
            }
            material.SetFloat("_LightDistance", LightDistance);
            material.SetFloat("_Intensity", Intensity);
            material.SetColor("_Color", LightColor);
            return material;
        }

        // A light at zero (fire_light_random fades slightly below it) or with no reach adds nothing.
        private bool AddsNothing()
        {
            return Intensity <= 0 || LightDistance <= 0;
        }

        /// <summary>
        /// Records one full-screen pass of the shader into the current target, the light map set
        /// by the renderer. The position is in world units: the shader adds the disc on top.
        /// </summary>
        public void RenderLightForXiaomi(CommandBuffer cmd, Shader shader)
        {
            if (AddsNothing())
                return;
            Material mat = GetMaterial(shader);
            mat.SetVector("_LightPosition", transform.position);
            cmd.Blit(BuiltinRenderTextureType.CurrentActive, BuiltinRenderTextureType.CurrentActive, mat);
        }

        /// <summary>
        /// Blits source (the light map so far) into destination with this light added. Position
        /// and distance are in cam's pixels. Returns false, writing nothing, when the light adds
        /// nothing or its disc is off the screen.
        /// </summary>
        public bool RenderLightForHuawei(RenderTexture source, RenderTexture destination, Camera cam, Shader shader)
        {
            if (AddsNothing())
                return false;
            Vector3 center = cam.WorldToScreenPoint(transform.position);
            float radius = cam.WorldToScreenPoint(transform.position + new Vector3(LightDistance, 0f, 0f)).x - center.x;
            if (center.x + radius < 0 || center.x - radius > cam.pixelWidth || center.y + radius < 0 || center.y - radius > cam.pixelHeight)
                return false;
            Material mat = GetMaterial(shader);
            mat.SetVector("_LightPosition", new Vector4(center.x, center.y, 0f, 0f));
            mat.SetFloat("_LightDistance", radius);
            Graphics.Blit(source, destination, mat);
            return true;
        }
    }
}
