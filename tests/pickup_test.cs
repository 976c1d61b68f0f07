/*
 * Drives the pickup flow on the "1-1" scene. Each test spawns kanji_pickup_able objects wired to
 * one kanji_press_anime, a text prefab and a canvas, fires their trigger by hand, and then reads
 * the shared dictionary_unicode state and the kanji_pickup_anime texts left flying. With every
 * slot empty a pick goes to ui_dic slot 'L'. With no free slot in view it goes to the page
 * dictionaries, or nowhere, and then gets no click_button. A code that is already picked is
 * removed before it can be touched.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using dic = kanji.dictionary_unicode;

namespace tests
{
    public class pickup_test : world
    {
        private readonly kanji_press_anime control;
        private readonly GameObject text_asset, player_body;
        private readonly Transform canvas;
        /// <summary>
        /// These are the first fifteen positive keys of the code table; the second test indexes up
        /// to 14, so the table needs at least fifteen such keys.
        /// </summary>
        private readonly int[] codes = dic.int_to_string_dic.Keys.Where(k => k > 0).Take(15).ToArray();

        public pickup_test()
        {
            EngineHost.load_scene("1-1");
            var cam = new GameObject("Main Camera", typeof(Camera), typeof(camera));
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 0, -10);
            cam.GetComponent<camera>().enabled = false;
            text_asset = prefab("Prefabs/kanji_text", typeof(RectTransform), typeof(Text));
            canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
            // The press control gets the same text prefab and canvas that every pickup receives
            // below.
            control = add<kanji_press_anime>("kanji_press_control", k => { k.m_kanji = text_asset; k.parent = canvas; });
            player_body = new GameObject("player", typeof(BoxCollider2D));
            // Only a collider on an object tagged "Player" makes a pickup fire; the third test
            // checks that an untagged box does nothing.
            player_body.tag = "Player";
        }

        private kanji_pickup_able pickup(int code)
        {
            return add<kanji_pickup_able>("pickup", p =>
            {
                p.kanji_unicode = code; p.m_kanji_text = text_asset; p.parent = canvas;
                p.kanji_press_control = control.gameObject; p.tianzige = new GameObject("tianzige");
            });
        }

        /// <summary>
        /// Calls the trigger handler directly instead of waiting for physics overlap, then steps
        /// one frame so that objects destroyed in that handler are really gone by the next
        /// assertion.
        /// </summary>
        private static void touch(kanji_pickup_able p, GameObject by)
        {
            p.SendMessage("OnTriggerEnter2D", by.GetComponent<Collider2D>());
            EngineHost.frame();
        }

        /// <summary>
        /// Returns every kanji_pickup_anime still in the scene, that is, texts flying toward a slot
        /// or shrinking away.
        /// </summary>
        private static kanji_pickup_anime[] flying() { return Object.FindObjectsOfType<kanji_pickup_anime>(); }

        [Fact]
        public void player_picks_a_character_into_the_first_free_slot_and_it_flies_there()
        {
            EngineHost.frame();
            var p = pickup(dic.水);
            var frame = p.tianzige;
            EngineHost.frame();
            touch(p, player_body);
            // Unity's overloaded == reports destroyed objects as null, so this checks that both
            // the pickup and its tianzige frame were destroyed.
            Assert.True(p == null && frame == null);
            // The character takes slot 'L', and the flying text is bound to that slot and to the
            // press control through click_button.
            Assert.Equal(dic.水, dic.ui_dic['L']);
            Assert.Equal(new[] { dic.水 }, dic.picked_kanji_list);
            var g = Assert.Single(flying()).gameObject;
            Assert.Equal("水", g.GetComponent<Text>().text);
            Assert.Equal(('L', control.gameObject), (g.GetComponent<click_button>().button_char, g.GetComponent<click_button>().kanji_press_control));
            // After 205 frames the flight has ended at anchored position (-136, 307), rounded to
            // whole units, with the font size at 14; a later redraw and frame destroy the flying
            // copy.
            EngineHost.frames(205);
            Vector2 end = g.GetComponent<RectTransform>().anchoredPosition;
            Assert.Equal(new Vector2(-136, 307), new Vector2((float)System.Math.Round(end.x), (float)System.Math.Round(end.y)));
            Assert.Equal(14, g.GetComponent<Text>().fontSize);
            control.redraw_uiKanji(2);
            EngineHost.frame();
            Assert.True(g == null);
        }

        [Fact]
        public void with_no_free_slot_in_view_the_bag_pages_take_it_and_the_text_shrinks_away()
        {
            // Codes 0 to 5 fill the six slot characters of page 1 and codes 6 to 11 fill page 2,
            // so page 2 'U', freed next, is the only empty slot.
            for (int i = 0; i < 6; i++) { dic.ui_page1_dic[dic.ui_char[i]] = codes[i]; dic.ui_page2_dic[dic.ui_char[i]] = codes[6 + i]; }
            dic.ui_page2_dic['U'] = -1;
            EngineHost.frame();
            touch(pickup(codes[12]), player_body);
            Assert.Equal(codes[12], dic.ui_page2_dic['U']);
            dic.ui_page1_dic['K'] = -1;
            // Freeing page 1 'K' and redrawing makes it the next free slot, so codes[13] goes
            // there.
            control.redraw_uiKanji(2);
            touch(pickup(codes[13]), player_body);
            Assert.Equal(codes[13], dic.ui_page1_dic['K']);
            touch(pickup(codes[14]), player_body);
            // With every slot full, the third pick is stored on neither page but is still recorded
            // in picked_kanji_list, keeping pick order.
            Assert.DoesNotContain(codes[14], dic.ui_page1_dic.Values.Concat(dic.ui_page2_dic.Values));
            Assert.Equal(codes.Skip(12), dic.picked_kanji_list);
            // None of the three flying texts, including the two stored on a page, gets a
            // click_button. After 100 frames their font size is between 6 and 8, and 105 frames
            // later all of them are destroyed.
            Assert.All(flying(), a => Assert.Null(a.GetComponent<click_button>()));
            Assert.Equal(3, flying().Length);
            EngineHost.frames(100);
            Assert.All(flying(), a => Assert.InRange(a.GetComponent<Text>().fontSize, 6, 8));
            EngineHost.frames(105);
            Assert.Empty(flying());
        }

        [Fact]
        public void picked_characters_vanish_and_only_the_player_picks()
        {
            // A code already in picked_kanji_list makes its pickup and frame disappear within the
            // first frame, without any touch.
            dic.picked_kanji_list.Add(dic.水);
            var gone = pickup(dic.水);
            var gone_frame = gone.tianzige;
            var p = pickup(dic.木);
            EngineHost.frame();
            Assert.True(gone == null && gone_frame == null);
            // A collider on an untagged object leaves the pickup and its frame in place.
            touch(p, new GameObject("box", typeof(BoxCollider2D)));
            Assert.True(p != null && p.tianzige != null);
            // When the player touches a pickup whose code is already marked as picked, the pickup
            // is destroyed but nothing flies and slot 'L' stays -1.
            dic.picked_kanji_list.Add(dic.木);
            touch(p, player_body);
            Assert.True(p == null);
            Assert.Empty(flying());
            Assert.Equal(-1, dic.ui_dic['L']);
        }
    }
}
