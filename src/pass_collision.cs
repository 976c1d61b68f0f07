using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public class pass_collision : MonoBehaviour
{
    public string targetSence;  // アタッチする扉ごとに移動先をセットしておく

    /// <summary>
    /// Unity calls this on each 2D physics contact; only the object tagged "Player" triggers the
    /// clear, save and scene change.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player") {
            // クリアしたことにする
            foreach (char key in kanji.dictionary_unicode.ui_char) {
                // Copying every ui_char entry makes the current counts the new baseline, so later
                // reverts fall back to this cleared state.
                kanji.dictionary_unicode.original_ui_dic[key] = kanji.dictionary_unicode.ui_dic[key];
            }
            // GetRange over the full count gives a separate list, so later picks do not alter the
            // cleared baseline.
            kanji.dictionary_unicode.original_picked_kanji_list = kanji.dictionary_unicode.picked_kanji_list.GetRange(0, kanji.dictionary_unicode.picked_kanji_list.Count);
            kanji.sence_control.be_entrance_flag = true;  // 移動先で前のシーンへ戻る扉を生成するように設定（専用のボス部屋方式）
            // enterable_listに扉を追加
            if (kanji.sence_control.enterable_list.FindIndex(x => x == targetSence) < 0) {
                kanji.sence_control.enterable_list.Add(targetSence);
            }
            // The checkpoints passed here belong to this level, not to the target: the target starts
            // from its beginning unless it is the newest session already reached.
            kanji.sence_control.stage_in_the_old_session = 0;
            if (int.Parse(targetSence[0].ToString()) * 10 + int.Parse(targetSence[2].ToString()) > kanji.sence_control.newest_chapter * 10 + kanji.sence_control.newest_session) {
                kanji.sence_control.stage_in_the_session = 0;
            }

            // セーブする
            kanji.write_save_file.do_write_file();

            // Loading comes last so the save is written before this scene is unloaded.
            SceneManager.LoadScene(targetSence);
        }
    }
}
