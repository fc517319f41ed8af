/*
 * Shows the item icons recorded for one stage. setIcons clears the current icons. For every
 * mission entry with that id and a non-null item list, it then adds one dialog_mission_item image
 * per item id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemMission : MyBehaviour
{
    void Start()
    {
    }

    public void setIcons(int stage_id)
    {
        foreach (Transform t in transform)
        {
            GameObject.Destroy(t.gameObject);
        }

        foreach (MissionData d in SaveData.Mission().MissionList)
        {
            if (d.Id == stage_id && d.Items != null)
            {
                // アイテム情報を表示する
                foreach (int s in d.Items)
                {
                    Debug.Log("items:" + s);

                    GameObject _prefab = (GameObject)Resources.Load("prefab/dialog_mission_item");

                    GameObject _obj = GameObject.Instantiate(_prefab);
                    Image i = _obj.GetComponent<Image>();
                    // The sprite name comes from MASTER.ITEM, keyed as item plus the id.
                    i.sprite = Resources.Load<Sprite>("item/" + MASTER.ITEM["item" + s]);

                    _obj.SetActive(true);
                    _obj.transform.SetParent(gameObject.transform);
                }
            }
        }

    }
}
