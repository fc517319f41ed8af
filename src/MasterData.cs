/*
 * Defines plain data holders for awards, award and stage texts, dresses, stages, bonuses and
 * enemies, plus GLOBAL, a set of static fields shared by all code. Award names are looked up at
 * read time in MASTER.AWARD_MASTER_NAME under "award" followed by Id, and the language comes from
 * SaveData.Player().LangType, where 0 picks Name and any other value picks NameE.
 */
using UnityEngine;
using System.Collections;
using System;

public class AWARD_MASTER{
	public AWARD_MASTER(int id=0 , int type=1 ,int value=1 , int rare = 1 , int num = 1 , string path = ""){
		Type = type;
		Value = value;
		Rare = rare;
		Id = id;
		prize_num = num ;
		prize_path = path ;
	}

	public string Name{
		get{
			if(SaveData.Player().LangType == 0){ // 日本語
				// For Id 5 this reads the entry keyed "award5"; the lookup runs on every read, not
				// in the constructor.
				return MASTER.AWARD_MASTER_NAME["award"+Id].Name;
			}else{
				return MASTER.AWARD_MASTER_NAME["award"+Id].NameE;
			}
		}
	}


	public int Id { get; set;}
	public int Rare { get; set;}
	public int Value { get; set;}
	public int Type { get; set;}
	public int prize_num { get; set;}
	public string prize_path { get; set;}
}

public class AWARD_MASTER_TEXT{

	public AWARD_MASTER_TEXT(string name , string name_e){
		Name = name;
		NameE = name_e;
	}

	public string Name { get; set;}
	public string NameE { get; set;}

	public string AwardName(){
		if(SaveData.Player().LangType == 0){ // 日本語
			return Name;
		}
		return NameE;
	}

	public string UTFName(){
		// Returns the chosen name as UTF-8 bytes encoded in Base64, so "A" becomes "QQ==".
		byte[] convByte = System.Text.Encoding.UTF8.GetBytes (AwardName());
		return System.Convert.ToBase64String(convByte);
	}
}

public class DRESS_MASTER{
	public DRESS_MASTER(string name="" , string info="" ,int hp=5 , int atk=5){
		Name = name;
		Info = info;
		Atk = atk;
		Hp = hp;
	}

	public string Name { get; set;}
	public string Info { get; set;}
	public int Hp { get; set;}
	public int Atk { get; set;}
}


public class STAGE_NUM{
	public STAGE_NUM(int _start , int _end){
		START = _start;
		END = _end;
	}

	public int START { get; set;}
	public int END { get; set;}
}

public class STAGE_MASTER_TEXT{

	public STAGE_MASTER_TEXT( string name , string info , string name_e , string info_e){
		Name = name;
		Info = info;
		NameE = name_e;
		InfoE = info_e;
	}
	public string Name { get; set;}
	public string Info { get; set;}
	public string NameE { get; set;}
	public string InfoE { get; set;}
}

public class STAGE_MASTER{
	

	public STAGE_MASTER(string name , string info , string clear , int clear_num , int lv ,int[] enemies , int bonus = -1){

		// Copies enemies into a new ArrayList, so later changes to the passed array do not affect
		// it; a null array makes the foreach throw NullReferenceException.
		EnemyId = new ArrayList();
		foreach(int id in enemies){
			EnemyId.Add(id);
		}
		Name = name;
		Info = info;
		Clear = clear;
		ClearNum = clear_num;
		Bonus = bonus;
		Level = lv;

	}

	public string Name{ get; set;}
	public string Info{ get; set;}
	public string Clear{ get; set;}

	public int ClearNum{ get; set;}
	public int Level{ get; set;}
	public ArrayList EnemyId{ get; set;}
	public int Bonus{ get;set;}

}

public class BONUS_MASTER{
	public BONUS_MASTER(int _item_id , int _per){
		ITEM_ID = _item_id;
		PER = _per;
	}


	
	public int ITEM_ID { get; set;}	
	public int PER { get; set;}
}

public class ENEMY_BASE_DATA{
	public ENEMY_BASE_DATA(string icon , int hp , int atk , int exp , int money , bool _boss = false){

		Hp = hp;
		Atk = atk;
		Exp = exp;
		Money = money;
		Icon = icon;
		Boss = _boss;
	}


	public bool Boss { get; set; }

	public string Icon { get; set;}
	
	public int Hp { get; set;}
	public int Atk { get; set;}
	public int Exp { get; set; }
	public int Money { get; set; }
}
  
public static class GLOBAL{
	/// <summary>
	/// Static fields keep their values across scene loads for the life of the process; SelectStage
	/// starts at -1 and MainState at STATE.NONE.
	/// </summary>
	public static int SelectStage = -1;
	public static STATE MainState = STATE.NONE;

	/// <summary>
	/// A single list instance, created when GLOBAL is first used and shared by every caller.
	/// </summary>
	public static ArrayList BattleUseItem = new ArrayList();

	public static int BattleCombo = 0;
}
