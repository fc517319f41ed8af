/*
 * An equipment slot button. If Id is below 0, btn opens the item list preselected at Index;
 * otherwise it pushes Id and Index to the EquipDress and EquipCharacter found under each root
 * object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class btnEquip : MonoBehaviour
{
    public GameObject m_list;
    public int Id { get; set; }
    public int Index { get; set; }



    void Awake()
    {
        // With -1, btn takes the list-opening branch until something sets Id.
        Id = -1;        
    }

	// Use this for initialization
	void Start ()
    {
	    foreach (GameObject g in TransformExtension.FindRootObject(transform))
        {
            EquipDress sc=g.GetComponentInChildren<EquipDress>();
            if(sc)
            {
                // Each btnEquip resets the dress display with id 0 and index -1 when it starts.
                sc.setValue(0,-1);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void btn()
	{

		if(Id<0)
		{
				Debug.Log("event btn_touch:"+Index);
				m_list.SetActive(true);
				
				ItemListAll all=m_list.GetComponentInChildren<ItemListAll>();
                SelectItemList itemList = m_list.GetComponent<SelectItemList>();
                itemList.setSelectIndex(Index);
				all.initList();
		}
		else
		{
            foreach (GameObject g in TransformExtension.FindRootObject(transform))
            {
                // GetComponentInChildren returns one component per root, so only the first
                // EquipDress under each root is updated.
                EquipDress sc = g.GetComponentInChildren<EquipDress>();
                if (sc)
                {
                    sc.setValue(Id,Index);
                }
                EquipCharacter ec = g.GetComponentInChildren<EquipCharacter>();
                if (ec)
                {
                    ec.setValue(Id);
                }
            }
		}
	}
}
