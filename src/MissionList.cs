/*
 * Lays out the mission map when the scene starts, placing one stage tile for each stage number of
 * every MASTER.STAGE_NUM entry, one column per entry. Tiles of cleared missions get the clear
 * texture, the last stage of each entry carries a boss icon, and queued special icons are
 * scattered randomly over the tiles.
 */
using UnityEngine;
using System.Collections;

public class MissionList : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GameObject stege_prefab = (GameObject)Resources.Load("prefab/mission_stage");
        GameObject boss_prefab = (GameObject)Resources.Load("prefab/mission_list_icon");
        int i = 0;
        int j = 0;

        ArrayList specialEntry = new ArrayList(0);
        // Special icons queue in this order: the shop on a 50% roll when unlocked, the gate when
        // unlocked, and the atb gate on a 1 in 10 roll.
        if (SaveData.Player().checkEvent("mission_shop") && UnityEngine.Random.Range(0, 10) < 5)
        {//場所解放
            specialEntry.Add("prefab/mission/mission_shop");
        }
        if (SaveData.Player().checkEvent("mission_gate"))
        {//場所解放
            specialEntry.Add("prefab/mission/mission_icon_gate");
        }
        int gate = 1;
        if(UnityEngine.Random.Range(0, 10) < gate){//場所解放
            specialEntry.Add("prefab/mission/mission_atb_gate");
        }
        foreach (string key in MASTER.STAGE_NUM.Keys)
        {
            for (int n = MASTER.STAGE_NUM[key].START; n <= MASTER.STAGE_NUM[key].END; n++)
            {
                GameObject stage = Instantiate(stege_prefab);
                MeshRenderer meshRenderer = stage.GetComponent<MeshRenderer>();
                foreach (MissionData mission in SaveData.Mission().MissionList)
                {
                    // Mission ids are the stage number plus 100 per column, so stage 3 in the
                    // second entry matches id 103.
                    if (( n + j * 100) == mission.Id && mission.ClearFlg)
                    {
                        meshRenderer.materials[0].mainTexture = (Texture)Resources.Load("quest/koma_clear");
                    }
                }
                if (n == MASTER.STAGE_NUM[key].END)
                {
                    GameObject boss = Instantiate(boss_prefab);
                    boss.transform.SetParent(stage.transform);

                }
                // Each tile has a 50% chance to take the next queued icon, so icons can run out
                // before the last tile or never be placed.
                if (specialEntry.Count > 0 && UnityEngine.Random.Range(0, 10) < 5)
                {
                    Debug.Log("ss2:" + specialEntry[0] + ":" + n);
                    GameObject shop = (GameObject)Resources.Load((string)specialEntry[0]);
                    GameObject shops = Instantiate(shop);
                    shops.transform.SetParent(stage.transform);
                    specialEntry.RemoveAt(0);
                    shops.SetActive(true);
                }
                Vector3 position = stage.transform.position;
                // Rows step 22 units along negative z from -12, and columns step 30 units along
                // negative x, matching the camera offsets in MissionMain.
                position.z = -22*i-12.0f;
                position.x -= 30*j;
                stage.transform.position = position;
                stage.transform.SetParent(this.transform);
                i++;
            }
            j++;
            i = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
