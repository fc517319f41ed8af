/*
 * Holds the game's fixed content as static readonly tables and hands out entries in the player's
 * language through small accessor methods. Most content comes in pairs of tables, one Japanese and
 * one English, under the same keys. Each accessor reads SaveData.Player().LangType and uses the
 * Japanese table when it is 0 and the English one for any other value. Stage text is kept apart
 * from stage settings: GET_STAGE_M copies the chosen language's name and info into the shared
 * STAGE_DATA entry before returning it. Chatter accessors pick a random line, or, for the
 * greeting, a line chosen by the device's local hour. The tables are filled once by their static
 * initializers, and no method here adds or removes keys.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public static class MASTER {
	/// <summary>
	/// Japanese entries keyed by dress, item, ticket, power, summon and gold ids, which GET_DRESS_M
	/// reads when LangType is 0. Each entry holds a name, a description that may contain \n line
	/// breaks, and two ints whose meaning is defined by DRESS_MASTER.
	/// </summary>
	public static readonly Dictionary<string, DRESS_MASTER> DRESS = new Dictionary<string, DRESS_MASTER> () {
		{"dress1", new DRESS_MASTER("旅人シリーズ","冒険の準備はこれで決まり！",10,3)},
		{"dress2", new DRESS_MASTER("鋼鉄シリーズ","丈夫なのが取り柄",12,7)},
		{"dress3", new DRESS_MASTER("狂戦士シリーズ","選ばれた者が扱える装備。\n肉食だよっ！　ガるるる",14,24)},
		{"dress4", new DRESS_MASTER("金太郎シリーズ","マサカリ担いだ伝説の戦士の装備",12,28)},
		{"dress5", new DRESS_MASTER("剣士シリーズ","鍛錬されし戦士の装備。\n時より回避できます",12,12)},
		{"dress6", new DRESS_MASTER("勇者シリーズ","世界を救う力をもつ伝説の装備。\n結構回避できます",13,17)},
		{"dress7", new DRESS_MASTER("水の羽衣シリーズ","水の精によって鍛えられた装備。\nかなり回避できます",10,22)},
		{"dress8", new DRESS_MASTER("ランサーシリーズ","すばやい動きが取り柄です！",8,12)},
		{"dress9", new DRESS_MASTER("ヴァルキリーシリーズ","天より舞い降りし戦士の装備",15,22)},
		{"dress10", new DRESS_MASTER("魔女シリーズ","魔導の力で敵を燃やし尽くす",5,14)},
		{"dress11", new DRESS_MASTER("サンタシリーズ","みんなにメリークリスマス！",10,14)},
		{"item0", new DRESS_MASTER("石","範囲（小）中の敵にダメージ",5,5)},
		{"item1", new DRESS_MASTER("岩","範囲（中）中の敵にダメージ",1,10)},
		{"item2", new DRESS_MASTER("爆弾","範囲（大）中の敵にダメージ",1,10)},
		{"ticket1", new DRESS_MASTER("石版のかけら","武具が封印されている（ガチャで使用）",5,5)},
		{"ticket2", new DRESS_MASTER("石版のかけら1/2","武具が封印されている（ガチャで使用）",5,5)},
		{"power0", new DRESS_MASTER("斧パワー","斧の攻撃力アップ",5,5)},
		{"power1", new DRESS_MASTER("剣パワー","剣の攻撃力アップ",5,5)},
		{"power2", new DRESS_MASTER("槍パワー","槍の攻撃力アップ",5,5)},
		{"summon0", new DRESS_MASTER("炎の精霊＜サラ＞","敵にランダムダメージ",1,10)},
		{"gold0", new DRESS_MASTER("お金","無いと困る",1,10)}
	};
	
	/// <summary>
	/// English twin of DRESS. GET_DRESS_M indexes whichever of the two tables the language picks,
	/// so a key added to only one of them throws KeyNotFoundException for players of the other
	/// language.
	/// </summary>
	public static readonly Dictionary<string, DRESS_MASTER> DRESS_E = new Dictionary<string, DRESS_MASTER> () {
		{"dress1", new DRESS_MASTER("Traveler Style","For beginners. It breaks right now.",10,8)},
		{"dress2", new DRESS_MASTER("Iron Style","This Style is very sturdy.",12,17)},
		{"dress3", new DRESS_MASTER("Berserker Style","BOW-WOW!",14,27)},
		{"dress4", new DRESS_MASTER("Kintarō  Style","Ancient Japanese Hero's equipment",12,32)},
		{"dress5", new DRESS_MASTER("Sword Style","Equipment of the warrior.\nLittle avoidance",12,12)},
		{"dress6", new DRESS_MASTER("Hero Style","Equipment of legend that has the power to save the world.\nDecent avoidance",13,7)},
		{"dress7", new DRESS_MASTER("Water Style","Equipment that has been forged by the Water fairy.\nPretty avoidance",10,22)},
		{"dress8", new DRESS_MASTER("Lancer style","Quick movement is merit",8,12)},
		{"dress9", new DRESS_MASTER("Valkyrie Style","Equipped warriors from heaven",15,22)},
		{"dress10", new DRESS_MASTER("Magic Style","An enemy is burned by magic.",5,12)},
		{"dress11", new DRESS_MASTER("Santa Style","Happy! Merry Xmas.",10,14)},
		{"item0", new DRESS_MASTER("Stone","Range:small enemy damage",5,5)},
		{"item1", new DRESS_MASTER("Rock","Range:middle enemy damage",1,10)},
		{"item2", new DRESS_MASTER("Bomb","Range:large enemy damage",1,10)},
		{"ticket1", new DRESS_MASTER("Lithograph","It has been sealed clothes（use Gacha）",5,5)},
		{"ticket2", new DRESS_MASTER("Lithograph1/2","It has been sealed clothes（use Gacha）",5,5)},
		{"power0", new DRESS_MASTER("Aux Power","AUX power+1",5,5)},
		{"power1", new DRESS_MASTER("Sword Power","SWORD power+1",5,5)},
		{"power2", new DRESS_MASTER("Lance Power","LANCE power+1",5,5)},
		{"summon0", new DRESS_MASTER("Spirit of flame <Sarah>","The random damage to the enemy",1,10)},
		{"gold0", new DRESS_MASTER("Gold","No money, No life",1,10)}
	};

	/// <summary>
	/// Maps item keys to name strings. Its keys are independent of DRESS: item3 and item99 appear
	/// only here, while the ticket, power, summon and gold keys appear only in DRESS.
	/// </summary>
	public static readonly Dictionary<string, string> ITEM = new Dictionary<string, string>() {
		{"item0", "item_00"},
		{"item1", "item_01"},
		{"item2", "item_02"},
		{"item3", "weapon_seirei_00"},
		{"item99", "result_gold"}
	};

	/// <summary>
	/// Unlike the dress and text tables, each award keeps its Japanese and English titles together
	/// in one AWARD_MASTER_TEXT, so no language switch is needed to keep the two in step. Its keys
	/// match those of AWARD.
	/// </summary>
	public static readonly Dictionary<string, AWARD_MASTER_TEXT> AWARD_MASTER_NAME = new Dictionary<string, AWARD_MASTER_TEXT> () {
		{"award0", new AWARD_MASTER_TEXT("かけだし","rookie")},
		{"award1", new AWARD_MASTER_TEXT("お宝マニア","Tresure Mania")},
		{"award2", new AWARD_MASTER_TEXT("お宝コレクター","Tresure Collector")},
		{"award3", new AWARD_MASTER_TEXT("お宝鑑定士","Treasure Appraisers")},
		{"award4", new AWARD_MASTER_TEXT("トレジャーハンター","Tresure Hunter")},
		{"award5", new AWARD_MASTER_TEXT("アイテムマスター","Item Master")},
		{"award6", new AWARD_MASTER_TEXT("レアハンター","Rare Hunter")},
		{"award7", new AWARD_MASTER_TEXT("コンプリートマスター","Complete Master")},
		{"award8", new AWARD_MASTER_TEXT("お宝マイスター","Tresure Meister")},
		{"award9", new AWARD_MASTER_TEXT("トレジャークイーン","Tresure Queen")},
		{"award10", new AWARD_MASTER_TEXT("トレジャーキング","Tresure King")},		
		{"award11", new AWARD_MASTER_TEXT("ゴッドハンド","God Hand")}
	};

	/// <summary>
	/// Award settings keyed like AWARD_MASTER_NAME. In every row the first int equals the key's
	/// number (award5 holds 5), and the third int only grows from row to row, from 1 up to 200. The
	/// last argument is a slash-separated path string.
	/// </summary>
	public static readonly Dictionary<string, AWARD_MASTER> AWARD = new Dictionary<string, AWARD_MASTER> () {
		{"award0", new AWARD_MASTER(0,1,1,1,1,"item/scratch_on_stone_half")},
		{"award1", new AWARD_MASTER(1,1,1,1,1,"item/scratch_on_stone_half")},
		{"award2", new AWARD_MASTER(2,1,5,1,1,"login/scratch_on_stone")},
		{"award3", new AWARD_MASTER(3,1,10,1,1,"item/LV_AX")},
		{"award4", new AWARD_MASTER(4,1,15,2,2,"login/scratch_on_stone")},
		{"award5", new AWARD_MASTER(5,1,20,2,1,"item/LV_SWARD")},
		{"award6", new AWARD_MASTER(6,1,30,2,4,"login/scratch_on_stone")},
		{"award7", new AWARD_MASTER(7,1,50,2,6,"login/scratch_on_stone")},
		{"award8", new AWARD_MASTER(8,1,80,2,1,"item/LV_RANCE")},
		{"award9", new AWARD_MASTER(9,1,100,3,8,"login/scratch_on_stone")},
		{"award10", new AWARD_MASTER(10,1,150,3,10,"login/scratch_on_stone")},
		{"award11", new AWARD_MASTER(11,1,200,4,12,"login/scratch_on_stone")}
	};

	/// <summary>
	/// Stage names and descriptions in both languages, Japanese pair first and English pair second.
	/// GET_STAGE_M reads this table before STAGE_DATA, so every key it is called with must be
	/// present here as well as there.
	/// </summary>
	public static readonly Dictionary<string, STAGE_MASTER_TEXT> STAGE_DATA_NAME = new Dictionary<string, STAGE_MASTER_TEXT> () {
		{"stage1",new STAGE_MASTER_TEXT("最初の穴","いつもここから","The first hole","first battle.")},
		{"stage2",new STAGE_MASTER_TEXT("次の穴","次はこれ","The next hole","next battle")},
		{"stage3",new STAGE_MASTER_TEXT("新人の白穴","白っぽい穴です","Rookie white hole","It is the white like hole")},
		{"stage4",new STAGE_MASTER_TEXT("新人の青穴","青っぽい穴です","Rookie blue white hole","It is the blue like hole")},
		{"stage5",new STAGE_MASTER_TEXT("新人の黄穴","黄色っぽい穴です","Rookie yellow white hole","It is the yellow like hole")},
		{"stage6",new STAGE_MASTER_TEXT("新人の緑穴","緑っぽい穴です","Rookie green white hole","It is the green like hole")},
		{"stage7",new STAGE_MASTER_TEXT("新人の赤穴","赤っぽい穴です","Rookie red hole","It is the red like hole")},
		{"stage8",new STAGE_MASTER_TEXT("新人の銀穴","銀色に見える穴です","Rookie silver hole","It is the silver like hole")},
		{"stage9",new STAGE_MASTER_TEXT("新人の金穴","金色に見える穴です","Rookie gold hole","It is the gold like hole")},

		{"stage10",new STAGE_MASTER_TEXT("ボスの穴","最初のボスが登場","Boss hole","The First BOSS debut")},

		{"stage101",new STAGE_MASTER_TEXT("洞窟の穴[序]","暗い洞窟の入り口","Cave hole 1st","Cave entrance")},
		{"stage102",new STAGE_MASTER_TEXT("洞窟の穴[改]","序よりも強力","Cave hole 2nd","Cave Square")},
		{"stage103",new STAGE_MASTER_TEXT("洞窟の白穴","コウモリでてきました","Cave white hole","It has been de bat")},
		{"stage104",new STAGE_MASTER_TEXT("洞窟の青穴","コウモリ少しでてきました","Cave blue hole","Bat a little")},
		{"stage105",new STAGE_MASTER_TEXT("洞窟の黄穴","コウモリいっぱい","Cave yellow hole","Bat full")},
		{"stage106",new STAGE_MASTER_TEXT("洞窟の緑穴","洞窟のオアシス","Cave green hole","Cave of Oasis")},
		{"stage107",new STAGE_MASTER_TEXT("洞窟の赤穴","赤く焼けてます","Cave red hole","It is burnt red")},
		{"stage108",new STAGE_MASTER_TEXT("洞窟の銀穴","洞窟の中で銀色に見える穴","Cave silver hole","It is the silver like hole")},
		{"stage109",new STAGE_MASTER_TEXT("洞窟の金穴","財宝があるかも？？","Cave gold hole","It is a treasure?")},

		{"stage110",new STAGE_MASTER_TEXT("洞窟のボス","洞窟のボスが登場[強敵]","Cave Boss hole","The 2nd BOSS debut")},

		// ビーチ
		{"stage201",new STAGE_MASTER_TEXT("海岸の穴[序]","海岸の入り口","Beach hole 1st","Beach entrance")},
		{"stage202",new STAGE_MASTER_TEXT("海岸の穴[改]","夏のリゾート","Beach hole 2nd","Beach Square")},
		{"stage203",new STAGE_MASTER_TEXT("海岸の白穴","白い浜辺","Beach white hole","The white beach")},
		{"stage204",new STAGE_MASTER_TEXT("海岸の青穴","青い浜辺","Beach blue hole","The blue beach")},
		{"stage205",new STAGE_MASTER_TEXT("海岸の黄穴","黄色い浜辺","Beach yellow hole","The yellow beach")},
		{"stage206",new STAGE_MASTER_TEXT("海岸の緑穴","緑な浜辺","Beach green hole","The green beach")},
		{"stage207",new STAGE_MASTER_TEXT("海岸の赤穴","赤っぽい浜辺","Beach red hole","The ret beach")},
		{"stage208",new STAGE_MASTER_TEXT("海岸の銀穴","敵がたくさん","Beach silver hole","It is the silver like hole")},
		{"stage209",new STAGE_MASTER_TEXT("海岸の金穴","財宝があるかも？？","Beach gold hole","It is a treasure?")},

		{"stage210",new STAGE_MASTER_TEXT("海岸のボス","熱いボスが登場[強敵]\nビーチフラッグ？","Beach Boss hole","Let's go beach flags!!")},

		// 火山
		{"stage301",new STAGE_MASTER_TEXT("火山の穴[序]","火山の入り口","Volcano hole 1st","Volcano entrance")},
		{"stage302",new STAGE_MASTER_TEXT("火山の穴[改]","火山の広場","Volcano hole 2nd","Volcano front")},
		{"stage303",new STAGE_MASTER_TEXT("火山の白穴","白っぽい穴です","Volcano white hole","It is the white like hole")},
		{"stage304",new STAGE_MASTER_TEXT("火山の青穴","青っぽい穴です","Volcano blue white hole","It is the blue like hole")},
		{"stage305",new STAGE_MASTER_TEXT("火山の黄穴","黄色っぽい穴です","Volcano yellow white hole","It is the yellow like hole")},
		{"stage306",new STAGE_MASTER_TEXT("火山の緑穴","緑っぽい穴です","Volcano green white hole","It is the green like hole")},
		{"stage307",new STAGE_MASTER_TEXT("火山の赤穴","赤っぽい穴です","Volcano red hole","It is the red like hole")},
		{"stage308",new STAGE_MASTER_TEXT("火山の銀穴","銀色に見える穴です","Volcano silver hole","It is the silver like hole")},
		{"stage309",new STAGE_MASTER_TEXT("火山の金穴","金色に見える穴です","Volcano gold hole","It is the gold like hole")},

		{"stage310",new STAGE_MASTER_TEXT("赤ドラゴンの穴","レッドドラゴン登場","The Red Dragon","The red dragon debut")},

		{"stage9001",new STAGE_MASTER_TEXT("時空のハザマ","？？？","The TimeGate","???")},
		{"stage9997",new STAGE_MASTER_TEXT("時空のハザマ","？？？","The TimeGate","???")},
		{"stage9998",new STAGE_MASTER_TEXT("時空のハザマ","？？？","The TimeGate","???")},
		{"stage9999",new STAGE_MASTER_TEXT("時空のハザマ","？？？","The TimeGate","???")},
	};

	/// <summary>
	/// Stage settings. GET_STAGE_M overwrites the first two strings from STAGE_DATA_NAME on every
	/// call, so the text written here is only seen by code that reads this dictionary directly. The
	/// third argument is a key of STAGE_CLEAR. Every value in the int array matches the number of
	/// an ENEMY_BASE_DATA key; stage10 lists 1000, which is enemy1000. Rows using clear2 carry -1
	/// in the fourth argument, while clear1 rows carry a positive number there.
	/// </summary>
	public static readonly Dictionary<string, STAGE_MASTER> STAGE_DATA = new Dictionary<string, STAGE_MASTER> () {
		{"stage1",new STAGE_MASTER("最初の穴","いつもここから","clear1",2,2,new int[]{1},-1)},
		{"stage2",new STAGE_MASTER("次の穴","次はこれ","clear1",5,3,new int[]{2,1},-1)},
		{"stage3",new STAGE_MASTER("新人の白穴","白っぽい穴です","clear1",6,4,new int[]{3,1,1},-1)},
		{"stage4",new STAGE_MASTER("新人の青穴","青っぽい穴です","clear1",7,5,new int[]{4,2,2},-1)},
		{"stage5",new STAGE_MASTER("新人の黄穴","黄色っぽい穴です","clear1",8,7,new int[]{5,2,2,1},-1)},
		{"stage6",new STAGE_MASTER("新人の緑穴","緑っぽい穴です","clear1",10,8,new int[]{6,5,5,3},-1)},
		{"stage7",new STAGE_MASTER("新人の赤穴","赤っぽい穴です","clear1",15,9,new int[]{7,1,1,4},-1)},
		{"stage8",new STAGE_MASTER("新人の銀穴","銀色に見える穴です","clear1",15,10,new int[]{7,6,6,2},-1)},
		{"stage9", new STAGE_MASTER("新人の金穴", "金色に見える穴です", "clear1", 20, 12, new int[]{7,7,8,8,9}, -1)},

		{"stage10",new STAGE_MASTER("ボスの穴","最初のボスが登場","clear2",-1,14,new int[]{1000},-1)},

		// 洞窟
		{"stage101",new STAGE_MASTER("洞窟の穴[序]","暗い洞窟の入り口","clear1",10,15,new int[]{11},-1)},
		{"stage102",new STAGE_MASTER("洞窟の穴[改]","序よりも強力","clear1",14,15,new int[]{11,12,12},-1)},
		{"stage103",new STAGE_MASTER("洞窟の白穴","コウモリでてきました","clear1",14,18,new int[]{12,1,1},-1)},
		{"stage104",new STAGE_MASTER("洞窟の青穴","コウモリ少しでてきました","clear1",14,18,new int[]{13,11,11,1},-1)},
		{"stage105",new STAGE_MASTER("洞窟の黄穴","コウモリいっぱい","clear1",18,20,new int[]{11,11,11,11,11},-1)},
		{"stage106",new STAGE_MASTER("洞窟の緑穴","洞窟のオアシス","clear1",18,24,new int[]{13,13,13,12},-1)},
		{"stage107",new STAGE_MASTER("洞窟の赤穴","赤く焼けてます","clear1",20,26,new int[]{12,12,12,11},-1)},
		{"stage108",new STAGE_MASTER("洞窟の銀穴","洞窟の中で銀色に見える穴です","clear1",20,28,new int[]{13,13,14,13},-1)},
		{"stage109",new STAGE_MASTER("洞窟の金穴","財宝があるかも？？","clear1",20,28,new int[]{14,14,14,14,14},-1)},

		{"stage110",new STAGE_MASTER("洞窟のボス","洞窟のボスが登場[強敵]","clear2",-1,30,new int[]{1001},-1)},

		// 海
		{"stage201",new STAGE_MASTER("","info","clear1",10,25,new int[]{15},-1)},
		{"stage202",new STAGE_MASTER("","info","clear1",14,25,new int[]{15,16,16},-1)},
		{"stage203",new STAGE_MASTER("","info","clear1",14,28,new int[]{17,1,1},-1)},
		{"stage204",new STAGE_MASTER("","info","clear1",14,28,new int[]{15,15,15,15},-1)},
		{"stage205",new STAGE_MASTER("","info","clear1",18,30,new int[]{16,16,16,16,16},-1)},
		{"stage206",new STAGE_MASTER("","info","clear1",18,34,new int[]{17,16,15,16},-1)},
		{"stage207",new STAGE_MASTER("","info","clear1",20,36,new int[]{16,16,16,17},-1)},
		{"stage208",new STAGE_MASTER("","info","clear1",20,38,new int[]{17,17,18,17},-1)},
		{"stage209",new STAGE_MASTER("","info","clear1",20,38,new int[]{17,17,17,17,18},-1)},

		{"stage210",new STAGE_MASTER("","info","clear2",-1,40,new int[]{1002},-1)},

		{"stage301",new STAGE_MASTER("","info","clear1",10,35,new int[]{19},-1)},
		{"stage302",new STAGE_MASTER("","info","clear1",14,35,new int[]{19,20,20},-1)},
		{"stage303",new STAGE_MASTER("","info","clear1",14,38,new int[]{21,1,1},-1)},
		{"stage304",new STAGE_MASTER("","info","clear1",14,38,new int[]{19,19,19,19},-1)},
		{"stage305",new STAGE_MASTER("","info","clear1",18,40,new int[]{20,20,20,20,20},-1)},
		{"stage306",new STAGE_MASTER("","info","clear1",18,44,new int[]{21,20,19,20},-1)},
		{"stage307",new STAGE_MASTER("","info","clear1",20,46,new int[]{20,20,20,21},-1)},
		{"stage308",new STAGE_MASTER("","info","clear1",20,48,new int[]{21,21,22,21},-1)},
		{"stage309",new STAGE_MASTER("","info","clear1",20,48,new int[]{21,21,21,21,22},-1)},

		{"stage310",new STAGE_MASTER("","info","clear2",-1,50,new int[]{1003},-1)},

		{"stage9001",new STAGE_MASTER("","info","clear2",-1,1,new int[]{},-1)},
		{"stage9997",new STAGE_MASTER("","info","clear2",-1,1,new int[]{9999},-1)},
		{"stage9998",new STAGE_MASTER("","info","clear2",-1,1,new int[]{9999},-1)},
		{"stage9999",new STAGE_MASTER("","info","clear2",-1,1,new int[]{9999},-1)},
	};

	/// <summary>
	/// Goal text for each clear key named by STAGE_MASTER rows. GET_CLEAR_M picks this table when
	/// LangType is 0 and STAGE_CLEAR_E otherwise, so both tables must hold clear1 and clear2.
	/// </summary>
	public static readonly Dictionary<string, string> STAGE_CLEAR = new Dictionary<string, string>() {
		{"clear1", "モンスターを穴に入れよう"},
		{"clear2", "モンスターをすべて倒せ"}
	};
	public static readonly Dictionary<string, string> STAGE_CLEAR_E = new Dictionary<string, string>() {
		{"clear1", "Try to put the monster in the hole"},
		{"clear2", "Defeat all the monsters"}
	};

	/// <summary>
	/// The field has the same name as its value type STAGE_NUM. C# resolves such a name to the
	/// field or to the type by context, so code in MASTER can still construct STAGE_NUM values. All
	/// four missions hold the same pair, 1 and 10.
	/// </summary>
	public static readonly Dictionary<string, STAGE_NUM> STAGE_NUM = new Dictionary<string, STAGE_NUM>() {
		{"mission1", new STAGE_NUM(1, 10)},
		{"mission2", new STAGE_NUM(1, 10)},
		{"mission3", new STAGE_NUM(1, 10)},
		{"mission4", new STAGE_NUM(1, 10)}
	};

	/// <summary>
	/// Same name-as-type pattern as STAGE_NUM. Keys are "enemy" plus the numbers listed in the
	/// STAGE_DATA arrays. The first string is not unique: enemy1 and enemy11 both use 001, and
	/// enemy9999 repeats every value of enemy1003. The final flag is true only for the 1000-series
	/// rows and enemy9999, which are exactly the enemies listed by the clear2 stages.
	/// </summary>
	public static readonly Dictionary<string, ENEMY_BASE_DATA> ENEMY_BASE_DATA = new Dictionary<string, ENEMY_BASE_DATA>() {
		{"enemy1", new ENEMY_BASE_DATA("001",20,2,3,3,false)},
		{"enemy2", new ENEMY_BASE_DATA("002",20,3,3,3,false)},
		{"enemy3", new ENEMY_BASE_DATA("003",30,3,3,3,false)},
		{"enemy4", new ENEMY_BASE_DATA("004",30,5,3,3,false)},
		{"enemy5", new ENEMY_BASE_DATA("005",30,5,3,3,false)},
		{"enemy6", new ENEMY_BASE_DATA("006",40,6,8,7,false)},
		{"enemy7", new ENEMY_BASE_DATA("007",40,5,8,7,false)},
		{"enemy8", new ENEMY_BASE_DATA("008",50,3,8,7,false)},
		{"enemy9", new ENEMY_BASE_DATA("009",50,3,12,4,false)},
		{"enemy1000", new ENEMY_BASE_DATA("021",100,20,30,30,true)},

		{"enemy11", new ENEMY_BASE_DATA("001",20,2,6,5,false)},
		{"enemy12", new ENEMY_BASE_DATA("003a",20,3,6,5,false)},
		{"enemy13", new ENEMY_BASE_DATA("010",30,5,6,5,false)},
		{"enemy14", new ENEMY_BASE_DATA("012",30,5,6,5,false)},
		{"enemy1001", new ENEMY_BASE_DATA("015b",140,20,40,40,true)},

		{"enemy15", new ENEMY_BASE_DATA("03_1",24,2,11,7,false)},
		{"enemy16", new ENEMY_BASE_DATA("03_2",24,3,11,7,false)},
		{"enemy17", new ENEMY_BASE_DATA("03_3",34,5,11,7,false)},
		{"enemy18", new ENEMY_BASE_DATA("03_4",34,5,11,7,false)},
		{"enemy1002", new ENEMY_BASE_DATA("03_5",180,20,55,40,true)},

		{"enemy19", new ENEMY_BASE_DATA("04_1",24,2,15,7,false)},
		{"enemy20", new ENEMY_BASE_DATA("04_2",24,3,16,7,false)},
		{"enemy21", new ENEMY_BASE_DATA("04_3",34,5,17,7,false)},
		{"enemy22", new ENEMY_BASE_DATA("04_4",34,5,17,7,false)},
		{"enemy1003", new ENEMY_BASE_DATA("04_5",180,20,77,40,true)},//赤竜

		{"enemy9999", new ENEMY_BASE_DATA("04_5",180,20,77,40,true)}
	};

	/// <summary>
	/// Greeting lines indexed by GET_FIRST_MESSAGE_M. Positions 0 to 5 follow the hour bands from
	/// morning to late evening, and position 6 covers hours 0 to 5. Reordering or removing a line
	/// shifts which greeting an hour gets, and with fewer than seven lines index 6 throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static readonly ArrayList TIME_MESSAGE = new ArrayList() {
		"おはよう～。今日も頑張っていこう！",
		"もうお昼食べた？",
		"午後も頑張ろう",
		"今日も一日お疲れ様！",
		"夕飯は何にしようかな",
		"そろそろお風呂入りたいなぁ",
		"こんな時間まで起きてるなんて、一体どうしたの？"
	};

	/// <summary>
	/// English greetings in the same seven positions as TIME_MESSAGE, because both lists are
	/// indexed by the same message_num.
	/// </summary>
	public static readonly ArrayList TIME_MESSAGE_E = new ArrayList() {
		"Good Morning.Have a nice day!",
		" Did you have lunch?",
		"Good luck also afternoon",
		"Thank you for your full day of hard work",
		"I wonder if you try to do is dinner ?",
		"I want to go soon Bathing",
		"The Nante is happening to this time , What on earth happened?"
	};

	/// <summary>
	/// Random chatter for GET_MESSAGE_M when LangType is 0. The ArrayList stores its entries as
	/// object, and the accessor casts each one back to string, so only strings may be added; any
	/// other type throws InvalidCastException when drawn.
	/// </summary>
	public static readonly ArrayList MESSAGE = new ArrayList() {		
		"こまめに休憩しなよ！",
		"疲れたよね。お疲れさま！",
		"いつもありがとうね",
		"一緒にがんばろっ！",
		"お腹空いてない？",
		"こうみえて料理得意なんだっ！",
		"石版の中にこんな服が封印されてるなんて・・",
		"そろそろ新しい服が欲しいなぁ",
		"ミッションに自信がない時はトレーニングでパワーアップしよ！",
		"あっ！おいしそうなモンスター発見！ジュルリ・・・"

	};

	/// <summary>
	/// English chatter pool. GET_MESSAGE_M sizes its random range from this list's own Count, so
	/// its length need not match MESSAGE.
	/// </summary>
	public static readonly ArrayList MESSAGE_E = new ArrayList() {
		"Such break frequently !",
		"Good job!",
		"I'm always thankful for the help.",
		"Let's do our best",
		"You hungry?",
		"I'm good at cooking",
		"The slime of potage, oak and roast!",
		"And of Trent salad Tsu'll wear!",
		"I wonder if I can eat this ...?",
		"There! Delicious monster discovery"
	};

	/// <summary>
	/// Lines for GET_HMESSAGE_M, drawn at random like MESSAGE. HMESSAGE_E below is sampled by its
	/// own Count in the same way, and it must also hold only strings.
	/// </summary>
	public static readonly ArrayList HMESSAGE = new ArrayList() {
		"・・恥ずかしい",
		"何か服着せてよ～",
		"風邪引いちゃう"
	};

	public static readonly ArrayList HMESSAGE_E = new ArrayList() {
		"I'm a little embarrassed.",
		"I want you to dress something clothing",
		"I'll get a cold"
	};

	public static readonly Dictionary<string, string> TEXT = new Dictionary<string, string>() {
		{"tutorial_text1", ""},
		{"tutorial_text2", ""},
		{"tutorial_text3", ""},
		{"tutorial_text4", ""},
		{"tutorial_text5", ""},
		{"login_bonus_dialog", "選んで下さい"},
		{"error_text0", "通信エラーが発生しました。\n通信環境を確認してください\nエラーコード0"},
		{"error_text1", "通信エラーが発生しました。\n通信環境を確認してください"},
		{"error_text2", "通信エラーが発生しました。\n通信環境を確認してください"},
		{"error_text3", "最新版のアプリがあります。\nアプリをバージョンアップしてください"},
		{"no_dress", "服を装備していません。\nガチャで新しい服を手に入れましょう"},
		{"no_uuid", "一度ログインしてから行って下さい"},
		{"gacha_no_money", "石版をもっていません"},
		{"gacha_no_item", "後日配信予定です"},
		{"gacha_max", "服はこれ以上持てません"},
		{"equip_info", "装備をセットしましょう。レベルが上がると装備枠が増えます"},
		{"mission_info", "画面の上下フリックでステージを選びキャラをタップすると決定します"},
		{"gacha_exec", "ガチャる"},
		{"gacha_get", "ガチャ券をゲット"},
		{"gacha_get_info", "＜＜広告を見ます＞＞"},
		{"at", " 残り:"},
		{"agreement", "集計中..."},
		{"ai_add_monster", "仲間を呼んだ"},
		{"ai_bomb", "岩石落とし"},
		{"yes", "はい"},
		{"no", "いいえ"},
		{"tresure_cancel", "発掘を終了しますか？\n※終了時間前に強制終了させた場合、入手アイテムが少なくなります"},
		{"tresure_get", "発掘へ行く(6時間)"},
		{"training_get", "ＰＬＡＹ 10%で広告"},
		{"onigiri_info", "おにぎりキャッチで経験値を稼ごう"},
		{"tresure_info", "石版を探しに行きます。発掘に行っている間は他の操作はできません"},
		{"tresure_end_message", "発掘終了！"},
		{"aux_skill", "会心率５％"},
		{"sword_skill", "回避率"},
		{"lance_skill", "突進"},
		{"shop_info", "まいど～！！\nなんか買うていかへんか？"},
		{"arena_info", "オレニ勝テレバ<color=yellow>スペシャル装備</color>ヤル勝負!勝負!"},
		{"battle_avoid", "<color=lime>回避</color>"},
		{"critical", "会心"},
		{"gettable","GET"},
		{"change","EQUIP"},
		{"boss_atk_01","炎"},
		{"twitter_num","現在のツイート回数:"},
		{"gacha_info1","武器：【斧】\nパワー\u3000:★★★\nスピード:★\n敵へのダメージが1.5倍になる<color=yellow>会心</color>がたまにでます"},
		{"gacha_info2","武器：【剣】\nパワー\u3000:★★\nスピード:★★\n敵からのダメージを受けなくなる<color=yellow>回避</color>がたまにでます"},
		{"gacha_info3","武器：【槍】\nパワー\u3000:★★\nスピード:★★★\n敵を大きく飛ばす<color=yellow>突進</color>で攻撃します"},

		{"sell_xmas","サンタシリーズ\n<size=45><color=yellow>50%でGET!</color></size>"},

		{"skill1","魔神斬り"},
		{"skill2","高速剣"},
		{"skill3","百花乱舞"},
		{"skill4","リザレクション"},

		{"skill11","攻撃力アップ"},
		{"skill12","スピードアップ"},
		{"skill13","シールド展開"},
		{"skill14","ヒール"},

	};

	/// <summary>
	/// English UI strings for GET_TEXT_M. Their key order differs from TEXT, which has no effect on
	/// lookup by key. The tutorial keys map to empty strings in both tables.
	/// </summary>
	public static readonly Dictionary<string, string> TEXT_E = new Dictionary<string, string>() {
		{"tutorial_text1", ""},
		{"tutorial_text2", ""},
		{"tutorial_text3", ""},
		{"tutorial_text4", ""},
		{"tutorial_text5", ""},
		{"login_bonus_dialog", "Please select icon!"},
		{"error_text0", "A communication error occurred. Please check the communication environment\nerror code0"},
		{"error_text1", "A communication error occurred. Please check the communication environment"},
		{"error_text2", "ServerConnectError. Application restart"},
		{"error_text3", "There is the latest version of the app. Please to version up the app"},
		{"no_dress", "You do not equip the clothes . Let's get new clothes in Gacha"},
		{"no_uuid", "Please go once after login"},
		{"gacha_no_money", "You not have a Gacha tickets"},
		{"gacha_no_item", "It'll be expected to deliver it later."},
		{"gacha_max", "Clothes can not have any more"},
		{"equip_info", "Let's equipment. "},
		{"mission_info", "Select the stage up and down flick of the screen"},
		{"gacha_exec", "Play Gacha"},
		{"gacha_get", "Get Tickets"},
		{"agreement", "Counting..."},
		{"at", " Remaining:"},
		{"gacha_get_info", "<<Play the ad>>"},
		{"ai_add_monster", "call the new monster"},
		{"ai_bomb", "Rockfall"},
		{"yes", "YES"},
		{"no", "NO"},
		{"tresure_cancel", "Are you sure you want to quit the excavation? \n ※ If you were terminated before the end time, there is less available items"},
		{"tresure_get", "Tresure <use 6 hours>"},
		{"training_get", "START <AD 10%>"},
		{"tresure_info", "Let's go to take the Gacha-Ticket!Treasure can not be other operations"},
		{"onigiri_info", "Let's go to Hole in RiceBall"},
		{"tresure_end_message", "Tresure Finish！"},
		{"aux_skill", "critical+5%"},
		{"sword_skill", "parry"},
		{"lance_skill", "knock"},
		{"shop_info", "Come on in!\nDo not you go to buy something?"},
		{"arena_info", "If thou can win against me, a present is given."},
		{"battle_avoid", "<color=lime>Parry</color>"},
		{"gettable","GET"},
		{"change","EQUIP"},
		{"boss_atk_01","Fire"},
		{"critical", "Critical"},
		{"twitter_num","tweet times:"},
		{"gacha_info1","【AUX】\nPOWER:★★★\nSPEED:★\n <color=yellow>criticul</color> sometimes occurs."},
		{"gacha_info2","【SWARD】\nPOWER:★★\nSPEED:★★\n<color=yellow>avoid</color> sometimes occurs."},
		{"gacha_info3","【RANCE】\nPOWER:★★\nSPEED:★★★\nIt will <color=yellow>knock</color> a enemy."},
		{"sell_xmas","Santa Style\n<size=55><color=yellow>GET50%</color></size>"},		
	};

	/// <summary>
	/// Place names sorted alphabetically, with hyphens in place of spaces and apostrophes dropped,
	/// as in Cote-dIvoire. Besides countries, the array holds regions and other entries such as
	/// Olympics, Mars and Unknown.
	/// </summary>
	public static readonly string[] COUNTRY_TBL = {
		"Abkhazia",
		"Afghanistan",
		"Aland",
		"Albania",
		"Algeria",
		"American-Samoa",
		"Andorra",
		"Angola",
		"Anguilla",
		"Antarctica",
		"Antigua-and-Barbuda",
		"Argentina",
		"Armenia",
		"Aruba",
		"Australia",
		"Austria",
		"Azerbaijan",
		"Bahamas",
		"Bahrain",
		"Bangladesh",
		"Barbados",
		"Basque-Country",
		"Belarus",
		"Belgium",
		"Belize",
		"Benin",
		"Bermuda",
		"Bhutan",
		"Bolivia",
		"Bosnia-and-Herzegovina",
		"Botswana",
		"Brazil",
		"British-Antarctic-Territory",
		"British-Virgin-Islands",
		"Brunei",
		"Bulgaria",
		"Burkina-Faso",
		"Burundi",
		"Cambodia",
		"Cameroon",
		"Canada",
		"Canary-Islands",
		"Cape-Verde",
		"Cayman-Islands",
		"Central-African-Republic",
		"Chad",
		"Chile",
		"China",
		"Christmas-Island",
		"Cocos-Keeling-Islands",
		"Colombia",
		"Commonwealth",
		"Comoros",
		"Cook-Islands",
		"Costa-Rica",
		"Cote-dIvoire",
		"Croatia",
		"Cuba",
		"Curacao",
		"Cyprus",
		"Czech-Republic",
		"Democratic-Republic-of-the-Congo",
		"Denmark",
		"Djibouti",
		"Dominica",
		"Dominican-Republic",
		"East-Timor",
		"Ecuador",
		"Egypt",
		"El-Salvador",
		"England",
		"Equatorial-Guinea",
		"Eritrea",
		"Estonia",
		"Ethiopia",
		"European-Union",
		"Falkland-Islands",
		"Faroes",
		"Fiji",
		"Finland",
		"France",
		"French-Polynesia",
		"French-Southern-Territories",
		"Gabon",
		"Gambia",
		"Georgia",
		"Germany",
		"Ghana",
		"Gibraltar",
		"GoSquared",
		"Greece",
		"Greenland",
		"Grenada",
		"Guam",
		"Guatemala",
		"Guernsey",
		"Guinea-Bissau",
		"Guinea",
		"Guyana",
		"Haiti",
		"Honduras",
		"Hong-Kong",
		"Hungary",
		"Iceland",
		"India",
		"Indonesia",
		"Iran",
		"Iraq",
		"Ireland",
		"Isle-of-Man",
		"Israel",
		"Italy",
		"Jamaica",
		"Japan",
		"Jersey",
		"Jordan",
		"Kazakhstan",
		"Kenya",
		"Kiribati",
		"Kosovo",
		"Kuwait",
		"Kyrgyzstan",
		"Laos",
		"Latvia",
		"Lebanon",
		"Lesotho",
		"Liberia",
		"Libya",
		"Liechtenstein",
		"Lithuania",
		"Luxembourg",
		"Macau",
		"Macedonia",
		"Madagascar",
		"Malawi",
		"Malaysia",
		"Maldives",
		"Mali",
		"Malta",
		"Mars",
		"Marshall-Islands",
		"Martinique",
		"Mauritania",
		"Mauritius",
		"Mayotte",
		"Mexico",
		"Micronesia",
		"Moldova",
		"Monaco",
		"Mongolia",
		"Montenegro",
		"Montserrat",
		"Morocco",
		"Mozambique",
		"Myanmar",
		"Nagorno-Karabakh",
		"Namibia",
		"NATO",
		"Nauru",
		"Nepal",
		"Netherlands-Antilles",
		"Netherlands",
		"New-Caledonia",
		"New-Zealand",
		"Nicaragua",
		"Niger",
		"Nigeria",
		"Niue",
		"Norfolk-Island",
		"North-Korea",
		"Northern-Cyprus",
		"Northern-Mariana-Islands",
		"Norway",
		"Olympics",
		"Oman",
		"Pakistan",
		"Palau",
		"Palestine",
		"Panama",
		"Papua-New-Guinea",
		"Paraguay",
		"Peru",
		"Philippines",
		"Pitcairn-Islands",
		"Poland",
		"Portugal",
		"Puerto-Rico",
		"Qatar",
		"Red-Cross",
		"Republic-of-the-Congo",
		"Romania",
		"Russia",
		"Rwanda",
		"Saint-Barthelemy",
		"Saint-Helena",
		"Saint-Kitts-and-Nevis",
		"Saint-Lucia",
		"Saint-Martin",
		"Saint-Vincent-and-the-Grenadines",
		"Samoa",
		"San-Marino",
		"Sao-Tome-and-Principe",
		"Saudi-Arabia",
		"Scotland",
		"Senegal",
		"Serbia",
		"Seychelles",
		"Sierra-Leone",
		"Singapore",
		"Slovakia",
		"Slovenia",
		"Solomon-Islands",
		"Somalia",
		"Somaliland",
		"South-Africa",
		"South-Georgia-and-the-South-Sandwich-Islands",
		"South-Korea",
		"South-Ossetia",
		"South-Sudan",
		"Spain",
		"Sri-Lanka",
		"Sudan",
		"Suriname",
		"Swaziland",
		"Sweden",
		"Switzerland",
		"Syria",
		"Taiwan",
		"Tajikistan",
		"Tanzania",
		"Thailand",
		"Togo",
		"Tokelau",
		"Tonga",
		"Trinidad-and-Tobago",
		"Tunisia",
		"Turkey",
		"Turkmenistan",
		"Turks-and-Caicos-Islands",
		"Tuvalu",
		"Uganda",
		"Ukraine",
		"United-Arab-Emirates",
		"United-Kingdom",
		"United-Nations",
		"United-States",
		"Unknown",
		"Uruguay",
		"US-Virgin-Islands",
		"Uzbekistan",
		"Vanuatu",
		"Vatican-City",
		"Venezuela",
		"Vietnam",
		"Wales",
		"Wallis-And-Futuna",
		"Western-Sahara",
		"Yemen",
		"Zambia",
		"Zimbabwe"
	};

	/// <summary>
	/// Experience curve of 100 strictly rising values, from 10 up to 1,349,261,892. The largest
	/// still fits within int.MaxValue (2,147,483,647). At the closing growth of about 5.4% per
	/// step, roughly nine more entries would pass that limit and no longer fit in an int.
	/// </summary>
	public static readonly int[] LV_EXP_TBL = {
		10,
		32,
		75,
		160,
		300,
		546,
		931,
		1536,
		2466,
		3840,
		5841,
		8700,
		12714,
		18256,
		25815,
		35952,
		49436,
		67104,
		90041,
		119520,
		157017,
		204314,
		263488,
		336864,
		427250,
		537784,
		672003,
		833980,
		1028253,
		1259910,
		1534655,
		1858784,
		2239314,
		2683824,
		3200785,
		3799332,
		4489506,
		5282152,
		6188949,
		7222600,
		8396636,
		9725604,
		11225150,
		12911756,
		14803155,
		16918064,
		19276298,
		21898752,
		24807573,
		28025950,
		31578180,
		35489948,
		39787789,
		44499942,
		49654935,
		55283480,
		61417044,
		68087940,
		75329902,
		83178540,
		91669458,
		100839900,
		110729115,
		121375232,
		132820480,
		145105554,
		158273229,
		172368032,
		187434015,
		203519120,
		220666580,
		238928472,
		258351453,
		278985328,
		300880275,
		324088624,
		348663161,
		374656542,
		402121376,
		431116400,
		461690280,
		493905024,
		527811525,
		563477124,
		600946175,
		640291328,
		681559218,
		724817456,
		770121984,
		817533360,
		867119799,
		918933352,
		973031472,
		1029488940,
		1088362180,
		1149715584,
		1213613075,
		1280104420,
		1349261892
	};

	/// <summary>
	/// Returns the dress-table entry for key in the player's language: DRESS when LangType is 0,
	/// DRESS_E for any other value. A key missing from the chosen table throws KeyNotFoundException
	/// rather than returning null.
	/// </summary>
	public static DRESS_MASTER GET_DRESS_M(string key){
		if (SaveData.Player().LangType == 0) {
			return DRESS[key];
		} else {
			return DRESS_E[key];
		}
	}

	/// <summary>
	/// Sorts an id into one of four types by range. Traced through the branches: 1 to 4 give 0, 5
	/// to 7 give 1, exactly 10 gives 3, and 8, 9, 11 and 12 give 2. Ids of 13 or more give 0, and
	/// so do zero and negative ids.
	/// </summary>
	public static int GET_WEAPON_TYPE(int _id){
		if (_id <= 4) {
			return 0;
		} else if(_id <= 7) {
			return 1;
		} else if(_id == 10) {
			// Reached only for exactly 10. This test sits ahead of the <= 12 branch, which would
			// otherwise catch 10 and return 2.
			return 3;
		} else if(_id <= 12) {
			// Here _id is 8, 9, 11 or 12, because lower ids and 10 have already left through the
			// earlier branches.
			return 2;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Returns the goal text for a clear key such as clear1 in the player's language. An unknown
	/// key throws KeyNotFoundException.
	/// </summary>
	public static string GET_CLEAR_M(string key){
		if (SaveData.Player().LangType == 0) {
			return STAGE_CLEAR[key];
		} else {
			return STAGE_CLEAR_E[key];
		}
	}

	/// <summary>
	/// Returns the shared STAGE_DATA entry after writing the name and info for the player's
	/// language into it. These member assignments through the indexer compile only because
	/// STAGE_MASTER is a reference type. The object handed out is therefore the one stored in the
	/// table, and every caller already holding it sees its text change if the language changes and
	/// this method runs again.
	/// </summary>
	public static STAGE_MASTER GET_STAGE_M(string key){
		// Logs the requested key on every call.
		Debug.Log ("key:"+key);
		STAGE_MASTER_TEXT tmp;

		// The name table is read first, so a key absent from STAGE_DATA_NAME throws before any
		// entry is changed. A key present here but absent from STAGE_DATA throws on the first
		// assignment below.
		tmp=STAGE_DATA_NAME [key];
		if (SaveData.Player().LangType == 0) {
			// Overwrites the text passed to the STAGE_MASTER constructor. Rows from stage201
			// onward are built with an empty name and the info "info", and they get their real
			// text only here.
			STAGE_DATA[key].Info=tmp.Info;
			STAGE_DATA[key].Name=tmp.Name;
		} else {
			// Any LangType other than 0 takes the English fields.
			STAGE_DATA[key].Info=tmp.InfoE;
			STAGE_DATA[key].Name=tmp.NameE;
		}
		return STAGE_DATA[key];
	}

	/// <summary>
	/// Returns the UI string for key in the player's language. See TEXT for why every key must
	/// exist in both tables.
	/// </summary>
	public static string GET_TEXT_M(string key){
		if (SaveData.Player().LangType == 0) {
			return TEXT[key];
		} else {
			return TEXT_E[key];
		}
	}

	/// <summary>
	/// Returns a random chatter line in the player's language. Unity's integer Random.Range
	/// excludes its upper bound, so Range(0, Count) yields 0 to Count - 1; with the ten lines now
	/// in MESSAGE, that is 0 to 9.
	/// </summary>
	public static string GET_MESSAGE_M(int index){
		if (SaveData.Player().LangType == 0) {
			// On an empty list, Range(0, 0) returns 0 and the ArrayList indexer then throws
			// ArgumentOutOfRangeException.
			return (string)MESSAGE[UnityEngine.Random.Range(0, MESSAGE.Count)];
		} else {
			return (string)MESSAGE_E[UnityEngine.Random.Range(0, MESSAGE_E.Count)];
		}
	}

	/// <summary>
	/// Uses the same random pick as GET_MESSAGE_M over the three-line HMESSAGE pools, so the result
	/// is index 0, 1 or 2 of the chosen list.
	/// </summary>
	public static string GET_HMESSAGE_M(int index){
		if (SaveData.Player().LangType == 0) {
			return (string)HMESSAGE[UnityEngine.Random.Range(0, HMESSAGE.Count)];
		} else {
			return (string)HMESSAGE_E[UnityEngine.Random.Range(0, HMESSAGE_E.Count)];
		}
	}

	/// <summary>
	/// Chooses a greeting from the device's local clock. DateTime.Now.Hour runs from 0 to 23.
	/// </summary>
	public static string GET_FIRST_MESSAGE_M(int index){
		Debug.Log ("LOG:" + DateTime.Now.Hour);
		int hour = DateTime.Now.Hour;
		// The default of 6 covers every hour that no band below claims, which is 0 to 5 (midnight
		// to 5:59).
		int message_num = 6;

		// Bands, traced: 6 to 9 give 0, 10 to 13 give 1, 14 to 17 give 2, only 18 gives 3, 19 and
		// 20 give 4, and 21 to 23 give 5. At 18:30 the hour is 18, so the third test fails (18 is
		// not <= 17) and the fourth picks message 3.
		if (hour > 5 && hour <= 9) {
			message_num = 0;
		} else if (hour > 9 && hour <= 13) {
			message_num = 1;
		} else if (hour > 13 && hour <= 17) {
			message_num = 2;
		} else if (hour > 17 && hour <= 18) {
			message_num = 3;
		} else if (hour > 18 && hour <= 20) {
			message_num = 4;
		} else if (hour > 20 && hour <= 23) {
			message_num = 5;
		}

		// Both languages use the same index, so TIME_MESSAGE_E must keep the same seven slots in
		// the same order as TIME_MESSAGE.
		if (SaveData.Player().LangType == 0) {
			return (string)TIME_MESSAGE[message_num];
		} else {
			return (string)TIME_MESSAGE_E[message_num];
		}
	}
}
