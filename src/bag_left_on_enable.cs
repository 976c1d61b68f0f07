/*
 * Each time this list is enabled, it destroys the existing children. It then builds one left_kanji
 * entry for each code in picked_kanji_list, scaled by 1.6 and filled in through initial_unicode.
 * ForceDestroy starts the fade-out on every current child.
 */
using UnityEngine;
using kanji;
public class bag_left_on_enable:MonoBehaviour
{
    void OnEnable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }

        foreach (int picked_kanji_unicode in dictionary_unicode.picked_kanji_list)
        {
            GameObject g1 = (GameObject)(Instantiate(Resources.Load("Prefabs/left_kanji")));
            g1.transform.SetParent(transform);
            g1.transform.localScale = new Vector3(1.6f, 1.6f, 1.0f);
            g1.GetComponent<bag_left_initial_unicode>().initial_unicode(picked_kanji_unicode);
        }
        
    }
    public void ForceDestroy()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.GetComponent<bag_left_initial_unicode>().ForceDestroy();
        }
    }
}
