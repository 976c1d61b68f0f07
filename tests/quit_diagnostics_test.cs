/*
 * Checks two small scene scripts. A click on exit sets EngineHost.quit_requested. The diagnostic
 * scripts show the graphics vendor in a TextMesh and print trigger times and game creation lines
 * to the console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace tests
{
    public class quit_diagnostics_test : world
    {
        [Fact]
        public void exit_click_quits()
        {
            var button = add<exit>("exit");
            EngineHost.frame();
            Assert.False(EngineHost.quit_requested);
            button.SendMessage("OnMouseDown");
            Assert.True(EngineHost.quit_requested);
        }

        [Fact]
        public void diagnostics_show_the_vendor_and_log_triggers_and_games()
        {
            EngineHost.graphics_device_vendor = "ARM";
            var vendor = add<test000>("vendor", t => t.gameObject.AddComponent<TextMesh>());
            var probe = add<test>("probe");
            var games = add<dajia_control>("games");
            // Console output goes to a StringWriter for this test, and the finally block restores
            // the previous writer even if a step throws.
            var log = new StringWriter();
            var console = Console.Out;
            float entered = 0, left = 0;
            Console.SetOut(log);
            try
            {
                EngineHost.frames(5);
                var other = new GameObject("other", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
                probe.SendMessage("OnTriggerEnter2D", other);
                // Time.time is read right after each trigger message so the expected "enter" and
                // "exit" lines can be built; the five frames between them make the exit time
                // later.
                entered = Time.time;
                EngineHost.frames(5);
                probe.SendMessage("OnTriggerExit2D", other);
                left = Time.time;
                games.new_game();
                games.destroy_game();
            }
            finally { Console.SetOut(console); }
            Assert.True(left > entered);
            Assert.Equal("ARM", vendor.GetComponent<TextMesh>().text);
            // Exactly four non-empty lines are expected, in this order.
            Assert.Equal(new[] { "enter" + entered, "exit" + left, "new", "des" }, log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
