/*
 * Tests the password keypad: key_board keys write into a shared shower_code TextMesh, and the
 * scene changes to 0-1 only once the stored code is complete. Keys are created on first use and
 * clicked through OnMouseDown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace tests
{
    public class password_test : world
    {
        private readonly shower_code shower;
        /// <summary>
        /// Caches one key object per label so repeated letters reuse the same key.
        /// </summary>
        private readonly Dictionary<string, key_board> keys = new Dictionary<string, key_board>();

        public password_test()
        {
            shower = add<shower_code>("shower", x => x.gameObject.AddComponent<TextMesh>());
        }

        /// <summary>
        /// The code to type, used as it stands.
        /// </summary>
        private const string c = "ZMSHUCBHYJH";

        private void type(params string[] labels)
        {
            foreach (var label in labels)
            {
                if (!keys.ContainsKey(label))
                {
                    keys[label] = add<key_board>("key " + label, x =>
                    {
                        x.gameObject.AddComponent<AudioSource>();
                        x.gameObject.AddComponent<TextMesh>().text = label;
                        x.m_shower = shower.gameObject;
                    });
                    // A frame runs after creating a key so it has started before its first click.
                    EngineHost.frame();
                }
                keys[label].SendMessage("OnMouseDown");
            }
            EngineHost.frame();
        }

        private static string[] letters(string s) { return Array.ConvertAll(s.ToCharArray(), c => c.ToString()); }

        private string shown() { return shower.GetComponent<TextMesh>().text; }

        [Fact]
        public void typing_the_code_on_the_keys_loads_scene_0_1()
        {
            // Backspace on an empty display leaves it empty.
            type("<-");
            Assert.Equal("", shown());
            type(letters(c.Substring(0, c.Length - 1)));
            // A wrong last letter followed by 完成 shows on the display but changes no scene.
            type("X", "完成");
            Assert.Equal(c.Substring(0, c.Length - 1) + "X", shown());
            // Backspace removes the wrong letter, and 完成 on the still-incomplete code does
            // nothing.
            type("<-", "完成");
            Assert.Equal(c.Substring(0, c.Length - 1), shown());
            Assert.Equal("", SceneManager.GetActiveScene().name);
            // Typing the final letter alone loads scene 0-1, with no further 完成 press.
            type(c.Substring(c.Length - 1));
            Assert.Equal("0-1", SceneManager.GetActiveScene().name);
        }
    }
}
