/*
 * Holds one selected index that other code sets and reads through the two accessors.
 */
using UnityEngine;

public class SelectItemList : MonoBehaviour
{
    public int selectIndex;

    void Start()
    {
    }

    public void setSelectIndex(int _idx)
    {
        selectIndex = _idx;
    }

    public int getSelectIndex()
    {
        return selectIndex;
    }


    void Update()
    {
    }
}
