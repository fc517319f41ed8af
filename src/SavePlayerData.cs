/*
 * Serializable player profile and settings written by SaveData: name, ids, currency, volumes,
 * progress and flag lists. The constructor sets defaults, choosing language type 0 for a Japanese
 * system language and 1 otherwise. Login bonus ids and event stage names are kept in ArrayLists
 * and searched linearly. Level and experience percentages are derived from the thresholds in
 * MASTER.LV_EXP_TBL.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class SavePlayerData{

	public SavePlayerData(){
		Name		= "？？？";
		Exp			= 0;
        Message		= "よろしくね";
        UUID        = string.Empty;
        UserId      = -1;//0はおーけーだよ
        Point       = 0;
        Money       = 0;
        if(Application.systemLanguage == SystemLanguage.Japanese){
            LangType = 0;
        } else {
            LangType = 1;
        }
        BGM = 0f;
        SE = 0f;
        VOICE = 0.5f;
        TutorialProgress = 0;
        CurrentMission = 1;
        AWARD_ID = 1;
        TWEET_NUM = 0;
        this.LoginBonus = new ArrayList ();
        this.WeaponBonus = new ArrayList();
        this.EventFlg = new ArrayList();
	}
	/// <summary>
	/// Backing field for CurrentMission, whose getter turns 0 into 1.
	/// </summary>
	private int current_mission = 1;

    public string Country{
        get;
        set;
    }

    public string Name
    {
        get;
        set;
    }
    /// <summary>
    /// Name encoded as UTF-8 and then Base64; "ab" becomes "YWI=". A null Name makes GetBytes
    /// throw.
    /// </summary>
    public string UTFName{
        get{
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(Name);        
            return System.Convert.ToBase64String(bytes);
        }
    }

    public int LangType
    {
        get;
        set;
    }

    public string UUID{
        get;
        set;
    }

    public int UserId
    {
        get;
        set;
    }
    public int Session {
        get;
        set;
    }
    public int Exp {
        get;
        set;
    }
    public int St {
        get;
        set;
    }
    //お金
    public int Money {
        get;
        set;
    }
    public int Point{
        get;
        set;
    }



    public int TresureTime {
        get;
        set;
    }


	public string Message {
		get;
		set;
	}

	public ArrayList LoginBonus {
		get;
		set;
	}

    public ArrayList EventFlg{
        get;
        set;
    }
    public ArrayList WeaponBonus{
        get;
        set;
    }


	public bool checkLogin( int _id ){
		foreach( int __id in LoginBonus ){
			if( _id == __id ){
				return true;
			}
		}
		return false;
	}
    /// <summary>
    /// Recreates EventFlg when it is null so the search below can run.
    /// </summary>
    public bool checkEvent( string _stage_name ){

        if (EventFlg == null) {
            EventFlg = new ArrayList();
        }
        foreach( string __name in EventFlg ){
            if( _stage_name == __name ){
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// idx stops at the first matching position, or reaches Count when no name matches. Only the
    /// first match is removed, and true is returned whether or not anything was removed.
    /// </summary>
    public bool deleteEvent( string _stage_name){
        if( EventFlg == null ){
            EventFlg = new ArrayList();
        }
        int idx = 0;
        foreach( string __name in EventFlg ){
            if( _stage_name == __name){
                break;
            }
            idx++;
        }
        if( idx < EventFlg.Count ){
            EventFlg.RemoveAt(idx);
        }
        return true;
    }
	
    public int LastMission{
        get;
        set;
    }
    public int CurrentMission{
        // A stored 0 is read as mission 1 and written back.
        get {
            if(current_mission == 0){
                current_mission = 1;
            }
            return current_mission;}
        set { 
            current_mission = value;
        }
    }
    public int TutorialProgress{
        get;
        set;
    }

    public float BGM{
        get;
        set;
    }
    public float SE{
        get;
        set;
    }
    public float VOICE{
        get;
        set;
    }

    public float AWARD_ID{
        get;
        set;
    }

    public int TWEET_NUM{
        get;
        set;
    }

    public int LancePower{
        get;
        set;
    }

    public int SwordPower{
        get;
        set;
    }

    public int AxPower{
        get;
        set;
    }

    /// <summary>
    /// Level is one plus the number of thresholds Exp has reached. With thresholds 10, 30, 60 and
    /// Exp 35, the scan stops at 60 with count 2 and returns 3. Exp at or beyond every threshold
    /// gives the table length plus one.
    /// </summary>
    public int Level(){
        int count = 0;
        foreach (int val in MASTER.LV_EXP_TBL) {
            if( Exp < val ){
                return count+1;
            }
            count ++;
        }
        return count+1;
    }

    /// <summary>
    /// Percent of progress through the current level band; any negative argument means use this
    /// player's Exp. With thresholds 10, 30 and exp 20, the band is 10 to 30 and (20 - 10) / 20
    /// gives 50. Returns 0 past the last threshold.
    /// </summary>
    public int ExpPer( int _exp = -1 ){

        int _a_exp = _exp;
        if (_a_exp < 0) {
            _a_exp =  this.Exp;
        }
        int prev_exp = 0;
        foreach (int val in MASTER.LV_EXP_TBL) {
            if( _a_exp < val ){
                int _diff_all = val-prev_exp;
                int _now_diff = _a_exp - prev_exp;
                float _per = (float)_now_diff / (float)_diff_all;
                return (int)(_per*100);
            }
            prev_exp = val;
        }
        return 0;
    }

    /// <summary>
    /// Packs level and percent into one number as level * 100 + percent. Exp 20 with thresholds 10,
    /// 30 gives level 2 at 50%, so it returns 250. Past the last threshold it returns 0.
    /// </summary>
    public int ExpPerResult( int _exp){
        int _a_exp = _exp;
        int prev_exp = 0;
        int _ret_per = 0;
        int _lv = 1;
        foreach (int val in MASTER.LV_EXP_TBL) {
            if( _a_exp < val ){
                int _diff_all = val-prev_exp;
                int _now_diff = _a_exp - prev_exp;
                float _per = (float)_now_diff / (float)_diff_all;
                _ret_per = (int)(_per*100);
                return _lv*100+_ret_per;
            }
            prev_exp = val;
            _lv++;
        }
        return 0;

    }
}
