public enum STATE
{
	NONE=-1,
	HOME=0,		// ホーム
	GACHA,			// ガチャ
	MISSION,		// ミッション
	EQUIP,			// 装備
	SHOP,			// ショップ
	OPTION,		// オプション
	RANKING,		// ランキング
	TRESURE,		// トレジャーモード
	TRANING,		// トレーニング

}
