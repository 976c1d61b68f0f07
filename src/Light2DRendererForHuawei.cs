/*
 * Lights the camera image in OnRenderImage when the renderer-selection flag in kanji.settings is
 * 2. Each frame, two float textures start as a flat grey at the scene's initial light level. Every
 * enabled Light2D that draws adds itself while copying one texture into the other, and the two
 * then swap roles. The final light map goes to LightingMaterial as _LightMap, which blends it with
 * the source into the destination. With any other flag the image is copied unchanged.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using Lighting2D;

public class Light2DRendererForHuawei : MonoBehaviour
{
    /// <summary>
    /// Cleared on the first lit frame, so initTex06 is built once, at that frame's source size.
    /// </summary>
    private bool first_flag=true;
    private Texture2D initTex06;
    private Texture2D initTex00;
    private Camera cam;
    private Light2DProfile profile;
    public Material LightingMaterial;
    public Shader Light2DforHuawei;
    private float initial_float;

    private void Awake()
    {
        // Any other flag value disables this component, so Unity stops calling OnRenderImage on
        // it.
        if(kanji.settings.no_xiaomi_huawei_flag!=2)
        {
            gameObject.GetComponent<Light2DRendererForHuawei>().enabled=false;
            return;
            
        }
        cam = GetComponent<Camera>();
        initial_float = kanji.sence_control.initial_light_float[SceneManager.GetActiveScene().name];
    }

    void OnRenderImage(RenderTexture sourceTexture,RenderTexture destTexture)
    {
        if(kanji.settings.no_xiaomi_huawei_flag==2)
        {
            RenderTexture temp1 = RenderTexture.GetTemporary(sourceTexture.width, sourceTexture.height, 0, RenderTextureFormat.ARGBFloat);
            temp1.filterMode = FilterMode.Point;
            temp1.antiAliasing = 1;
            
            RenderTexture temp2 = RenderTexture.GetTemporary(sourceTexture.width,sourceTexture.height,0,RenderTextureFormat.ARGBFloat);
            temp2.filterMode=FilterMode.Point;
            temp2.antiAliasing=1;
            if(first_flag)
            {
                first_flag = false;
                initTex06 = new Texture2D(sourceTexture.width, sourceTexture.height, TextureFormat.ARGB32, false);
                Color[] colors = initTex06.GetPixels();
                for(int i=0; i<colors.Length; i++)
                {
                    // The three-argument Color leaves alpha at 1, so 0.3 gives (0.3, 0.3, 0.3, 1).
                    colors[i] = new Color(initial_float, initial_float, initial_float);
                }
                initTex06.SetPixels(colors);
                initTex06.Apply();
            }

            Graphics.Blit(initTex06, temp2);
            Graphics.Blit(initTex06, temp1);
            foreach (var daLights in FindObjectsOfType<Light2D>())
            {
                if (daLights.enabled)
                {
                    
                    
                    // On true, temp2 now holds temp1 plus this light, so the swap keeps temp1 as
                    // the newest map.
                    if (daLights.RenderLightForHuawei(temp1, temp2, cam, Light2DforHuawei))
                    {
                        RenderTexture temp = temp1;
                        temp1 = temp2;
                        temp2 = temp;
                        
                    }
                }
            }

            LightingMaterial.SetTexture("_LightMap", temp1);
            Graphics.Blit(sourceTexture, destTexture, LightingMaterial, 0);
            RenderTexture.ReleaseTemporary(temp1);
            RenderTexture.ReleaseTemporary(temp2);
        }
        else
            Graphics.Blit(sourceTexture, destTexture);
    }
}
