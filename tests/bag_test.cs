/*
 * Drives the bag screen from start to finish in one built scene. It opens the bag, selects and
 * places kanji into the page-1 grid, removes one, then returns and reads the save file. Every step
 * reads and writes the same static state in dictionary_unicode: the picked list, the slot
 * dictionaries and the current selection. So each assert depends on the clicks before it and on
 * the frames run in between. The page and bag animations are played by name, and frames run before
 * the active objects are checked.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;
using kanji;

namespace tests
{
    public class bag_test : world
    {
        /// <summary>
        /// Every UI object gets a RectTransform ahead of the requested components; a null parent
        /// leaves it at the scene root.
        /// </summary>
        static GameObject ui(string name, Transform parent, params Type[] types)
        {
            var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(types).ToArray());
            if (parent != null) go.transform.SetParent(parent);
            return go;
        }

        /// <summary>
        /// Turns the object into an asset; a non-null path also registers it under that resource
        /// path, while a null path means it is only handed over through a field such as k.m_kanji.
        /// </summary>
        static GameObject asset(string path, GameObject go)
        {
            EngineHost.to_asset(go);
            if (path != null) EngineHost.register_resource(path, go);
            return go;
        }

        static readonly PointerEventData touch = new PointerEventData(null);
        static string text(Transform t) { return t.GetComponent<Text>().text; }

        [Fact]
        public void bag_blurs_lists_places_removes_and_saves_on_return()
        {
            EngineHost.load_scene("2-1");
            // Chapter 2, with 木 and 水 picked and 水 already in the page-1 L slot, so the bag opens
            // with one kanji placed.
            sence_control.newest_chapter = 2;
            dictionary_unicode.picked_kanji_list.AddRange(new[] { dictionary_unicode.木, dictionary_unicode.水 });
            dictionary_unicode.ui_page1_dic['L'] = dictionary_unicode.水;
            // Child 0 carries the text and press handler and child 1 the hidden selection mark,
            // matching the GetChild(0) and GetChild(1) lookups below.
            var entry = ui("left_kanji", null, typeof(Image), typeof(bag_left_initial_unicode));
            ui("text", entry.transform, typeof(Text), typeof(AudioSource), typeof(bag_left_click_kanji));
            ui("erannta", entry.transform, typeof(bag_left_click_erannta)).SetActive(false);
            asset("Prefabs/left_kanji", entry);
            asset("Prefabs/right_kanji", ui("right_kanji", null, typeof(Text), typeof(bag_right_click_kanji)));

            var player = new GameObject("player");
            var cam = add<CameraTex>("Main Camera", c =>
            {
                c.enabled = false;
                c.gameObject.AddComponent<Camera>();
                var follow = c.gameObject.AddComponent<camera>();
                follow.target = player.transform;
                follow.briSatConShader = new Shader("BriSatCon");
            }, "MainCamera");
            var slots = ui("slots", null);
            // After the first frame, kanji_press_anime has built its slot texts under slots, and
            // child 0 shows the L slot's 水.
            var keys = add<kanji_press_anime>("keys", k => { k.m_kanji = asset(null, ui("slot", null, typeof(Text))); k.parent = slots.transform; });

            var page = ui("main page", null, typeof(Animator));
            page.GetComponent<Animator>().enabled = false;
            var bag = ui("bag", null, typeof(Animator));
            bag.SetActive(false);
            var go_bag = ui("to bag", page.transform, typeof(Button)).AddComponent<click_gotoBag>();
            go_bag.m_cam = cam.gameObject; go_bag.bag_canva = bag; go_bag.kanji_press_anime_obj = keys.gameObject;
            var content = ui("content", bag.transform, typeof(bag_left_on_enable));
            var grid = ui("grid", bag.transform);
            ui("placed", grid.transform, typeof(bag_right_on_enable));
            // The grid already holds two children, placed and cell U, so placed kanji appear from
            // index 2 on.
            var cell = ui("cell U", grid.transform, typeof(Button), typeof(AudioSource)).AddComponent<bag_right_click_tianzige>();
            cell.m_page_num = 1; cell.m_ui_char = 'U';
            var back = ui("back", bag.transform, typeof(Button)).AddComponent<click_returnToGame>();
            back.m_cam = cam.gameObject; back.main_canva = page; back.m_content = content;
            EngineHost.frame();
            var slot = slots.transform.GetChild(0).gameObject;
            Assert.Equal("水", text(slot.transform));

            go_bag.GetComponent<Button>().onClick.Invoke();
            var blur = cam.GetComponent<Camera>().GetCommandBuffers(CameraEvent.AfterImageEffects);
            Assert.Equal("Gaussian Blur", Assert.Single(blur).name);
            page.GetComponent<Animator>().Play("ui_page_kiete");
            EngineHost.frames(55);
            Assert.True(bag.activeSelf);
            Assert.False(page.activeSelf);
            // Unity's overloaded == reports a destroyed object as null, while Assert.Null would
            // see the still-live C# reference, so destruction is checked this way here and below.
            Assert.True(slot == null);
            Assert.Equal(new[] { "木", "水" }, Enumerable.Range(0, 2).Select(i => text(content.transform.GetChild(i).GetChild(0))));
            Assert.Equal(2, content.transform.childCount);
            var water_placed = grid.transform.GetChild(2);
            Assert.Equal("水", text(water_placed));
            Assert.Equal(dictionary_unicode.bag_ui_page1_position['L'], water_placed.GetComponent<RectTransform>().anchoredPosition);

            Transform wood = content.transform.GetChild(0), water = content.transform.GetChild(1);
            wood.GetChild(0).GetComponent<bag_left_click_kanji>().OnPointerDown(touch);
            Assert.True(wood.GetChild(1).gameObject.activeSelf);
            // Pressing another entry moves the selection: the first mark turns off and
            // now_erannta_kanji_unicode becomes 水.
            water.GetChild(0).GetComponent<bag_left_click_kanji>().OnPointerDown(touch);
            Assert.False(wood.GetChild(1).gameObject.activeSelf);
            Assert.Equal(dictionary_unicode.水, dictionary_unicode.now_erannta_kanji_unicode);
            // Pressing the visible mark deselects, so the next cell click places nothing: the grid
            // stays at 3 children and U stays -1, the empty value.
            water.GetChild(1).GetComponent<bag_left_click_erannta>().OnPointerDown(touch);
            Assert.False(water.GetChild(1).gameObject.activeSelf);
            cell.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(3, grid.transform.childCount);
            Assert.Equal(-1, dictionary_unicode.ui_page1_dic['U']);

            // A second press on the same entry keeps it selected; only the mark clears a
            // selection.
            wood.GetChild(0).GetComponent<bag_left_click_kanji>().OnPointerDown(touch);
            wood.GetChild(0).GetComponent<bag_left_click_kanji>().OnPointerDown(touch);
            Assert.True(wood.GetChild(1).gameObject.activeSelf);
            // Placing 木 in U adds child 3 at the U position, stores 木 in the page-1 dictionary,
            // resets the selection to -1 and hides the mark.
            cell.GetComponent<Button>().onClick.Invoke();
            var wood_placed = grid.transform.GetChild(3);
            Assert.Equal("木", text(wood_placed));
            Assert.Equal(dictionary_unicode.bag_ui_page1_position['U'], wood_placed.GetComponent<RectTransform>().anchoredPosition);
            Assert.Equal(dictionary_unicode.木, dictionary_unicode.ui_page1_dic['U']);
            Assert.Equal(-1, dictionary_unicode.now_erannta_kanji_unicode);
            Assert.False(wood.GetChild(1).gameObject.activeSelf);
            EngineHost.frame();
            // Pressing a placed kanji empties its slot at once, and its object is gone within 10
            // frames.
            water_placed.GetComponent<bag_right_click_kanji>().OnPointerDown(touch);
            Assert.Equal(-1, dictionary_unicode.ui_page1_dic['L']);
            EngineHost.frames(10);
            Assert.True(water_placed == null);

            // Returning drops the blur buffer; after the bag animation the page is back, the list
            // is emptied and the placed kanji are destroyed.
            back.GetComponent<Button>().onClick.Invoke();
            Assert.Empty(cam.GetComponent<Camera>().GetCommandBuffers(CameraEvent.AfterImageEffects));
            bag.GetComponent<Animator>().Play("ui_bag_kiete");
            EngineHost.frames(120);
            Assert.True(page.activeSelf);
            Assert.False(bag.activeSelf);
            Assert.Equal(0, content.transform.childCount);
            Assert.True(wood_placed == null);
            // The save file holds the final slots: U1 is 木, and L1 is -1 because 水 was removed.
            var save = JsonUtility.FromJson<save_data>(File.ReadAllText(sence_control.save_file_name));
            Assert.Equal((dictionary_unicode.木, -1), (save.U1, save.L1));
        }
    }
}
