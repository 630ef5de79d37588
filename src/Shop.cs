/*
 * Models the shop as a fixed set of category tabs, each a ShopCategory holding its own ShopItem
 * list. The constructor creates four empty categories up front, so getCategoryList(0) to
 * getCategoryList(3) work before any item is added. The item getters return prices and quantities
 * either raw or passed through StringUtility.addCommaToString.
 */
using System.Collections;

public class Shop
{
	/// <summary>
	/// The four shop tabs are categories 0 to 3 (the category field of each item). The code names
	/// only these two: the recommended tab, which opens first, and the VIP-only tab, whose empty
	/// list asks the player to level up VIP, the last one.
	/// </summary>
	public enum CATEGORY_TAG
	{
		CAT_RECOMMEND = 0,
		CAT_VIP = 3
	}

	private ArrayList CategoryList;
	/// <summary>
	/// Creating four empty categories here makes indexes 0 to 3 exist from the start, covering both
	/// CATEGORY_TAG values.
	/// </summary>
	public Shop() {
		CategoryList = new ArrayList();
		addCategoryList(new ShopCategory());
		addCategoryList(new ShopCategory());
		addCategoryList(new ShopCategory());
		addCategoryList(new ShopCategory());
	}
	
	public void addCategoryList(ShopCategory al) {
		CategoryList.Add(al);
	}
	
	public ShopCategory getCategoryList(int index){
		return (ShopCategory)CategoryList[index];
	}
	
	public int getCategoryListLength(){
		return CategoryList.Count;
	}
	
	/// <summary>
	/// This removes the four category slots as well, so getCategoryList throws for every index
	/// until categories are added again.
	/// </summary>
	public void clearCategoryList(){
		CategoryList.Clear();
	}
}

public class ShopCategory{
	private ArrayList ItemList;
	
	public ShopCategory() {
		ItemList = new ArrayList();
	}
	
	public void addItemList(ShopItem al) {
		ItemList.Add(al);
	}
	
	public ShopItem getItemList(int index){
		return (ShopItem)ItemList[index];
	}
	
	public int getItemListLength(){
		return ItemList.Count;
	}
	
	public void clearItemList(){
		ItemList.Clear();
	}
}

/// <summary>
/// One shop entry; every value, prices and quantities included, is stored as a string, and only the
/// category is ever parsed.
/// </summary>
public class ShopItem{
	private string Id;
	private string Category;
	private string ItemName;
	private string ItemDesc;
	private string NeedVip;
	private string NeedCoin;
	private string NeedIngot;
	private string NeedRealMoney;
	private string NeedRealMoneyTypeName;
	private string DisplayIcon;
	private string DisplayQuan;
	private string EndDate;
	private string LimitBuyDesc;
	
	public ShopItem(string _Id, string _Category, string _ItemName, string _ItemDesc, string _NeedVip, string _NeedCoin, string _NeedIngot, string _NeedRealMoney, string _NeedRealMoneyTypeName, string _DisplayIcon, string _DisplayQuan, string _EndDate, string _LimitBuyDesc){
		Id = _Id;
		Category = _Category;
		ItemName = _ItemName;
		ItemDesc = _ItemDesc;
		NeedVip = _NeedVip;
		NeedCoin = _NeedCoin;
		NeedIngot = _NeedIngot;
		NeedRealMoney = _NeedRealMoney;
		NeedRealMoneyTypeName = _NeedRealMoneyTypeName;
		DisplayIcon = _DisplayIcon;
		DisplayQuan = _DisplayQuan;
		EndDate = _EndDate;
		LimitBuyDesc = _LimitBuyDesc;
	}
	
	public string getId()
	{
		return Id;
	}
	public string getLimitBuyDesc()
	{
		return LimitBuyDesc;
	}
	/// <summary>
	/// Parses Category on every call, and a non-numeric value makes int.Parse throw. A value of "3"
	/// gives 3, the same number as CATEGORY_TAG.CAT_VIP.
	/// </summary>
	public int getCategory()
	{
		return int.Parse(Category);
	}
	public string getItemName()
	{
		return ItemName;
	}
	public string getItemDesc()
	{
		return ItemDesc;
	}
	public string getNeedVip()
	{
		return NeedVip;
	}
	/// <summary>
	/// With needComma false, returns the stored string; with true, passes it to
	/// StringUtility.addCommaToString. getNeedIngot, getNeedRealMoney and getDisplayQuan follow the
	/// same pattern.
	/// </summary>
	public string getNeedCoin( bool needComma = false )
	{
		return needComma ? StringUtility.addCommaToString( NeedCoin ) : NeedCoin;
	}
	public string getNeedIngot( bool needComma = false )
	{
		return needComma ? StringUtility.addCommaToString( NeedIngot ) : NeedIngot;
	}
	public string getNeedRealMoney( bool needComma = false )
	{
		return needComma ? StringUtility.addCommaToString( NeedRealMoney ) : NeedRealMoney;
	}
	public string getNeedRealMoneyTypeName()
	{
		return NeedRealMoneyTypeName;
	}
	public string getDisplayIcon()
	{
		return DisplayIcon;
	}
	public string getDisplayQuan( bool needComma = false )
	{
		return needComma ? StringUtility.addCommaToString( DisplayQuan ) : DisplayQuan;
	}
	public string getEndDate()
	{
		return EndDate;
	}
}
