/*
 * Checks the answer sheet. Each xiejuanzi click records an answer for its question number on the
 * shared juanzi. A jiaojuan click, which also supplies question 4, moves the marker to the pass or
 * the fail position. Only a pass writes the save, which unlocks ten scenes up to "2-4". A
 * jiaodian_jump_to click moves the marker to a set point.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace tests
{
    public class quiz_test : world
    {
        /// <summary>
        /// These are the marker positions the submit uses for a pass and a fail; they differ so the
        /// assertions can tell them apart.
        /// </summary>
        private static readonly Vector2 pass_at = new Vector2(10, 1), fail_at = new Vector2(-10, 1);
        private readonly juanzi sheet;

        public quiz_test() { sheet = add<juanzi>("jiaodian"); }

        /// <summary>
        /// Each answer gets its own object, named by number and value, and all of them point at the
        /// one sheet.
        /// </summary>
        private xiejuanzi answer(int num, bool right)
        {
            return add<xiejuanzi>("answer" + num + right, x => { x.m_jiaodian = sheet.gameObject; x.ti_num = num; x.ti_ans = right; });
        }

        /// <summary>
        /// The submit also answers question 4 with the given value.
        /// </summary>
        private jiaojuan submit(bool right)
        {
            return add<jiaojuan>("submit" + right, x =>
            {
                x.gameObject.AddComponent<AudioSource>();
                x.m_jiaodian = sheet.gameObject; x.ti_num = 4; x.ti_bool = right;
                x.true_jiaodian_position = pass_at; x.false_jiaodian_position = fail_at;
            });
        }

        /// <summary>
        /// Returns the position as a 2D vector, with z dropped.
        /// </summary>
        private static Vector2 at(Component c) { return c.transform.position; }

        [Fact]
        public void five_right_answers_move_the_marker_to_pass_and_write_the_2_3_save()
        {
            var jump = add<jiaodian_jump_to>("next", x =>
            {
                x.gameObject.AddComponent<AudioSource>();
                x.m_jiaodian = sheet.gameObject; x.new_jiaodian_position = new Vector2(3, 4);
            });
            var send = submit(true);
            EngineHost.frame();
            jump.SendMessage("OnMouseDown");
            Assert.Equal(new Vector2(3, 4), at(sheet));
            // Questions 0 to 3 answered right, plus the submit's own right answer for question 4,
            // make five right answers.
            for (int i = 0; i < 4; i++) answer(i, true).SendMessage("OnMouseDown");
            send.SendMessage("OnMouseDown");
            Assert.Equal(pass_at, at(sheet));
            var save = JsonUtility.FromJson<kanji.save_data>(File.ReadAllText(kanji.sence_control.save_file_name));
            Assert.Equal(new[] { "1-0", "1-1", "1-2", "1-3", "1-4", "1-5", "2-1", "2-2", "2-3", "2-4" }, save.enterable_list);
            // The save holds eleven picked characters, including 水, with newest progress at
            // chapter 2, session 4, stage 0.
            Assert.Equal(11, save.picked_kanji_list.Count);
            Assert.Contains(kanji.dictionary_unicode.水, save.picked_kanji_list);
            Assert.Equal((2, 4, 0, -1), (save.newest_chapter, save.newest_session, save.stage_in_the_session, save.U1));
        }

        [Fact]
        public void a_wrong_or_missing_answer_fails_until_it_is_answered_right()
        {
            var right = submit(true);
            var wrong = submit(false);
            EngineHost.frame();
            // Question 0 is left unanswered, so the submit fails.
            for (int i = 1; i < 4; i++) answer(i, true).SendMessage("OnMouseDown");
            right.SendMessage("OnMouseDown");
            Assert.Equal(fail_at, at(sheet));
            answer(0, true).SendMessage("OnMouseDown");
            // A later answer for the same question replaces the earlier one: question 2 is now
            // wrong, and is set right again below.
            answer(2, false).SendMessage("OnMouseDown");
            right.SendMessage("OnMouseDown");
            Assert.Equal(fail_at, at(sheet));
            answer(2, true).SendMessage("OnMouseDown");
            // A wrong answer on the submit itself also fails and writes nothing; the right submit
            // then passes and writes the file.
            wrong.SendMessage("OnMouseDown");
            Assert.Equal(fail_at, at(sheet));
            Assert.False(File.Exists(kanji.sence_control.save_file_name));
            right.SendMessage("OnMouseDown");
            Assert.Equal(pass_at, at(sheet));
            Assert.True(File.Exists(kanji.sence_control.save_file_name));
        }
    }
}
