/*
 * Checks the environment characters kanji_pull and kanji_push on a level set up by kanji_level.
 * Entering a trigger makes the shown character the environment character. Each Keypad8 press then
 * combines it, changes the TextMesh, sets the player's velocity and changes the row. After a time
 * the text reverts. The pull gives a positive x velocity and the push a negative one.
 */
using UnityEngine;
using Xunit;
using dic = kanji.dictionary_unicode;

namespace tests
{
    public class scene_characters_test : kanji_level
    {
        /// <summary>
        /// Makes a TextMesh reading "口" at the given position, used as the push's parent label.
        /// </summary>
        static TextMesh sign(Vector3 at)
        {
            var g = new GameObject("sign", typeof(TextMesh));
            g.transform.position = at;
            g.GetComponent<TextMesh>().text = "口";
            return g.GetComponent<TextMesh>();
        }

        [Fact]
        public void combining_with_kanji_pull_pulls_then_lifts_and_it_reverts_after_return_time()
        {
            level("U", new[] { dic.一 });
            var pull = add<kanji_pull>("kanji_pull", p =>
            {
                p.gameObject.AddComponent<TextMesh>().text = "口";
                p.transform.position = new Vector3(3, 0, 0);
                p.original_kanji_unicode = dic.口;
                p.player_gameobj = hero.gameObject;
            });
            EngineHost.frame();
            // Entering the trigger sets late_environment_kanji to the pull's character.
            pull.SendMessage("OnTriggerEnter2D", hero.GetComponent<Collider2D>());
            Assert.Equal(dic.口, dic.late_environment_kanji);

            // The first press turns 口 into 日, gives a velocity of (6, 0) and makes the row read 日.
            // The second press turns it into 目, sets y velocity to 20 and makes the row read 旦.
            press(KeyCode.Keypad8);
            var text = pull.GetComponent<TextMesh>();
            Assert.Equal("日", text.text);
            Assert.Equal(new Vector2(6, 0), body.velocity);
            Assert.Equal("日", row());
            EngineHost.frame();
            // late_environment_kanji follows the new character only after a frame.
            Assert.Equal(dic.日, dic.late_environment_kanji);
            press(KeyCode.Keypad8);
            Assert.Equal("目", text.text);
            Assert.Equal(20f, body.velocity.y, 4);
            Assert.Equal("旦", row());

            // With no return_time set here, the text stays 目 for 198 frames, then reverts to 口 on
            // the next frame and restores the environment character.
            EngineHost.frames(198);
            Assert.Equal("目", text.text);
            EngineHost.frame();
            Assert.Equal("口", text.text);
            Assert.Equal(dic.口, dic.late_environment_kanji);
        }

        [Fact]
        public void kanji_push_pushes_only_with_the_player_inside_and_leaving_clears_the_environment()
        {
            level("UI", new[] { dic.一, dic.羊 });
            var label = sign(new Vector3(3, 0, 0));
            var push = add<kanji_push>("kanji_push", p =>
            {
                // The push sits at the label's position, and it is the label's text that changes.
                p.transform.SetParent(label.transform);
                p.transform.localPosition = Vector3.zero;
                p.original_kanji_unicode = dic.口;
                p.player_gameobj = hero.gameObject;
                p.return_time = 20;
            });
            EngineHost.frame();
            // Before the player enters, Keypad8 changes nothing.
            press(KeyCode.Keypad8);
            Assert.Equal(("口", Vector2.zero), (label.text, body.velocity));

            push.SendMessage("OnTriggerEnter2D", hero.GetComponent<Collider2D>());
            // Keypad9 changes nothing here. Keypad8 then gives 日 and a velocity of (-6, 0),
            // opposite to the pull.
            press(KeyCode.Keypad9);
            Assert.Equal(("口", Vector2.zero), (label.text, body.velocity));
            press(KeyCode.Keypad8);
            Assert.Equal("日", label.text);
            Assert.Equal(new Vector2(-6, 0), body.velocity);
            EngineHost.frame();
            press(KeyCode.Keypad8);
            Assert.Equal("目", label.text);
            Assert.Equal(20f, body.velocity.y, 4);

            // With return_time 20, the label reads 口 again 19 frames later and the environment
            // character is back.
            EngineHost.frames(19);
            Assert.Equal("口", label.text);
            Assert.Equal(dic.口, dic.late_environment_kanji);
            // Leaving the trigger sets both environment fields to 0.
            push.SendMessage("OnTriggerExit2D", hero.GetComponent<Collider2D>());
            Assert.Equal((0, 0), (dic.environment_kanji, dic.late_environment_kanji));
        }
    }
}
