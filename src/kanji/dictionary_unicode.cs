/*
 * Holds the shared static state and lookup tables for a character-combining game: six letter-keyed
 * slots on two bag pages, integer constants naming each character, a table that renders those
 * integers as strings, per-character rate tables, and pair and triple tables that map ingredients
 * to a combined character. Callers put character values into the slot dictionaries, display them
 * through int_to_string_dic and combine them with get_kanji, get_kanji_x or get_kanji_y, each of
 * which returns -1 when nothing matches. The value -1 marks an empty slot or a missing result
 * throughout, and ReturnToOriginalUIDic is the only method here that clears slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace kanji {
    /// <summary>
    /// Being a static class, there is one copy of every field for the whole app, and these fields
    /// keep their values across Unity scene loads. Static fields initialize in textual order, which
    /// matters for ui_dic below.
    /// </summary>
    public static class dictionary_unicode
    {
        /// <summary>
        /// Four starting character values stored as ints; each of the four has an entry in
        /// int_to_string_dic, so all of them can be rendered through that table.
        /// </summary>
        public static List<int> may_kanji_list25 = new List<int>() { 水, 木, 火, 习 };
        //取出某个字的时候检索图标
        public static List<char> ui_char = new List<char>() { 'L', 'K', 'J', 'O', 'I', 'U' };
        /// <summary>
        /// 存储生成对象的时候的汉字
        /// </summary>
        public static List<int> picked_kanji_list = new List<int>();
        /// <summary>
        /// ReturnToOriginalUIDic measures against this list: a slot on either page whose value is
        /// not in it is reset to -1. An empty list therefore clears all twelve page slots. Nothing
        /// in this class fills or changes it.
        /// </summary>
        public static List<int> original_picked_kanji_list = new List<int>();
        /// <summary>
        /// The slots as they stood when the last level was cleared (pass_collision).
        /// </summary>
        public static Dictionary<char, int> original_ui_dic = new Dictionary<char, int>()
        {
            {'U',-1 },{ 'I', -1 }, { 'O', -1 }, { 'J', -1 },{ 'K',-1 },{ 'L', -1 }
        };
        /// <summary>
        /// Page one of the bag: each letter maps to a character value, or -1 when the slot is
        /// empty. ui_dic below is assigned this same object, not a copy, so a write through either
        /// name changes both. That assignment relies on this field being declared first; if ui_dic
        /// were moved above it, ui_dic would be left null. The keys must remain the six letters in
        /// ui_char, because ReturnToOriginalUIDic indexes this dictionary with each of them and the
        /// indexer throws KeyNotFoundException on a missing key.
        /// </summary>
        public static Dictionary<char, int> ui_page1_dic = new Dictionary<char, int>()
        {
            {'U',-1 },{ 'I', -1 }, { 'O', -1 }, { 'J', -1 },{ 'K',-1 },{ 'L', -1 }
        };
        /// <summary>
        /// 常规汉字，一关4个
        /// </summary>
        public static Dictionary<char, int> ui_dic = ui_page1_dic;
        /// <summary>
        /// Page two uses the same six keys and the same -1 sentinel, and ReturnToOriginalUIDic
        /// prunes it in the same way. Its screen coordinates come from bag_ui_page2_position and
        /// GetKanjiPosition.
        /// </summary>
        public static Dictionary<char, int> ui_page2_dic = new Dictionary<char, int>()
        {
            {'U',-1 },{ 'I', -1 }, { 'O', -1 }, { 'J', -1 },{ 'K',-1 },{ 'L', -1 }
        };
        //25汉字，可变关卡
        public static Dictionary<char, int> ui_dic25 = new Dictionary<char, int>()
        {
            {'U',-1 },{ 'I', -1 }, { 'O', -1 }, { 'J', -1 },{ 'K',-1 },{ 'L', -1 }
        };
        /// <summary>
        /// Starts at -1, the same empty value the slots use, so reading it before anything is
        /// assigned yields no character. int_to_string_dic renders -1 as a single space.
        /// </summary>
        public static int now_erannta_kanji_unicode = -1;
        /// <summary>
        /// Starts null. Unity's overloaded == also treats a destroyed GameObject as null, so a
        /// reference held here compares equal to null once that object is destroyed.
        /// </summary>
        public static GameObject now_erannta_kanji_obj = null;
        //按y先上到下，再x从左至右
        public static List<GameObject> right_kanji_gameobj = new List<GameObject>();
        /// <summary>
        /// 正交7关
        /// </summary>
        public static int environment_kanji = 0;
        /// <summary>
        /// Starts at 0, like environment_kanji. 0 matches no character constant, since the smallest
        /// is 一 at 19968, and it is not a key in int_to_string_dic.
        /// </summary>
        public static int late_environment_kanji = 0;
        /// <summary>
        /// For each of the six slot letters, checks both bag pages and resets to -1 every slot
        /// whose value is absent from original_picked_kanji_list; slots whose value is still listed
        /// are kept. Example: with the list {水, 木}, page one U = 水 and I = 林 ends as U = 水 and I =
        /// -1. ui_dic changes as well because it is the page-one object. ui_dic25 and
        /// original_ui_dic are left as they are.
        /// </summary>
        public static void ReturnToOriginalUIDic()
        {
            // The loop iterates the ui_char list rather than either dictionary, so it never
            // enumerates a collection that it is assigning into.
            foreach (char slot_key in ui_char)
            {
                // Exists scans the list linearly with the lambda, so each slot costs one pass over
                // original_picked_kanji_list. A slot that already holds -1 counts as absent unless
                // the list contains -1, and resetting it to -1 leaves it unchanged.
                if (original_picked_kanji_list.Exists(picked => picked == ui_page1_dic[slot_key]) == false)
                {
                    ui_page1_dic[slot_key] = -1;
                }
                // Page two is judged on its own: the only test is whether its value is in the
                // list, and page one's contents play no part.
                if (original_picked_kanji_list.Exists(picked => picked == ui_page2_dic[slot_key]) == false)
                {
                    ui_page2_dic[slot_key] = -1;
                }
            }
        }
        public static Dictionary<char, KeyCode> char_to_keyCode_dic = new Dictionary<char, KeyCode>
        {
            { 'U', KeyCode.Keypad8 },
            { 'I', KeyCode.Keypad9 },
            { 'O', KeyCode.Keypad5 },
            { 'J', KeyCode.Keypad6 },
            { 'K', KeyCode.Keypad2 },
            { 'L', KeyCode.Keypad3 }
        };
        /// <summary>
        /// Starts empty and is keyed by character value. Reading a key that was never added through
        /// the indexer throws KeyNotFoundException, so on a fresh start only TryGetValue or
        /// ContainsKey can be used to read it.
        /// </summary>
        public static Dictionary<int, float> mask_left_time_dic = new Dictionary<int, float>();
        /// <summary>
        /// Decrement amounts for fourteen characters, from 0.002f (铁, 氧, 氢, 烃, 翔, 锁) up to 0.009f
        /// (冰). Any character not listed gets 0.005f from Get_mask_every_minus_time_dic, so adding
        /// an entry of 0.005f changes no result.
        /// </summary>
        public static Dictionary<int, float> mask_every_minus_time_dic = new Dictionary<int, float>()
        {
            { 冰,0.009f},
            { 板,0.003f},
            { 森,0.006f},
            { 林,0.006f},
            { 炎,0.006f},
            { 焱,0.006f},
            { 羽,0.003f},
            { 铁,0.002f},
            { 氧,0.002f},
            { 氢,0.002f},
            { 烃,0.002f},
            { 翔,0.002f},
            { 锁,0.002f },
            { 钻,0.005f},
        };
        /// <summary>
        /// Returns the listed amount for x, or 0.005f otherwise. Examples: 冰 gives 0.009f, 水 is not
        /// listed and gives 0.005f, and -1 also gives 0.005f because it has no entry. Only
        /// mask_every_minus_time_dic is read here, never the 25 table.
        /// </summary>
        public static float Get_mask_every_minus_time_dic(int x)
        {
            float minus_time;
            // TryGetValue avoids the KeyNotFoundException that the indexer would raise for an
            // unlisted character.
            if (mask_every_minus_time_dic.TryGetValue(x, out minus_time))
            {
                return minus_time;
            }
            // 钻 is listed at 0.005f, so its result is the same whether or not it stays in the
            // table.
            return 0.005f;
        }
        //25汉字
        public static Dictionary<int, float> mask_left_time_dic25 = new Dictionary<int, float>();
        /// <summary>
        /// Holds the same fourteen characters and amounts as mask_every_minus_time_dic but is a
        /// separate object. Get_mask_every_minus_time_dic does not read it, so an edit to one table
        /// does not carry over to the other.
        /// </summary>
        public static Dictionary<int, float> mask_every_minus_time_dic25 = new Dictionary<int, float>()
        {
            { 冰,0.009f},
            { 板,0.003f},
            { 森,0.006f},
            { 林,0.006f},
            { 炎,0.006f},
            { 焱,0.006f},
            { 羽,0.003f},
            { 铁,0.002f},
            { 氧,0.002f},
            { 氢,0.002f},
            { 烃,0.002f},
            { 翔,0.002f},
            { 锁,0.002f},
            { 钻,0.005f },
        };
        /// <summary>
        /// Page-one slot positions form two columns, at x -757 and -568 (189 apart), and three
        /// rows, at y 637, 472 and 307 (165 apart). U, O and K are in the left column; I, J and L
        /// are in the right.
        /// </summary>
        public static Dictionary<char, Vector2> bag_ui_page1_position = new Dictionary<char, Vector2>
        {
            {'U',new Vector2(-757,637) },
             {'I',new Vector2(-568,637) },
              {'O',new Vector2(-757,472) },
               {'J',new Vector2(-568,472) },
                {'K',new Vector2(-757,307) },
                 { 'L',new Vector2(-568,307) }
        };
        /// <summary>
        /// The same grid shifted 432 units to the right, with identical y values: -757 + 432 = -325
        /// and -568 + 432 = -136, so the two pages sit side by side.
        /// </summary>
        public static Dictionary<char, Vector2> bag_ui_page2_position = new Dictionary<char, Vector2>
        {
            {'U',new Vector2(-325,637) },
             {'I',new Vector2(-136,637) },
              {'O',new Vector2(-325,472) },
               {'J',new Vector2(-136,472) },
                {'K',new Vector2(-325,307) },
                 { 'L',new Vector2(-136,307) }
        };
        /// <summary>
        /// Returns page-two coordinates for a slot letter using a switch. Each case repeats the
        /// matching bag_ui_page2_position entry, so a change to that table must be copied here to
        /// keep the two equal. The switch is case-sensitive, so lowercase letters and any other
        /// char fall to the default.
        /// </summary>
        public static Vector2 GetKanjiPosition(char x)
        {
            switch (x)
            {
                case 'L':
                    return new Vector2(-136, 307);
                case 'K':
                    return new Vector2(-325, 307);
                case 'J':
                    return new Vector2(-136, 472);
                case 'O':
                    return new Vector2(-325, 472);
                case 'I':
                    return new Vector2(-136, 637);
                case 'U':
                    return new Vector2(-325, 637);
                // An unknown letter gets (-485, 133), which lies on neither page's grid, and no
                // exception is thrown, unlike the dictionary indexers.
                default:
                    //防止万一
                    return new Vector2(-485, 133);
            }
        }
        /// <summary>
        /// These character values serve as keys and results in every table below. Each must stay
        /// below 65536, because the pair tables place the first value in the upper 16 bits of a
        /// uint and the second in the lower 16. If two constants shared a value, their table
        /// entries would collide.
        /// </summary>
        public const int 水 = 27700;
        public const int 木 = 26408;
        public const int 反 = 21453;
        public const int 火 = 28779;
        public const int 习 = 20064;
        public const int 羊 = 32650;
        public const int 气 = 27668;
        public const int 占 = 21344;
        public const int 钻 = 38075;
        public const int 沾 = 27838;
        public const int 大 = 22823;
        public const int 彳 = 24435; 
        public const int 然 = 28982; 
        public const int 目 = 30446;
        public const int 亘 = 20120;
        public const int 及 = 21450;
        public const int 久 = 20037;
        public const int 心 = 24515;
        public const int 土 = 22303;
        public const int 片 = 29255;
        public const int 亦 = 20134;
        public const int 介 = 20171;

        /// <summary>
        /// The largest constant here. 40784 &lt;&lt; 16 is 2,672,820,224, below uint's maximum of
        /// 4,294,967,295, so the shifts in find_pair and in the three-value get_kanji cannot wrap
        /// for any of these values.
        /// </summary>
        public const int 齐 = 40784;
        public const int 毛 = 27611;
        public const int 毡 = 27617;
        public const int 济 = 27982;
        public const int 养 = 20859;
        public const int 汲 = 27762; 
        public const int 泪 = 27882;
        public const int 冰 = 20912;
        public const int 林 = 26519;
        public const int 淋 = 28107;
        public const int 森 = 26862; 
        public const int 沐 = 27792;
        public const int 极 = 26497;
        public const int 桓 = 26707; 
        public const int 相 = 30456;
        public const int 板 = 26495;
        public const int 燃 = 29123;
        public const int 灸 = 28792;
        public const int 沁 = 27777;
        public const int 坂 = 22338;
        public const int 杜 = 26460;
        public const int 灶 = 28790;
        public const int 炎 = 28814;
        public const int 淡 = 28129;
        public const int 焱 = 28977;
        public const int 版 = 29256;
        public const int 羽 = 32701;
        public const int 銮 = 37550; 
        public const int 徉 = 24457;
        public const int 氧 = 27687; 
        public const int 食 = 39135; 
        public const int 饭 = 39277;
        public const int 翔 = 32724;
        /// <summary>
        /// The smallest constant, so every character value lies between 19968 and 40784 and none of
        /// them equals 0 or -1.
        /// </summary>
        public const int 一 = 19968;
        public const int 口 = 21475;
        public const int 日 = 26085;
        public const int 可 = 21487;
        public const int 艹 = 33401;
        public const int 人 = 20154;
        public const int 十 = 21313;
        public const int 王 = 29579;
        public const int 丨 = 20008;
        public const int 苦 = 33510;
        public const int 果 = 26524;
        public const int 吕 = 21525;
        public const int 品 = 21697;
        public const int 旦 = 26086;
        public const int 昌 = 26124;
        public const int 晶 = 26230;
        public const int 呵 = 21621;
        public const int 河 = 27827;
        public const int 坷 = 22391;
        public const int 苛 = 33499; 
        public const int 荷 = 33655;
        public const int 何 = 20309;
        public const int 菏 = 33743;
        public const int 沓 = 27795;
        public const int 倡 = 20513;
        public const int 苜 = 33500;
        public const int 菖 = 33750;
        public const int 但 = 20294;
        public const int 柯 = 26607;
        public const int 休 = 20241;
        public const int 体 = 20307;
        public const int 本 = 26412;
        public const int 苯 = 33519;
        public const int 末 = 26411; 
        public const int 茉 = 33545;
        public const int 仕 = 20181;
        public const int 旺 = 26106;
        public const int 珂 = 29634; 
        public const int 汪 = 27754;
        public const int 枉 = 26505; 
        public const int 呈 = 21576;
        public const int 干 = 24178;
        public const int 什 = 20160;
        public const int 汗 = 27735;
        public const int 汁 = 27713;
        public const int 琳 = 29747;
        public const int 五 = 20116;
        public const int 伍 = 20237;
        public const int 田 = 30000;
        public const int 佃 = 20291;
        public const int 旱 = 26097; 
        public const int 早 = 26089;
        public const int 申 = 30003;
        public const int 伸 = 20280;
        public const int 中 = 20013;
        public const int 仲 = 20210;
        public const int 从 = 20174;
        public const int 众 = 20247;
        public const int 丛 = 19995;
        public const int 个 = 20010;
        public const int 全 = 20840;
        public const int 荃 = 33603; 
        public const int 栓 = 26643;
        public const int 天 = 22825;
        public const int 呆 = 21574;
        public const int 杳 = 26483;
        public const int 杏 = 26447;
        public const int 圭 = 22317;
        public const int 里 = 37324;
        public const int 古 = 21476;
        public const int 枯 = 26543;
        public const int 沽 = 27837;
        public const int 估 = 20272;
        public const int 二 = 20108;
        public const int 三 = 19977;
        public const int 淼 = 28156;
        public const int 旧 = 26087;
        public const int 保 = 20445;
        public const int 灭 = 28781;
        public const int 伙 = 20249;
        public const int 草 = 33609;
        public const int 冲 = 20914;
        public const int 吐 = 21520;
        public const int 串 = 20018;
        public const int 沫 = 27819;
        public const int 哇 = 21703; 
        public const int 桂 = 26690;
        public const int 洼 = 27964;
        public const int 井 = 20117;
        public const int 叶 = 21494;
        public const int 苗 = 33495;
        public const int 喵 = 21941;
        public const int 瞄 = 30596;
        public const int 理 = 29702;
        public const int 琰 = 29744;
        public const int 味 = 21619; 
        public const int 哥 = 21733; 
        public const int 奎 = 22862;
        public const int 咕 = 21653; 
        public const int 因 = 22240; 
        public const int 囚 = 22234;
        public const int 侣 = 20387;
        public const int 固 = 22266;
        public const int 吉 = 21513;
        public const int 困 = 22256;
        public const int 哩 = 21737; 
        public const int 俚 = 20442;
        public const int 涸 = 28088;
        public const int 杆 = 26438;
        public const int 回 = 22238; 
        public const int 洄 = 27908;
        public const int 烟 = 28895;
        public const int 廿 = 24319;
        public const int 甘 = 29976; 
        public const int 泔 = 27860;
        public const int 某 = 26576;
        public const int 由 = 30001;
        public const int 油 = 27833;
        public const int 柚 = 26586;
        public const int 曲 = 26354;
        public const int 吴 = 21556;
        public const int 吞 = 21534;
        public const int 炅 = 28805;
        public const int 焚 = 28954;
        public const int 奋 = 22859;
        public const int 夫 = 22827;
        public const int 芙 = 33433; 
        public const int 失 = 22833;
        public const int 秩 = 31209;
        public const int 禾 = 31166;
        public const int 金 = 37329;
        public const int 铁 = 38081;
        public const int 淦 = 28134;
        public const int 桔 = 26708;
        public const int 洁 = 27905;
        public const int 轶 = 36726; 
        public const int 车 = 36710;
        public const int 奇 = 22855;
        public const int 倚 = 20506;
        public const int 佳 = 20339;
        public const int 椅 = 26885;
        public const int 琦 = 29734;
        public const int 秋 = 31179;
        public const int 汽 = 27773;
        public const int 洋 = 27915;
        public const int 美 = 32654; 
        public const int 巠 = 24032; 
        public const int 氢 = 27682;
        public const int 烃 = 28867;
        public const int 羟 = 32671; 
        public const int 样 = 26679;
        public const int 氮 = 27694;
        public const int 鑫 = 37995;
        public const int 烊 = 28874;
        public const int 柑 = 26577;
        public const int 赍 = 36173;
        public const int 锁 = 38145;
        public const int 茴 = 33588; 
        public const int 埋 = 22475;
        public const int 棵 = 26869;
        public const int 坩 = 22377;
        public const int 叛 = 21467;
        public const int 半 = 21322;
        /// <summary>
        /// Renders a character value as a one-character string. The -1 entry turns an empty slot
        /// into a single space, so blank slots go through the same lookup. A duplicate key in this
        /// initializer makes Add throw when the class is first used, and after that every access to
        /// the class fails with TypeInitializationException; the same applies to every dictionary
        /// initializer in this class.
        /// </summary>
        public static Dictionary<int,string> int_to_string_dic = new Dictionary<int,string>() {
            {-1," "},
            { 水,"水"},
            { 木,"木"},
            { 反,"反"},
            { 火,"火"},
            { 习,"习"},
            { 毛,"毛"},
            { 毡,"毡"},
            { 然,"然"},
            { 目,"目"},
            { 亘,"亘"},
            { 及,"及"},
            { 久,"久"},
            { 心,"心"},
            { 土,"土"},
            { 片,"片"},
            { 介,"介"},
            { 养,"养"},
            { 汲,"汲"}, 
            { 泪,"泪"},
            { 冰,"冰"},
            { 林,"林"},
            { 淋,"淋"},
            { 森,"森"}, 
            { 沐,"沐"},
            { 极,"极"},
            { 桓,"桓"}, 
            { 相,"相"},
            { 板,"板"},
            { 燃,"燃"},
            { 灸,"灸"},
            { 沁,"沁"},
            { 坂,"坂"},
            { 杜,"杜"},
            { 灶,"灶"},
            { 炎,"炎"},
            { 淡,"淡"},
            { 焱,"焱"},
            { 版,"版"},
            { 羽,"羽"},
            { 样,"样"},
            { 氮,"氮"},
            { 食,"食"}, 
            { 饭,"饭"},
            { 鑫,"鑫"},
            { 烊,"烊"},
            { 齐,"齐"},
            { 济,"济"},
              { 一 ,"一"},
            { 口 ,"口"},
            { 日,"日"},
            { 可,"可"},
            { 艹 ,"艹"},
            { 人,"人"},
            { 十,"十"},
            { 王,"王"},
            { 丨,"丨"},
            { 吕,"吕"},
            { 品,"品"},
            { 旦,"旦"},
            { 昌,"昌"},
            { 晶,"晶"},
            { 呵,"呵"},
            { 河,"河"},
            { 坷, "坷"},
            { 苛, "苛"}, 
            { 荷, "荷"},
            { 何, "何"},
            { 菏, "菏"},
            { 沓, "沓"},
            { 倡, "倡"},
            { 苜, "苜"},
            { 菖, "菖"},
            { 但, "但"},
            { 柯, "柯"},
            { 休, "休"},
            { 体, "体"},
            { 本, "本"},
            { 苯, "苯"},
            { 末, "末"}, 
            { 茉, "茉"},
            { 仕, "仕"},
            { 旺, "旺"},
            { 珂, "珂"}, 
            { 汪, "汪"},
            { 枉, "枉"}, 
            { 呈, "呈"},
            { 干, "干"},
            { 什, "什"},
            { 汗, "汗"},
            { 汁, "汁"},
            { 琳, "琳"},
            { 五, "五"},
            { 伍, "伍"},
            { 田, "田"},
            { 佃, "佃"},
            { 旱, "旱"}, 
            { 早, "早"},
            { 申, "申"},
            { 伸, "伸"},
            { 中, "中"},
            { 仲, "仲"},
            { 从, "从"},
            { 众, "众"},
            { 丛, "丛"},
            { 个, "个"},
            { 全, "全"},
            { 荃, "荃"}, 
            { 栓, "栓"},
            { 天, "天"},
            { 呆, "呆"},
            { 杳, "杳"},
            { 杏, "杏"},
            { 圭, "圭"},
            { 里, "里"},
            { 古, "古"},
            { 枯, "枯"},
            { 沽, "沽"},
            { 估, "估"},
            { 二, "二"},
            { 三, "三"},
            { 旧, "旧"},
            { 淼, "淼"},
            { 保, "保"},
            { 灭, "灭"},
            { 伙, "伙"},
            { 草, "草"},
            { 冲, "冲"},
            { 吐, "吐"},
            { 串, "串"},
            { 沫, "沫"},
            { 哇, "哇"}, 
            { 桂, "桂"},
            { 洼, "洼"},
            { 井, "井"},
            { 叶, "叶"},
            { 苗, "苗"},
            { 喵, "喵"},
            { 瞄, "瞄"},
            { 理, "理"},
            { 琰, "琰"},
            { 味, "味"}, 
            { 哥, "哥"}, 
            { 奎, "奎"},
            { 咕, "咕"}, 
            { 因, "因"}, 
            { 囚, "囚"},
            { 侣, "侣"},
            { 固, "固"},
            { 吉, "吉"},
            { 困, "困"},
            { 哩, "哩"}, 
            { 俚, "俚"},
            { 涸, "涸"},
            { 杆, "杆"},
            { 回, "回"}, 
            { 洄, "洄"},
            { 烟, "烟"},
            { 廿, "廿"},
            { 甘, "甘"}, 
            { 泔, "泔"},
            { 某, "某"},
            { 由, "由"},
            { 油, "油"},
            { 柚, "柚"},
            { 曲, "曲"},
            { 吴, "吴"},
            { 吞, "吞"},
            { 炅, "炅"},
            { 焚, "焚"},
            { 彳, "彳"},
            { 奋, "奋"},
            { 夫, "夫"},
            { 芙, "芙"}, 
            { 失, "失"},
            { 秩, "秩"},
            { 禾, "禾"},
            { 金, "金"},
            { 铁, "铁"},
            { 淦, "淦"},
            { 桔, "桔"},
            { 洁, "洁"},
            { 轶, "轶"}, 
            { 车, "车"},
            { 奇, "奇"},
            { 倚, "倚"},
            { 佳, "佳"},
            { 椅, "椅"},
            { 琦, "琦"},
            { 秋, "秋"},
            { 亦, "亦"},
            { 銮, "銮"},
            { 羊, "羊"},
            { 徉, "徉"},
            { 气, "气"},
            { 氧, "氧"},
            { 翔, "翔"},
            { 汽, "汽"},
            { 洋, "洋"},
            { 大, "大"},
            { 美, "美"},
            { 巠, "巠"}, 
            { 氢, "氢"},
            { 烃, "烃"},
            { 羟, "羟"}, 
            { 苦, "苦"},
            { 柑, "柑"},
            { 赍, "赍"},
            { 锁, "锁"},
            { 果, "果"},
            { 茴, "茴"}, 
            { 埋, "埋"},
            { 棵, "棵"},
            { 坩, "坩"},
            { 叛, "叛"},
            { 半, "半"},
            { 占,"占"},
            { 钻,"钻"},
            { 沾,"沾"},
        };
       //存储一关四个关卡遇到数字的时候，消除那些汉字集合 以及 图艹口日可人十王丨水木土火 等几个图腾，同时还储存马尔可夫相邻图艹口日可人十王丨水木土火
        public static List<int> eluosifangkuai_useable_kanji_list = new List<int>() { 艹,一,口,日,可,人,十,王,丨,水,木,土,火};

        /// <summary>
        /// Main pair table. Each key is first * 65536 + second, the same number find_pair builds as
        /// (first &lt;&lt; 16) + second, and each value is the combined character. find_pair also
        /// tries the swapped order, so one entry covers both orders. Where both orders are listed
        /// with different results, argument order decides: (一, 日) gives 目 but (日, 一) gives 旦, and
        /// (一, 木) gives 末 but (木, 一) gives 本. Several keys can share a result, as (水, 林) and (木, 沐)
        /// both give 淋.
        /// </summary>
        public static Dictionary<uint, int> myDictionary = new Dictionary<uint, int>()
        {
            { (水*65536u+及), 汲 },
            { (目*65536u+水), 泪 },
            { (目*65536u+木), 相 },
            { (水*65536u+水), 冰 },
            { (水*65536u+冰), 淼 },
            { (木*65536u+木), 林 },
            { (水*65536u+林), 淋 },
            { (木*65536u+沐), 淋 },
            { (木*65536u+林), 森 },
            { (木*65536u+水), 沐 },
            { (木*65536u+及), 极 },
            { (木*65536u+亘), 桓 },
            { (木*65536u+反), 板 },
            { (火*65536u+然), 燃 },
            { (心*65536u+水), 沁 },
            { (木*65536u+土), 杜 },
            { (土*65536u+反), 坂 },
            { (火*65536u+土), 灶 },
            { (火*65536u+久), 灸 },
            { (火*65536u+火), 炎 },
            { (水*65536u+炎), 淡 },
            { (火*65536u+炎), 焱 },
            { (片*65536u+反), 版 },
            { (习*65536u+习), 羽 },
            { (木*65536u+羊), 样 },
            { (炎*65536u+气), 氮 },
            { (食*65536u+反), 饭 },
            { (水*65536u+齐), 济 },
            { (一*65536u+口), 日 },
            { (一*65536u+日), 目 },
            { (日*65536u+一), 旦 },
            { (一*65536u+旦), 亘 },
            { (一*65536u+土), 王 },
            { (干*65536u+一), 王 },
            { (口*65536u+口), 吕 },
            { (口*65536u+吕), 品 },
            { (日*65536u+日), 昌 },
            { (日*65536u+昌), 晶 },
            { (人*65536u+可), 何 },
            { (口*65536u+可), 呵 },
            { (水*65536u+可), 河 },
            { (土*65536u+可), 坷 },
            { (艹*65536u+可), 苛 },
            { (艹*65536u+何), 荷 },
            { (苛*65536u+人), 荷 },
            { (艹*65536u+河), 菏 },
            { (苛*65536u+水), 菏 },
            { (水*65536u+日), 沓 },
            { (人*65536u+昌), 倡 },
            { (艹*65536u+目), 苜 },
            { (艹*65536u+昌), 菖 },
            { (人*65536u+旦), 但 },
            { (木*65536u+可), 柯 },
            { (人*65536u+木), 休 },
            { (休*65536u+一), 体 },
            { (人*65536u+本), 体 },
            { (木*65536u+一), 本 },
            { (艹*65536u+本), 苯 },
            { (一*65536u+木), 末 },
            { (艹*65536u+末), 茉 },
            { (人*65536u+土), 仕 },
            { (日*65536u+王), 旺 },
            { (王*65536u+可), 珂 },
            { (水*65536u+王), 汪 },
            { (木*65536u+王), 枉 },
            { (王*65536u+口), 呈 },
            { (一*65536u+十), 干 },
            { (十*65536u+一), 土 },
            { (人*65536u+十), 什 },
            { (水*65536u+干), 汗 },
            { (水*65536u+十), 汁 },
            { (王*65536u+林), 琳 },
            { (一*65536u+丨), 十 },
            { (十*65536u+丨), 艹 },
            { (人*65536u+五), 伍 },
            { (日*65536u+丨), 田 },
            { (丨*65536u+日), 旧 },
            { (人*65536u+田), 佃 },
            { (日*65536u+干), 旱 },
            { (早*65536u+一), 旱 },
            { (日*65536u+十), 早 },
            { (中*65536u+一), 申 },
            { (人*65536u+申), 伸 },
            { (人*65536u+中), 仲 },
            { (口*65536u+丨), 中 },
            { (人*65536u+人), 从 },
            { (从*65536u+人), 众 },
            { (一*65536u+从), 丛 },
            { (人*65536u+丨), 个 },
            { (人*65536u+王), 全 },
            { (艹*65536u+全), 荃 },
            { (木*65536u+全), 栓 },
            { (一*65536u+人), 大 },
            { (一*65536u+大), 天 },
            { (口*65536u+木), 呆 },
            { (人*65536u+呆), 保 },
            { (休*65536u+口), 保 },
            { (杏*65536u+一), 杳 },
            { (木*65536u+日), 杳 },
            { (木*65536u+口), 杏 },
            { (土*65536u+土), 圭 },
            { (田*65536u+土), 里 },
            { (日*65536u+土), 里 },
            { (十*65536u+口), 古 },
            { (木*65536u+古), 枯 },
            { (水*65536u+古), 沽 },
            { (一*65536u+一), 二 },
            { (一*65536u+二), 三 },
            { (三*65536u+十), 汁 },
            { (三*65536u+古), 沽 },
            { (三*65536u+干), 汗 },
            { (三*65536u+王), 汪 },
            { (三*65536u+苛), 菏 },
            { (三*65536u+可), 河 },
            { (三*65536u+心), 沁 },
            { (三*65536u+炎), 淡 },
            { (三*65536u+及), 汲 },
            { (三*65536u+木), 沐 },
            { (二*65536u+水), 冰 },
            { (三*65536u+目), 泪 },
            { (三*65536u+林), 淋 },
            { (一*65536u+火), 灭 },
            { (人*65536u+火), 伙 },
            { (艹*65536u+早), 草 },
            { (十*65536u+十), 艹 },
            { (水*65536u+中), 冲 },
            { (二*65536u+中), 冲 },
            { (什*65536u+口), 估 },
            { (古*65536u+人), 估 },
            { (口*65536u+土), 吐 },
            { (丨*65536u+二), 土 },
            { (二*65536u+丨), 干 },
            { (三*65536u+丨), 王 },
            { (吕*65536u+丨), 串 },
            { (水*65536u+末), 沫 },
            { (口*65536u+圭), 哇 },
            { (木*65536u+圭), 桂 },
            { (三*65536u+圭), 洼 },
            { (水*65536u+圭), 洼 },
            { (口*65536u+中), 串 },
            { (中*65536u+中), 串 },
            { (艹*65536u+艹), 井 },
            { (口*65536u+十), 叶 },
            { (艹*65536u+田), 苗 },
            { (苗*65536u+口), 喵 },
            { (苗*65536u+目), 瞄 },
            { (王*65536u+里), 理 },
            { (王*65536u+炎), 琰 },
            { (口*65536u+末), 味 },
            { (可*65536u+可), 哥 },
            { (大*65536u+圭), 奎 },
            { (口*65536u+古), 咕 },
            { (口*65536u+大), 因 },
            { (口*65536u+人), 囚 },
            { (囚*65536u+一), 因 },
            { (人*65536u+吕), 侣 },
            { (古*65536u+口), 固 },
            { (土*65536u+口), 吉 },
            { (人*65536u+里), 俚 },
            { (口*65536u+里), 哩 },
            { (水*65536u+固), 涸 },
            { (木*65536u+干), 杆 },
            { (水*65536u+回), 洄 },
            { (三*65536u+回), 洄 },
            { (火*65536u+因), 烟 },
            { (艹*65536u+一), 廿 },
            { (廿*65536u+一), 甘 },
            { (艹*65536u+二), 甘 },
            { (水*65536u+甘), 泔 },
            { (甘*65536u+木), 某 },
            { (丨*65536u+田), 由 },
            { (水*65536u+由), 油 },
            { (三*65536u+由), 油 },
            { (木*65536u+由), 柚 },
            { (丨*65536u+由), 曲 },
            { (口*65536u+天), 吴 },
            { (天*65536u+口), 吞 },
            { (日*65536u+火), 炅 },
            { (林*65536u+火), 焚 },
            { (大*65536u+田), 奋 },
            { (丨*65536u+天), 夫 },
            { (艹*65536u+夫), 芙 },
            { (禾*65536u+失), 秩 },
            { (金*65536u+失), 铁 },
            { (水*65536u+金), 淦 },
            { (木*65536u+吉), 桔 },
            { (水*65536u+吉), 洁 },
            { (三*65536u+吉), 洁 },
            { (车*65536u+失), 轶 },
            { (大*65536u+可), 奇 },
            { (人*65536u+奇), 倚 },
            { (十*65536u+王), 圭 },
            { (人*65536u+圭), 佳 },
            { (木*65536u+奇), 椅 },
            { (王*65536u+奇), 琦 },
            { (禾*65536u+火), 秋 },
            { (亦*65536u+金), 銮 },
            { (彳*65536u+羊), 徉 },
            { (气*65536u+羊), 氧 },
            { (羊*65536u+羽), 翔 },
            { (气*65536u+水), 汽 },
            { (水*65536u+羊), 洋 },
            { (羊*65536u+大), 美 },
            { (气*65536u+巠), 氢 },
            { (火*65536u+巠), 烃 },
            { (羊*65536u+巠), 羟 },
            { (羊*65536u+介), 养 },
            { (艹*65536u+古), 苦 },
            { (火*65536u+羊), 烊 },
            { (木*65536u+甘), 柑 },
            { (金*65536u+赍), 锁 },
            { (田*65536u+木), 果 },
            { (木*65536u+果), 棵 },
            { (土*65536u+甘), 坩 },
            { (半*65536u+反), 叛 },
            { (金*65536u+占), 钻 },
            { (水*65536u+占), 沾 },
            { (毛*65536u+占), 毡 },
        };
        /// <summary>
        /// Triple table whose key is first * 65536 + second + third: only one value is shifted, and
        /// the other two are added. For 翔 the key is 习 * 65536 + 羊 + 习. A sum can exceed 16 bits (金
        /// + 金 is 74658) and carry into the upper half, so these keys are only ever compared as
        /// whole numbers and never split back into parts.
        /// </summary>
        public static Dictionary<ulong, int> myDictionaryFor3 = new Dictionary<ulong, int>()
        {
            { 金*65536UL+金+金, 鑫 },
            { 习*65536UL+羊+习, 翔 },
            { 火*65536UL+气+火, 氮 },
        };
        /// <summary>
        /// Pair table read by get_kanji_x. It shares many entries with myDictionary, but some pairs
        /// give different results: (口, 口) gives 回 here and 吕 there, and (口, 木) gives 困 here and 呆
        /// there. Which getter a caller uses therefore changes the outcome.
        /// </summary>
        public static Dictionary<uint, int> myDictionary_x = new Dictionary<uint, int>()
        {
            { (水*65536u+及), 汲 },
            { (目*65536u+水), 泪 },
            { (目*65536u+木), 相 },
            { (水*65536u+水), 冰 },
            { (木*65536u+木), 林 },
            { (水*65536u+林), 淋 },
            { (木*65536u+沐), 淋 },
            { (木*65536u+水), 沐 },
            { (木*65536u+及), 极 },
            { (木*65536u+亘), 桓 },
            { (木*65536u+反), 板 },
            { (火*65536u+然), 燃 },
            { (心*65536u+水), 沁 },
            { (木*65536u+土), 杜 },
            { (土*65536u+反), 坂 },
            { (火*65536u+土), 灶 },
            { (水*65536u+炎), 淡 },
            { (火*65536u+炎), 焱 },
            { (片*65536u+反), 版 },
            { (习*65536u+习), 羽 },
            { (食*65536u+反), 饭 },
            { (一*65536u+口), 日 },
            { (一*65536u+日), 目 },
            { (口*65536u+吕), 品 },
            { (日*65536u+昌), 晶 },
            { (人*65536u+可), 何 },
            { (口*65536u+可), 呵 },
            { (水*65536u+可), 河 },
            { (土*65536u+可), 坷 },
            { (苛*65536u+人), 荷 },
            { (苛*65536u+水), 菏 },
            { (人*65536u+昌), 倡 },
            { (人*65536u+旦), 但 },
            { (木*65536u+可), 柯 },
            { (人*65536u+木), 休 },
            { (休*65536u+一), 体 },
            { (人*65536u+本), 体 },
            { (木*65536u+一), 本 },
            { (一*65536u+木), 末 },
            { (人*65536u+土), 仕 },
            { (日*65536u+王), 旺 },
            { (王*65536u+可), 珂 },
            { (水*65536u+王), 汪 },
            { (木*65536u+王), 枉 },
            { (人*65536u+十), 什 },
            { (水*65536u+干), 汗 },
            { (水*65536u+十), 汁 },
            { (王*65536u+林), 琳 },
            { (一*65536u+丨), 十 },
            { (十*65536u+丨), 艹 },
            { (人*65536u+五), 伍 },
            { (丨*65536u+日), 旧 },
            { (人*65536u+田), 佃 },
            { (早*65536u+一), 旱 },
            { (中*65536u+一), 申 },
            { (人*65536u+申), 伸 },
            { (人*65536u+中), 仲 },
            { (口*65536u+丨), 中 },
            { (人*65536u+人), 从 },
            { (木*65536u+全), 栓 },
            { (一*65536u+人), 大 },
            { (人*65536u+呆), 保 },
            { (休*65536u+口), 保 },
            { (杏*65536u+一), 杳 },
            { (日*65536u+土), 里 },
            { (木*65536u+古), 枯 },
            { (水*65536u+古), 沽 },
            { (三*65536u+十), 汁 },
            { (三*65536u+古), 沽 },
            { (三*65536u+干), 汗 },
            { (三*65536u+王), 汪 },
            { (三*65536u+苛), 菏 },
            { (三*65536u+可), 河 },
            { (三*65536u+心), 沁 },
            { (三*65536u+炎), 淡 },
            { (三*65536u+及), 汲 },
            { (三*65536u+木), 沐 },
            { (二*65536u+水), 冰 },
            { (三*65536u+目), 泪 },
            { (三*65536u+林), 淋 },
            { (人*65536u+火), 伙 },
            { (十*65536u+十), 艹 },
            { (水*65536u+中), 冲 },
            { (二*65536u+中), 冲 },
            { (什*65536u+口), 估 },
            { (古*65536u+人), 估 },
            { (口*65536u+土), 吐 },
            { (丨*65536u+二), 土 },
            { (二*65536u+丨), 干 },
            { (三*65536u+丨), 王 },
            { (吕*65536u+丨), 串 },
            { (水*65536u+末), 沫 },
            { (口*65536u+圭), 哇 },
            { (木*65536u+圭), 桂 },
            { (三*65536u+圭), 洼 },
            { (口*65536u+中), 串 },
            { (口*65536u+十), 叶 },
            { (苗*65536u+口), 喵 },
            { (苗*65536u+目), 瞄 },
            { (王*65536u+里), 理 },
            { (王*65536u+炎), 琰 },
            { (口*65536u+末), 味 },
            { (口*65536u+古), 咕 },
            { (口*65536u+大), 因 },
            { (口*65536u+人), 囚 },
            { (囚*65536u+一), 因 },
            { (人*65536u+吕), 侣 },
            { (古*65536u+口), 固 },
            { (口*65536u+木), 困 },
            { (人*65536u+里), 俚 },
            { (口*65536u+里), 哩 },
            { (水*65536u+固), 涸 },
            { (木*65536u+干), 杆 },
            { (口*65536u+口), 回 },
            { (水*65536u+回), 洄 },
            { (三*65536u+回), 洄 },
            { (火*65536u+因), 烟 },
            { (廿*65536u+一), 甘 },
            { (水*65536u+甘), 泔 },
            { (水*65536u+由), 油 },
            { (三*65536u+由), 油 },
            { (木*65536u+由), 柚 },
            { (丨*65536u+由), 曲 },
            { (艹*65536u+二), 甘 },
            { (木*65536u+吉), 桔 },
            { (水*65536u+吉), 洁 },
            { (三*65536u+吉), 洁 },
            { (人*65536u+奇), 倚 },
            { (人*65536u+圭), 佳 },
            { (木*65536u+奇), 椅 },
            { (王*65536u+奇), 琦 },
            { (木*65536u+甘), 柑 },
            { (土*65536u+里), 埋 },
            { (木*65536u+果), 棵 },
            { (土*65536u+甘), 坩 },
        };
        /// <summary>
        /// Pair table read by get_kanji_y. (人, 人) gives 彳 here, while myDictionary and
        /// myDictionary_x give 从; (口, 口) gives 吕, as in myDictionary.
        /// </summary>
        public static Dictionary<uint, int> myDictionary_y = new Dictionary<uint, int>()
        {
            { (水*65536u+冰), 淼 },
            { (木*65536u+林), 森 },
            { (火*65536u+久), 灸 },
            { (火*65536u+火), 炎 },
            { (火*65536u+炎), 焱 },
            { (一*65536u+口), 日 },
            { (一*65536u+日), 目 },
            { (日*65536u+一), 旦 },
            { (一*65536u+旦), 亘 },
            { (一*65536u+土), 王 },
            { (干*65536u+一), 王 },
            { (口*65536u+口), 吕 },
            { (口*65536u+吕), 品 },
            { (日*65536u+日), 昌 },
            { (日*65536u+昌), 晶 },
            { (艹*65536u+可), 苛 },
            { (艹*65536u+何), 荷 },
            { (苛*65536u+人), 荷 },
            { (艹*65536u+河), 菏 },
            { (苛*65536u+水), 菏 },
            { (水*65536u+日), 沓 },
            { (艹*65536u+目), 苜 },
            { (艹*65536u+昌), 菖 },
            { (休*65536u+一), 体 },
            { (木*65536u+一), 本 },
            { (艹*65536u+本), 苯 },
            { (一*65536u+木), 末 },
            { (艹*65536u+末), 茉 },
            { (王*65536u+口), 呈 },
            { (一*65536u+十), 干 },
            { (十*65536u+一), 土 },
            { (一*65536u+丨), 十 },
            { (十*65536u+丨), 艹 },
            { (日*65536u+丨), 田 },
            { (日*65536u+干), 旱 },
            { (早*65536u+一), 旱 },
            { (日*65536u+十), 早 },
            { (中*65536u+一), 申 },
            { (口*65536u+丨), 中 },
            { (从*65536u+人), 众 },
            { (一*65536u+从), 丛 },
            { (人*65536u+丨), 个 },
            { (人*65536u+王), 全 },
            { (艹*65536u+全), 荃 },
            { (一*65536u+人), 大 },
            { (一*65536u+大), 天 },
            { (口*65536u+木), 呆 },
            { (休*65536u+口), 保 },
            { (杏*65536u+一), 杳 },
            { (木*65536u+日), 杳 },
            { (木*65536u+口), 杏 },
            { (土*65536u+土), 圭 },
            { (田*65536u+土), 里 },
            { (日*65536u+土), 里 },
            { (十*65536u+口), 古 },
            { (一*65536u+一), 二 },
            { (一*65536u+二), 三 },
            { (一*65536u+火), 灭 },
            { (艹*65536u+早), 草 },
            { (什*65536u+口), 估 },
            { (丨*65536u+二), 土 },
            { (二*65536u+丨), 干 },
            { (三*65536u+丨), 王 },
            { (吕*65536u+丨), 串 },
            { (口*65536u+中), 串 },
            { (中*65536u+中), 串 },
            { (艹*65536u+艹), 井 },
            { (艹*65536u+田), 苗 },
            { (可*65536u+可), 哥 },
            { (大*65536u+圭), 奎 },
            { (口*65536u+大), 因 },
            { (口*65536u+人), 囚 },
            { (囚*65536u+一), 因 },
            { (古*65536u+口), 固 },
            { (土*65536u+口), 吉 },
            { (艹*65536u+一), 廿 },
            { (廿*65536u+一), 甘 },
            { (甘*65536u+木), 某 },
            { (丨*65536u+田), 由 },
            { (丨*65536u+由), 曲 },
            { (口*65536u+天), 吴 },
            { (天*65536u+口), 吞 },
            { (日*65536u+火), 炅 },
            { (林*65536u+火), 焚 },
            { (人*65536u+人), 彳 },
            { (大*65536u+田), 奋 },
            { (丨*65536u+天), 夫 },
            { (艹*65536u+夫), 芙 },
            { (艹*65536u+二), 甘 },
            { (大*65536u+可), 奇 },
            { (十*65536u+王), 圭 },
            { (艹*65536u+古), 苦 },
            { (田*65536u+木), 果 },
            { (艹*65536u+回), 茴 },
        };
        /// <summary>
        /// Looks up a pair regardless of order: it tries the key for (x, y) first and then (y, x),
        /// returning the first hit or -1. Example with myDictionary: (一, 日) hits its own key and
        /// returns 目, and (日, 一) hits its own key and returns 旦. (及, 水) misses first, then finds (水
        /// &lt;&lt; 16) + 及 and returns 汲.
        /// </summary>
        static int find_pair(Dictionary<uint, int> dic, int x, int y)
        {
            // Casting to uint makes the shift and the sum unsigned. An argument of -1 becomes
            // 4,294,967,295, and in the default unchecked context the arithmetic wraps instead of
            // throwing. The resulting keys have 65535 in one half, which no constant equals, so
            // the lookup misses and returns -1.
            uint a = (uint)x;
            uint b = (uint)y;
            int result;
            // For values below 65536, (a << 16) + b equals a * 65536 + b, matching the tables. The
            // halves stay separate, so (水, 木) and (木, 水) produce distinct keys.
            if (dic.TryGetValue((a << 16) + b, out result))
            {
                return result;
            }
            // The swapped order is tried only after the first lookup misses, so when both orders
            // exist the first argument's order wins.
            if (dic.TryGetValue((b << 16) + a, out result))
            {
                return result;
            }
            // -1 is the shared "no combination" value, the same sentinel an empty slot holds.
            return -1;
        }
        /// <summary>
        /// Combines two ingredients through myDictionary. Example: get_kanji(水, 水) returns 冰, and
        /// get_kanji(冰, 水) returns 淼 through the swapped key (水, 冰).
        /// </summary>
        public static int get_kanji(int x, int y)
        {
            return find_pair(myDictionary, x, y);
        }
        /// <summary>
        /// Combines three ingredients through myDictionaryFor3, in any argument order.
        /// </summary>
        public static int get_kanji(int x, int y, int z)
        {
            // Any -1 argument returns -1 at once, before the casts below would turn it into a huge
            // unsigned number.
            if (x == -1 || y == -1 || z == -1)
            {
                return -1;
            }
            uint a = (uint)x;
            uint b = (uint)y;
            uint c = (uint)z;
            // Builds keys with one value shifted into the upper half and the other two summed into
            // the lower half. Addition is commutative, so the six entries hold only three distinct
            // keys (b, c or a shifted), each appearing twice. Example: get_kanji(羊, 习, 习) sets a =
            // 羊 and b = c = 习; the first key, 羊 + (习 << 16) + 习, equals the table key 习 * 65536 +
            // 羊 + 习 and returns 翔. The largest shifted value plus two sums still fits in a uint.
            uint[] keys = new uint[]
            {
                a + (b << 16) + c,
                a + (c << 16) + b,
                b + (a << 16) + c,
                b + (c << 16) + a,
                c + (a << 16) + b,
                c + (b << 16) + a
            };
            foreach (uint key in keys)
            {
                int result;
                // The uint key widens implicitly to ulong for this table, so it matches the number
                // the table's UL expressions produce.
                if (myDictionaryFor3.TryGetValue(key, out result))
                {
                    return result;
                }
            }
            // Reached only when none of the three distinct keys is in the table.
            return -1;
        }
        /// <summary>
        /// The same order-insensitive pair lookup as get_kanji, but against myDictionary_x, so
        /// get_kanji_x(口, 口) returns 回 where get_kanji returns 吕.
        /// </summary>
        public static int get_kanji_x(int x, int y)
        {
            return find_pair(myDictionary_x, x, y);
        }
        /// <summary>
        /// The same pair lookup against myDictionary_y. get_kanji_y(人, 人) returns 彳, while
        /// get_kanji and get_kanji_x return 从 for the same pair.
        /// </summary>
        public static int get_kanji_y(int x, int y)
        {
            return find_pair(myDictionary_y, x, y);
        }
    }
}
