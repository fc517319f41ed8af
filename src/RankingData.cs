//
//--------------------------RankingData---------------------------
//　ランキングデータ管理
//----------------------------------------------------------------
public class RankingData
{

	/// <summary>
	/// Zero-based position in the received list, set by RankingList.
	/// </summary>
	public int		id;
	public string	icon_name;
	/// <summary>
	/// Decoded display name.
	/// </summary>
	public string	name;
	public int		value;
	public bool view_flg;
	
}
