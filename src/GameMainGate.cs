/*
 * Runs a battle against a single enemy. loadHazama spawns one monster under m_Enemies, picks its
 * sprite and attack base from the mission id, and derives its HP from the equip slot count. It
 * then fills the monster's AI list and binds the HP gauge to it. Update checks every frame until
 * the enemy container is empty and no game-over dialog sits at the root, then stops the audio and
 * calls Result once, guarded by m_end. Result saves mission progress and item counts, and
 * ResultConnect drops broken equips locally and posts the mission-clear request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMainGate : GameMain
{
    // Use this for initialization
    void Start()
    {
        loadHazama();
    }

    protected void loadHazama()
    {
        // Fixed payout of this battle; Result later passes m_mission_money and m_mission_exp
        // unchanged to ResultConnect.
        m_mission_money = 100;
        m_mission_exp = 0;

        GameObject _prefab = (GameObject)Resources.Load("prefab/monster");

        GameObject _obj = GameObject.Instantiate(_prefab);

        _obj.SetActive(true);
        // Parenting under m_Enemies matters because Update counts these children to decide whether
        // the battle is still running.
        _obj.transform.SetParent(m_Enemies.gameObject.transform);

        EnemyBase _eb = _obj.GetComponent<EnemyBase>();

        RectTransform _rect = _obj.GetComponent<RectTransform>();
        if (_rect)
        {
            // ちょい上に配置
            Vector2 v = _rect.anchoredPosition;

            v.x = 0;
            v.y = 300;

            _rect.anchoredPosition = v;
        }

        if (_eb)
        {
            // 装備の攻撃数に応じて倍にしていく
            int atkbase = 10;

            // ステージに応じて難易度で補正
            switch (m_current_mission_id)
            {
                // Only these three mission ids get their own sprite; any other id keeps the
                // prefab's image and atkbase 10.
                case 9997:
                    _eb.setImage(Resources.Load<Sprite>("monster/pipo-enemy001b"));
                    break;
                case 9998:
                    _eb.setImage(Resources.Load<Sprite>("monster/pipo-enemy012"));
                    atkbase = 13;
                    break;
                case 9999:
                    _eb.setImage(Resources.Load<Sprite>("monster/pipo-enemy025"));
                    atkbase = 16;
                    break;
            }

            // 装備個数に応じて補正
            int guard = 0;
            float hp = 0;

            Debug.Log("MAX:" + SaveData.MaxEquipDressNum());

            // HP is max equip slots × 20 × atkbase. For example, 3 slots at atkbase 10 give 600,
            // and 4 slots at atkbase 16 give 1280.
            hp += SaveData.MaxEquipDressNum() * 20 * atkbase;

            // Floor of 600: 2 slots at atkbase 10 would give 400 and are raised to 600.
            if (hp < 600)
            {
                hp = 600;
            }

            _eb.setStatus((int)hp, guard, true, "tree");

            _eb.AIType = 99;

            m_Gauge.SetActive(true);

            // AIの確率を設定
            for (int i = 0; i < 10; i++)
            {
                // The loops add 60 AIMagic entries in total (10, 5, 15, 15 and 15). Argument 100
                // makes up 20 of them, 190 and 80 make up 15 each, and 51 only 10.
                _eb.AI.Add((new AIMagic(51, m_Enemies, _obj)));
            }

            for (int i = 0; i < 5; i++)
            {
                _eb.AI.Add((new AIMagic(100, m_Enemies, _obj)));
            }

            for (int i = 0; i < 15; i++)
            {
                _eb.AI.Add((new AIMagic(190, m_Enemies, _obj)));
            }

            for (int i = 0; i < 15; i++)
            {
                _eb.AI.Add((new AIMagic(100, m_Enemies, _obj)));
            }

            for (int i = 0; i < 15; i++)
            {
                _eb.AI.Add((new AIMagic(80, m_Enemies, _obj)));
            }

            Gauge _gauge = m_Gauge.GetComponentInChildren<Gauge>();

            if (_gauge)
            {
                // The gauge gets the same clamped hp as its maximum, so the bar starts full.
                _gauge.setObject(_obj, (int)hp);
            }
        }
        else
        {
            Debug.Log("EBsssssssssssssssssssssss");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_end)
        {
            return;
        }

        bool end = true;
        // Any child under m_Enemies keeps the battle going.
        if (m_Enemies.transform.childCount > 0)
        {
            end = false;
        }
        List<GameObject> _dialogs = new List<GameObject>(TransformExtension.FindRootObject(transform));

        foreach (GameObject _dialog in _dialogs)
        {
            // While a game-over dialog is present at the root, end stays false and Result is not
            // called.
            if (_dialog.name == "dialog_game_over(Clone)")
            {
                end = false;
            }
        }

        if (end)
        {
            // Set first so Result runs only once; later frames return at the top.
            m_end = true;

            AudioSource a = GetComponent<AudioSource>();

            a.Stop();

            bool clear = true;

            if (m_Enemies.transform.childCount > 0)
            {
                clear = false;
            }

            Result(clear, m_holein);
        }
    }

    // キャラクター情報の更新とヒストリー、ミッションデータのを更新する
    // _exp:取得した経験値
    // _money:取得したお金
    // _break:壊れた装備の結果リスト ArrayListに格納されている
    public void ResultConnect(int _exp, int _money, ArrayList _break)
    {
        // Each broken id removes at most one equip: the first slot among 0..19 holding that dress
        // id. A duplicate id in the list removes a further matching slot.
        foreach (int _dress_id in _break)
        {
            println("壊れた装備:" + _dress_id);
            // 指定IDの装備を見つけて削除
            for (int i = 0; i < 20; i++)
            {
                EquipData eq = SaveData.Equip().GetIndex(i);
                if (eq != null)
                {
                    if (eq.DressId == _dress_id)
                    {
                        SaveData.Equip().deleteIndex(i);
                        break;
                    }
                }
            }
        }

        Hashtable hash = new Hashtable();

        hash.Add("user_id", SaveData.Player().UserId);
        // Exp and money are sent as strings, while mission_id and mission_counter go in as ints.
        hash.Add("add_exp", "" + _exp);
        hash.Add("add_money", "" + _money);
        hash.Add("break_dresses", _break);
        hash.Add("mission_id", m_current_mission_id);
        hash.Add("mission_counter", m_holein);

        Connect("User/mission_clear", hash, false);
    }

    /// <summary>
    /// 勝ち負けの結果を保存して送信
    /// </summary>
    /// <param name="_clear">クリアしたかどうか</param>
    public void Result(bool _clear, int _hole)
    {
        // Mission progress is saved only for positive mission ids.
        if (m_current_mission_id > 0)
        {
            SaveData.Mission().Update(m_current_mission_id, m_mission_exp, _hole, m_getitems);
        }

        if (_clear)
        {
            // 使った数分減らす
            foreach (UseItem d in GLOBAL.BattleUseItem)
            {
                // On a clear, items spent in battle are subtracted and items picked up are added
                // to the temp item store; otherwise neither happens.
                SaveData.TempItem().Add(d.iid, "item", -d.num);
            }

            foreach (UseItem d in m_getitems)
            {
                SaveData.TempItem().Add(d.iid, "item", d.num);
            }
        }

        // The battle-use list is emptied whether or not the stage was cleared, so it does not
        // carry into the next battle.
        GLOBAL.BattleUseItem.Clear();

        ResultConnect(m_mission_exp, m_mission_money, m_breaklist);
    }
}
