/*
 * Fills the mission-select list at start from ten generated mission entries. Start builds the
 * entries, then walks this object's direct children in order and gives the n-th child the n-th
 * entry. A child's Title children get the mission name, and its Icon child only logs the icon
 * path. Children beyond the tenth are hidden.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SelectArea : MonoBehaviour
{

    private struct MissionData
    {
        public int id;
        public string icon_name;
        public string mission_name;
    }

    private void Start()
    {
        ArrayList list = new ArrayList();
        for (int i = 0; i < 10; i++)
        {
            MissionData data = new MissionData();
            data.id = i;
            // Indexes 0 to 4 use the a set and 5 to 9 use the b set; for i = 7 the path becomes
            // ui/map/bottun_map_b_07.
            if (i < 5)
            {
                data.icon_name = "bottun_map_a_0" + i;
            }
            else
            {
                data.icon_name = "bottun_map_b_0" + i;
            }
            data.icon_name = "ui/map/" + data.icon_name;
            data.mission_name = "旅立ちの地" + i;
            list.Add(data);

        }
        Debug.Log("array:" + list.Count);


        int j = 0;
        foreach (Transform tf in this.transform)
        {
            // j advances only when an entry is used, so with twelve children the last two are
            // deactivated.
            if (list.Count > j)
            {
                MissionData data = (MissionData)list[j];

                foreach (Transform child in tf.transform)
                {
                    switch (child.name)
                    {
                        case "Title":
                            foreach (Transform tf_child in child.transform)
                            {
                                Text text = tf_child.gameObject.GetComponent<Text>();
                                if (text)
                                {
                                    text.text = data.mission_name;
                                }
                            }

                            break;
                        case "Icon":
                            Debug.Log("" + data.icon_name);

                            break;
                    }

                }

                j++;
            }
            else
            {

                tf.gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
    }
}
