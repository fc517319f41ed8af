/*
 * Builds the arena menu: three buttons for the NORMAL, HARD and EXTREAM levels, each with its own
 * stage number and a reward chance that rises with difficulty.
 */
using System.Collections;
using UnityEngine;

public class ArenaList : ShopList
{
    private void Start ()
    {
        ArrayList ar = new ArrayList ();
        // All three entries use id 10, so every button shows the same icon and item; only the
        // level differs.
        for (int i = 0; i < 3; i++) {
            ShopData sd = new ShopData ();
            sd.id = 10;
            sd.icon_name = "weapon_a" + sd.id.ToString ("00");
            ar.Add (sd);
        }
		UnityEngine.Debug.Log ("array:" + ar.Count);
        GameObject resource = Resources.Load ("prefab/btn_arena") as GameObject;
        int count = 0;

        string[] arr_lv = new string[]{"<color=#33bbcc>NORMAL</color>","<color=yellow>HARD</color>","<color=red>EXTREAM</color>"};
        foreach (ShopData sd in ar) {
            GameObject instance = Instantiate (resource);
            instance.transform.SetParent (this.gameObject.transform);
            instance.SetActive (true);
            scale (instance, 1.0f);
            btnShop bs = instance.GetComponent<btnShop> ();
            bs.TYPE = "dress";
            bs.ID = sd.id;
            bs.MONEY = sd.price;
            // Stage numbers run 9997, 9998 and 9999 for the three levels.
            bs.STAGE = 9997 + count;

            // Reward chance climbs by 25 points per level: 50%, 75% and 100%.
            int proba = 50 + 25*count; 
            // LangType 0 selects the first wording; any other value uses the English text.
            if (SaveData.Player ().LangType == 0){
                bs.DETAIL =  "獲得率"+proba+"% ";

            }else{
                bs.DETAIL =  ""+proba + "% possibility";
            }
            bs.DETAIL += ""+ arr_lv[count];
            count++;
        }
    }
    
    public void setVoice ()
    {

    }
}
