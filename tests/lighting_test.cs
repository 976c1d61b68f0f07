/*
 * Tests the 2D lighting paths chosen by settings.no_xiaomi_huawei_flag, on a camera carrying both
 * the Xiaomi and Huawei renderers with one shared lighting material. With flag 1 the camera gets a
 * command buffer that clears a float light map to the ambient grey and blits each enabled light,
 * then the lighting pass. With flag 2 there is no command buffer, and each visible light gets its
 * own render texture. Reflection reads each Light2D's private material and the Huawei base
 * texture.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;
using kanji;
using Lighting2D;

namespace tests
{
    public class lighting_test : world
    {
        /// <summary>
        /// Shared lighting material, set by lit_camera and used by light_blits to tell per-light
        /// blits from the final lighting pass.
        /// </summary>
        Material lighting;

        /// <summary>
        /// The flag is set and scene 2-1 is loaded before the camera is added, so the renderers
        /// start under the chosen path.
        /// </summary>
        Camera lit_camera(int flag)
        {
            settings.no_xiaomi_huawei_flag = flag;
            EngineHost.load_scene("2-1");
            lighting = new Material(new Shader("Lighting"));
            return add<Camera>("Main Camera", c =>
            {
                var x = c.gameObject.AddComponent<Light2DRendererForXiaomi>();
                x.LightingMaterial = lighting; x.Light2DforXiaomi = new Shader("Light2DforXiaomi");
                var h = c.gameObject.AddComponent<Light2DRendererForHuawei>();
                h.LightingMaterial = lighting; h.Light2DforHuawei = new Shader("Light2DforHuawei");
            }, "MainCamera");
        }

        static Light2D lamp(float x, bool on = true, float intensity = 1f)
        {
            return add<Light2D>("lamp", l => { l.transform.position = new Vector3(x, 0, 0); l.enabled = on; l.Intensity = intensity; });
        }

        static Material mat(Light2D l)
        {
            // Reads the private material field; it stays null for a light that was never drawn,
            // such as the off-screen lamp.
            return (Material)typeof(Light2D).GetField("material", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(l);
        }

        /// <summary>
        /// Keeps only the blits that use a light's own material; it indexes the first command
        /// buffer, so it fits the flag 1 path only.
        /// </summary>
        CommandBuffer.Command[] light_blits(Camera cam)
        {
            return cam.GetCommandBuffers(CameraEvent.BeforeImageEffects)[0].commands
                .Where(c => c.kind == "Blit" && c.args[2] != null && c.args[2] != lighting).ToArray();
        }

        [Fact]
        public void flag_1_command_buffer_clears_to_the_ambient_level_and_draws_enabled_lights()
        {
            var cam = lit_camera(1);
            var on = lamp(2);
            lamp(-2, false);
            EngineHost.frame();
            var cmd = Assert.Single(cam.GetCommandBuffers(CameraEvent.BeforeImageEffects));
            Assert.Equal("2D Lighting", cmd.name);
            // Index 3 targets the light map, 4 clears it, 6 is the one enabled lamp's blit and 7
            // is the lighting pass; the disabled lamp adds no blit.
            Assert.Equal(new[] { "BeginSample", "GetTemporaryRT", "Blit", "SetRenderTarget", "ClearRenderTarget", "SetRenderTarget", "Blit", "Blit", "ReleaseTemporaryRT", "EndSample" },
                cmd.commands.Select(c => c.kind));
            // The clear colour is the 0.6 grey ambient level.
            Assert.Equal(new Color(0.6f, 0.6f, 0.6f), cmd.commands[4].args[2]);
            var light_map = (RenderTexture)lighting.GetTexture("_LightMap");
            Assert.Equal(new RenderTargetIdentifier(light_map), cmd.commands[3].args[0]);
            Assert.Equal(RenderTextureFormat.ARGBFloat, light_map.format);
            Assert.Same(mat(on), cmd.commands[6].args[2]);
            // The lamp at x 2 gets its position as (2, 0, 0, 0).
            Assert.Equal(new Vector4(2, 0, 0, 0), mat(on).GetVector("_LightPosition"));
            Assert.Same(lighting, cmd.commands[7].args[2]);
            Assert.Null(lighting.GetTexture("_MainTex"));
            EngineHost.frame();
            // A second frame still holds 10 commands, so the buffer is rebuilt each frame rather
            // than appended to.
            Assert.Equal(10, cmd.commands.Count);
        }

        [Fact]
        public void flag_2_blits_from_the_ambient_base_and_hands_on_the_newest_light_map()
        {
            var cam = lit_camera(2);
            Light2D near = lamp(1), far = lamp(-1), off_screen = lamp(100);
            lamp(0, false);
            EngineHost.frame();
            Assert.Empty(cam.GetCommandBuffers(CameraEvent.BeforeImageEffects));
            var renderer = cam.GetComponent<Light2DRendererForHuawei>();
            var base_tex = (Texture2D)typeof(Light2DRendererForHuawei).GetField("initTex06", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(renderer);
            // The flag 2 base texture is 1920 by 1080, filled with the same 0.6 grey, of which the
            // first 10 pixels are checked.
            Assert.Equal((1920, 1080), (base_tex.width, base_tex.height));
            Assert.All(base_tex.GetPixels().Take(10), p => Assert.Equal(new Color(0.6f, 0.6f, 0.6f), p));
            // The lamp at x 100 gets no material at all.
            Assert.Null(mat(off_screen));
            var first = (RenderTexture)mat(near).GetTexture("_MainTex");
            var second = (RenderTexture)mat(far).GetTexture("_MainTex");
            Assert.NotSame(first, second);
            // Each lamp draws into its own float texture, and the lighting material's light map is
            // the near lamp's texture.
            Assert.Same(first, lighting.GetTexture("_LightMap"));
            Assert.Equal(RenderTextureFormat.ARGBFloat, first.format);
            Assert.Equal(RenderTextureFormat.Default, ((RenderTexture)lighting.GetTexture("_MainTex")).format);
        }

        [Fact]
        public void fire_light_fades_in_flickers_and_fades_out_to_disabled()
        {
            var cam = lit_camera(1);
            var fire = lamp(0, false, 2f).gameObject.AddComponent<fire_light_random>();
            var light = fire.GetComponent<Light2D>();
            EngineHost.frame();
            // The fire light starts at zero intensity with no blit until myAwake runs.
            Assert.Equal(0f, light.Intensity);
            Assert.Empty(light_blits(cam));

            fire.myAwake();
            EngineHost.frame();
            // One frame after myAwake the shader intensity is 0.1 out of the lamp's 2.
            Assert.Equal(0.1f, mat(light).GetFloat("_Intensity"), 4);
            Assert.Single(light_blits(cam));
            EngineHost.frames(60);
            Assert.Equal(2, fire.zgrk_num);
            // After 60 frames it flickers within 0.11 of the full intensity 2.
            Assert.InRange(light.Intensity, 1.89f, 2.11f);

            fire.myKie();
            // 30 frames after myKie the light is disabled and draws nothing.
            EngineHost.frames(30);
            Assert.Equal(0, fire.zgrk_num);
            Assert.False(light.enabled);
            Assert.Empty(light_blits(cam));
        }
    }
}
