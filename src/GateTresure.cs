/*
 * Queues rewards as ItemData in items and reveals them one per btnTresure call. Each call closes
 * an open dialog, shows the head item in a gacha_result dialog, saves it if it is a plain item,
 * and removes it from the queue.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GateTresure : MyBehaviour
{
    public Texture tex;
    public ArrayList items = new ArrayList();

    public void addItem(string _type,int id)
    {
        ItemData d = new ItemData();
        d.type = _type;
        d.id = id;
        items.Add(d);
        Debug.Log("ADDITEM");
    }

    // 獲得宝箱ガチャの結果を表示
    public void btnTresure(int _cate)
    {
        // 別のダイアログを開いている場合は閉じて通常顕現
        foreach (Transform _dialog in transform)
        {
            // Only the first child is destroyed. Destroy takes effect at frame end, so that child
            // still counts in childCount below.
            GameObject.Destroy(_dialog.gameObject);
            break;
        }

        // デフォルトはアイテム
        string type = "item";
        int id = 1;

        // ダイアログ生成
        ItemData _item = (ItemData)(items[0]);

        type = _item.type;
        id = _item.id;

        Debug.Log("TRE:" + items.Count + " type:" + _item.type + ":" + _item.id);

        GameObject _prefab = (GameObject)Resources.Load("prefab/gacha_result");

        GameObject _result = Instantiate(_prefab);

        _result.SetActive(true);
        DialogGachaResult r = _result.GetComponent<DialogGachaResult>();
        if (transform.childCount == 1)
        {
            r.BackHome = true;
        }

        createItemDialog(_result, type, id, 1);

        // アイテム獲得局SAVE
        if (type == "item")
        {
            // Only type item is written to the temp item store here.
            SaveData.TempItem().Add(id, type, 1);
            SaveData.Save();
        }

        // Removing the head makes the next call show the next queued reward.
        items.RemoveAt(0);
    }

}
