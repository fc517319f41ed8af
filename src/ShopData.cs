/// <summary>
/// Record for one shop entry; ShopList fills in id, icon name and price.
/// </summary>
public class ShopData
{

    public int id;
    public string icon_name;
    public string name;
    public int value;
    public bool view_flg;
    public int price;

}
