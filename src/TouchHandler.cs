/*
 * Turns taps or clicks on world objects into scene actions. Update uses touch on Android and the
 * left mouse button elsewhere, skips input over UI, and raycasts from the main camera. It acts on
 * the tapped object's name: the shop opens a shop panel and the icon gate starts the spekio
 * transition. The atb gate needs at least one dress, then loads atb on Android or asks for
 * confirmation elsewhere.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TouchHandler : MyBehaviour
{
    public float distance = 1.0f;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// UGUIのオブジェクトを触っているかどうかチェック
    /// </summary>
    /// <param name="_scrPos">Scr position.</param>
    public static bool IsUGUIHit(Vector3 _scrPos)
    {
        //イベントシステムで上がったヒットをすべて格納する
        var ped = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);

        // Builds a pointer event at the screen position for the current EventSystem, which must
        // exist.
        ped.position = _scrPos;


        //RaycastAllでヒットを取得する
        var hits = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(ped, hits);

        // True only when two or more UI raycast results are found; a single hit counts as not
        // touching UI.
        return hits.Count > 1;
    }


    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {

                // Input over UI skips the world raycast for this frame.
                if (IsUGUIHit(Input.mousePosition))
                {
                    return;
                }


                // Only the first touch's Began phase triggers, so holding a finger does not repeat
                // the action.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {

                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                    RaycastHit hit = new RaycastHit();

                    // Physics.Raycast needs a 3D collider on the target; the nearest hit is used.
                    if (Physics.Raycast(ray, out hit))
                    {

                        GameObject obj = hit.collider.gameObject;
                        // Unity adds a (Clone) suffix to instantiated objects, so only spawned map
                        // objects match these names.
                        if (obj.name == "mission_shop(Clone)")
                        {
                            //shop
                            GameObject child = Resources.Load("prefab/shop") as GameObject;
                            GameObject instance_child = Instantiate(child);
                            instance_child.SetActive(true);

                            Destroy(obj);
                        }
                        else if (obj.name == "mission_icon_gate(Clone)")
                        {

                            var tex = Resources.Load<Texture>("game/hole");

                            // Loads spekio through LoadTransition with the hole texture and a
                            // white colour.
                            LoadTransition.Load("spekio", 0.5f, tex, Color.white, 1);


                            Destroy(obj);
                        }
                        else if (obj.name == "mission_atb_gate(Clone)")
                        {
                            // Without any dress, the atb gate shows an alert and stays in place.
                            if (getDressCount() == 0)
                            {
                                setAlertDialog(MASTER.GET_TEXT_M("no_dress"));
                            }
                            else {

                            var tex = Resources.Load<Texture>("game/hole");

                            LoadTransition.Load("atb", 0.5f, tex, Color.white, 1);


                            Destroy(obj);
                            }
                        }
                    }
                }
            }


        }
        else {
            //お試し
            if (Input.GetMouseButtonDown(0))
            {

                // Off Android, the mouse is used, and a press over UI is ignored the same way.
                if (IsUGUIHit(Input.mousePosition))
                {
                    return;
                }

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();

                if (Physics.Raycast(ray, out hit))
                {

                    GameObject obj = hit.collider.gameObject;
                    if (obj.name == "mission_shop(Clone)")
                    {
                        //shop
                        GameObject child = Resources.Load("prefab/shop") as GameObject;
                        GameObject instance_child = Instantiate(child);
                        instance_child.SetActive(true);

                        Destroy(obj);
                    }
                    else if (obj.name == "mission_icon_gate(Clone)")
                    {

                        var tex = Resources.Load<Texture>("game/hole");

                        LoadTransition.Load("spekio", 0.5f, tex, Color.white, 1);


                        Destroy(obj);
                    }
                    else if (obj.name == "mission_atb_gate(Clone)")
                    {
                        // Off Android, the atb gate is not destroyed; a confirmation dialog opens
                        // instead.
                        if (getDressCount() == 0)
                        {
                            setAlertDialog(MASTER.GET_TEXT_M("no_dress"));
                        }
                        else { 
                            GameObject child = Resources.Load("prefab/dialog_select") as GameObject;
                            GameObject instance_child = Instantiate(child);
							var ca = instance_child.GetComponent<Canvas> ();
							// Sorting order 12 draws the dialog over canvases with a lower order.
							ca.sortingOrder = 12;
                            instance_child.SetActive(true);

                            var dialog = instance_child.GetComponent<DialogSelect> ();
                            if (dialog) {
                                // Fills in the dialog title and a question with a reward note; a
                                // missing DialogSelect leaves the defaults.
                                dialog.setTitle ("【強敵バトル】");
                                dialog.setText ("【精霊サラマンダー Lv.1】\n\nと戦いますか？"+
                                "\n\n<size=20><color=red>※倒せればアイテム「サラマンダー」が手に入ります</color></size>");
                            }

                        }
                    }
                }
            }


        }
    }
}
