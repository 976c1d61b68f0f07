/*
 * Checks how many fixed steps fire and idle decay take to remove wood, ice, iron, lock, label and
 * glass objects. lives runs frames until every tracked object is destroyed or the limit is
 * reached, so each result is an exact step count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace tests
{
    public class burning_test : fire_world
    {
        // the fixed step in which each thing was removed, 0 if still there after max steps
        static int[] lives(int max, params Component[] things)
        {
            var at = new int[things.Length];
            // The loop stops early once no entry is 0, meaning everything is gone; Unity's
            // overloaded == is what spots a destroyed component.
            for (int step = 1; step <= max && at.Contains(0); step++)
            {
                EngineHost.frame();
                for (int i = 0; i < things.Length; i++) if (at[i] == 0 && things[i] == null) at[i] = step;
            }
            return at;
        }

        [Fact]
        public void fire_burns_wood_and_ice_away_sooner_than_they_fade()
        {
            var fire = add<basic_fire_trigger>("fire");
            var lit = new Component[] { thing<tree_code>("Wood"), thing<plank_code>("Wood"), thing<stable_plank_code>("Wood"), thing<ice_code>("Ice") };
            var unlit = new Component[] { thing<tree_code>("Wood"), thing<plank_code>("Wood"), thing<stable_plank_code>("Wood"), thing<ice_code>("Ice") };
            // Only the first set is hit by fire; the second set is the same four things left alone
            // as a baseline.
            foreach (var c in lit) hit(fire, c);
            // Each burning thing goes sooner than its unlit twin, e.g. a tree at 113 against 393.
            // The unlit stable plank still stands after 1000 steps, so the loop runs to the limit.
            Assert.Equal(new[] { 113, 113, 132, 57, 393, 393, 0, 197 }, lives(1000, lit.Concat(unlit).ToArray()));
        }

        [Fact]
        public void iron_locks_labels_and_loose_glass_fade_at_their_own_rates()
        {
            var iron = thing<Fe_code>("Fe");
            var padlock = thing<lock_code>("Lock");
            var label = add<score_up_kiete>("score", s => s.gameObject.AddComponent<TextMesh>());
            GameObject pane = new GameObject("pane"), loose = null, fixed_piece = null;
            foreach (bool free in new[] { true, false })
            {
                var piece = child("piece", pane.transform, typeof(MeshRenderer), typeof(boli_piece_code));
                piece.GetComponent<MeshRenderer>().material = new Material((Shader)null) { color = Color.white };
                piece.GetComponent<boli_piece_code>().enabled = free;
                if (free) loose = piece; else fixed_piece = piece;
            }
            EngineHost.frames(100);
            Assert.Equal(4f, label.transform.position.y, 3);
            // Only the enabled piece fades: 0.0003 alpha per step over 100 steps, starting from
            // white, gives 0.97.
            Assert.Equal(1f - 0.0003f * 100, loose.GetComponent<MeshRenderer>().material.color.a, 4);
            // lives starts counting after the first 100 steps, so 100 is added back to give steps
            // from the start, e.g. 23 becomes 123; the fixed piece stays 0, which means it
            // outlasts the limit.
            Assert.Equal(new[] { 123, 401, 817, 3331, 0 },
                lives(3300, label, padlock, iron, loose.transform, fixed_piece.transform).Select(s => s == 0 ? 0 : s + 100));
        }
    }
}
