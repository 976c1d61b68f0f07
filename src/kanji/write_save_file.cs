/*
 * Gathers game progress from static state in sence_control and dictionary_unicode, plus two static
 * settings, into serializable record classes, then writes each record as one line of JSON with
 * Unity's JsonUtility. save_data is the progress record and has two pages of six letter-keyed
 * slots. old_save_data has the same shape but only one page of slots. do_write_file snapshots live
 * state, while recover_2_3_file writes a fixed progress state; both overwrite the same file named
 * by sence_control.save_file_name. do_write_setting_file writes setting_save_data to a separate
 * settings file.
 */
using System;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine;

namespace kanji 
{
 // 保存先のファイル用に作られた構造体
    [System.Serializable]//←重要

    public class save_data
    {
        public int stage_in_the_session; // ステージ番号でステージシーンに行くと増える
        public System.Collections.Generic.List<string> enterable_list = new System.Collections.Generic.List<string>();　// 入れるステージのリスト <"2-1","1-1">
        public System.Collections.Generic.List<int> picked_kanji_list = new System.Collections.Generic.List<int>();　// 拾った漢字のリスト
        /// <summary>
        /// Slot fields default to -1, and that value is written to JSON for any slot that is never
        /// assigned; the suffix 1 or 2 names the page dictionary that do_write_file reads the value
        /// from.
        /// </summary>
        public int U1 = -1;
        public int I1 = -1;
        public int O1 = -1;
        public int J1 = -1;
        public int K1 = -1;
        public int L1 = -1;
        public int U2 = -1;
        public int I2 = -1;
        public int O2 = -1;
        public int J2 = -1;
        public int K2 = -1;
        public int L2 = -1;
        /// <summary>
        /// Defaults of 1 mean a fresh record starts at chapter 1, session 1.
        /// </summary>
        public int newest_chapter = 1;
        public int newest_session = 1;

        public save_data(){
        }
    }
    /// <summary>
    /// The Serializable attribute lets JsonUtility handle this class, and only its public fields
    /// are written.
    /// </summary>
    [System.Serializable]//←重要

    public class old_save_data
    {
        public int stage_in_the_session; // ステージ番号でステージシーンに行くと増える
        public System.Collections.Generic.List<string> enterable_list = new System.Collections.Generic.List<string>();　// 入れるステージのリスト <"2-1","1-1">
        public System.Collections.Generic.List<int> picked_kanji_list = new System.Collections.Generic.List<int>();　// 拾った漢字のリスト
        /// <summary>
        /// One set of six slot fields with no page suffix, in place of the two pages in save_data.
        /// </summary>
        public int U = -1;
        public int I = -1;
        public int O = -1;
        public int J = -1;
        public int K = -1;
        public int L = -1;
        public int newest_chapter = 1;
        public int newest_session = 1;

        public old_save_data(){
        }
    }

    public static class write_save_file
    {
    
        // 実際にファイルを作る
        static public void do_write_file()
        {
            save_data this_save_data = new save_data();
            this_save_data.enterable_list = sence_control.enterable_list.GetRange(0, sence_control.enterable_list.Count);
            this_save_data.picked_kanji_list = dictionary_unicode.original_picked_kanji_list.GetRange(0, dictionary_unicode.original_picked_kanji_list.Count);
            // Page 1 slots are read by the characters 'U', 'I', 'O', 'J', 'K' and 'L' into the
            // fields ending in 1; page 2 below fills the fields ending in 2 from the same keys.
            this_save_data.U1 = dictionary_unicode.ui_page1_dic['U'];
            this_save_data.I1 = dictionary_unicode.ui_page1_dic['I'];
            this_save_data.O1 = dictionary_unicode.ui_page1_dic['O'];
            this_save_data.J1 = dictionary_unicode.ui_page1_dic['J'];
            this_save_data.K1 = dictionary_unicode.ui_page1_dic['K'];
            this_save_data.L1 = dictionary_unicode.ui_page1_dic['L'];
            this_save_data.U2 = dictionary_unicode.ui_page2_dic['U'];
            this_save_data.I2 = dictionary_unicode.ui_page2_dic['I'];
            this_save_data.O2 = dictionary_unicode.ui_page2_dic['O'];
            this_save_data.J2 = dictionary_unicode.ui_page2_dic['J'];
            this_save_data.K2 = dictionary_unicode.ui_page2_dic['K'];
            this_save_data.L2 = dictionary_unicode.ui_page2_dic['L'];
            this_save_data.newest_chapter = sence_control.newest_chapter;
            this_save_data.newest_session = sence_control.newest_session;
            this_save_data.stage_in_the_session = sence_control.stage_in_the_session;

            StreamWriter save_file_writer;
            // CreateText creates the file or truncates an existing one, so each call replaces the
            // whole save instead of appending to it.
            FileInfo save_file_info = new FileInfo(sence_control.save_file_name);
            save_file_writer = save_file_info.CreateText();
            // The whole record goes out as one JSON line followed by a line break.
            save_file_writer.WriteLine(JsonUtility.ToJson(this_save_data));
            // Close flushes the buffered text to the file; without it the file could be left
            // empty.
            save_file_writer.Close();
            save_file_writer.Dispose();
        }

        /// <summary>
        /// Writes a preset save instead of live state: ten enterable stages, eleven picked kanji,
        /// newest chapter 2 session 4, and stage counter 0, while the twelve slot fields keep their
        /// -1 defaults. It overwrites the same file as do_write_file, so any progress already
        /// stored there is replaced.
        /// </summary>
        static public void recover_2_3_file()
        {
            save_data this_save_data = new save_data();
            this_save_data.enterable_list = new System.Collections.Generic.List<string>();

            // The last stage entry, 2-4, lines up with newest_chapter 2 and newest_session 4 set
            // below.
            this_save_data.enterable_list.Add("1-0");
            this_save_data.enterable_list.Add("1-1");
            this_save_data.enterable_list.Add("1-2");
            this_save_data.enterable_list.Add("1-3");
            this_save_data.enterable_list.Add("1-4");
            this_save_data.enterable_list.Add("1-5");
            this_save_data.enterable_list.Add("2-1");
            this_save_data.enterable_list.Add("2-2");
            this_save_data.enterable_list.Add("2-3");
            this_save_data.enterable_list.Add("2-4");

            this_save_data.picked_kanji_list = new System.Collections.Generic.List<int>();
            // Entries are the int codes that dictionary_unicode keeps for each kanji, not the
            // characters themselves.
            this_save_data.picked_kanji_list.Add(dictionary_unicode.水);
            this_save_data.picked_kanji_list.Add(dictionary_unicode.木);
            this_save_data.picked_kanji_list.Add(dictionary_unicode.反);
            this_save_data.picked_kanji_list.Add(dictionary_unicode.火);
            this_save_data.picked_kanji_list.Add(dictionary_unicode.习);
            this_save_data.picked_kanji_list.Add(dictionary_unicode.金);
            this_save_data.picked_kanji_list.Add(dictionary_unicode.失);
            this_save_data.picked_kanji_list.Add(dictionary_unicode.羊);
            this_save_data.picked_kanji_list.Add(dictionary_unicode.气);
            this_save_data.picked_kanji_list.Add(dictionary_unicode.巠);
            this_save_data.picked_kanji_list.Add(dictionary_unicode.赍);
            this_save_data.newest_chapter = 2;
            this_save_data.newest_session = 4;
            this_save_data.stage_in_the_session = 0;

            StreamWriter save_file_writer;
            FileInfo save_file_info = new FileInfo(sence_control.save_file_name);
            save_file_writer = save_file_info.CreateText();
            save_file_writer.WriteLine(JsonUtility.ToJson(this_save_data));
            save_file_writer.Close();
            save_file_writer.Dispose();
        }

        /// <summary>
        /// Copies the two static values in settings into a setting_save_data and writes it as JSON
        /// to sence_control.setting_file_name, overwriting that file and leaving the progress file
        /// untouched.
        /// </summary>
        static public void do_write_setting_file()
        {
            setting_save_data this_save_data = new setting_save_data();
            this_save_data.no_xiaomi_huawei_flag = settings.no_xiaomi_huawei_flag;
            this_save_data.moveable_scroll_flag = settings.moveable_scroll_flag;

            StreamWriter save_file_writer;
            FileInfo save_file_info = new FileInfo(sence_control.setting_file_name);
            save_file_writer = save_file_info.CreateText();
            save_file_writer.WriteLine(JsonUtility.ToJson(this_save_data));
            save_file_writer.Close();
            save_file_writer.Dispose();
        }
    }

    [System.Serializable]//←重要
    public class setting_save_data
    {
        /// <summary>
        /// These defaults equal the static ones in settings, so a fresh record matches the starting
        /// settings.
        /// </summary>
        public  bool moveable_scroll_flag = false;
        public  int no_xiaomi_huawei_flag = 1;
    }
    /// <summary>
    /// Holds the live setting values that do_write_setting_file persists.
    /// </summary>
    public static class settings
    {
        public static int no_xiaomi_huawei_flag = 1;
        public static bool moveable_scroll_flag = false;
    }
}
