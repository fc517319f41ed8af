/*
 * Scrolls the mission map with vertical drags: each drag moves the stage cursor one step, and
 * Update eases the camera and a parallax background toward that cursor. On start it restores the
 * cursor and current mission from GLOBAL.SelectStage. A long drag released near the left edge
 * loads the atb scene once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MissionMain :  MonoBehaviour ,IBeginDragHandler,IDragHandler,IEndDragHandler{
    public GameObject m_camera;
    public GameObject m_bg;
    public int m_cursor=0;
    public int MAX_LIST_NUM = 10;// 最終行
    public bool m_load;
    private int drag_count;
    
    // 最初のドラッグ地点
    private Vector2 m_temp;
    private UnityEngine.RectTransform m_rect;

    public void OnBeginDrag(PointerEventData ped) {
        // ドラッグされた時に呼ばれます。
           m_temp.x = ped.position.x;
           m_temp.y = ped.position.y;
        }

        public void OnDrag(PointerEventData ped) {
            drag_count++;
        }

        public void OnEndDrag(PointerEventData ped) {
            
            // vec is start minus end, so a positive y means the pointer moved down the screen and
            // advances the cursor, clamped to the last stage index (END - START).
            Vector2 vec = m_temp-ped.position;
        
            int overList = MASTER.STAGE_NUM[SaveData.CurrentMission()].END-MASTER.STAGE_NUM[SaveData.CurrentMission()].START;
            if(vec.y>0){
                m_cursor++;
                if(m_cursor>overList){
                    m_cursor = overList;
                }
            }
            if(vec.y<0){
                m_cursor--;
                if(m_cursor<0){
                    m_cursor = 0;
                }
            }
            Debug.Log("マウスドラッグ終了 position="+drag_count+ped.position);
            if (!this.m_load) {
                // Needs more than 300 drag events and a release left of x 150; m_load keeps the
                // scene from loading twice.
                if (ped.position.x < 150 && drag_count > 300) {
                    LoadTransition.Load ("atb", 0.5f, null, Color.white,0);
                    this.m_load = true;
                }
            }
            drag_count = 0;
        }

    // Use this for initialization
    void Start () {
        m_cursor = 0;
        if(GLOBAL.SelectStage>0&&GLOBAL.SelectStage<1000){
            Debug.Log("☆☆☆☆戻り:"+GLOBAL.SelectStage);
            // Inverse of the stage id packing: 104 gives mission 2 and cursor 3.
            int missionNo = GLOBAL.SelectStage/100+1;
            SaveData.Player().CurrentMission = missionNo;
            SaveData.Save();
            m_cursor =  GLOBAL.SelectStage%100-1;
            this.updateCamera(true);
        }
        m_rect = m_bg.GetComponentInChildren<RectTransform>();
	}
    void updateCamera(bool _set = false){
        Vector3 position = m_camera.transform.position;
        position.z = m_cursor*-22+20;//上を正
        position.x = (SaveData.CurrentMissionNo()-1)*-30;//右を正
        float speed = 0.2f;
        if(_set)speed = 1.0f;
        // Moves 20% of the remaining distance per frame, or all of it when _set is true.
        m_camera.transform.position-=(m_camera.transform.position-position)*speed;
    }
    void updateBg(){
        if(m_rect){
            Vector3 position = m_camera.transform.position;
            Vector2 pos = m_rect.anchoredPosition;
            pos.y = position.z*0.2f;
            m_rect.anchoredPosition = pos;
        }
    }
    // Update is called once per frame
    void Update () {
        updateCamera();
        updateBg();
    }
}
