/*
 * Stores items as a two-level grouping: the chest is a list of item lists, and each item list
 * holds Item records made of string fields. A caller appends lists to the chest and items to a
 * list, then reads one item by chest index and item index, e.g.
 * getItemChest(1).getItemCategoryList(0). Clearing the chest drops its lists but does not empty
 * them, so a list still referenced elsewhere keeps its items.
 */
using System.Collections;

public class ItemChest
{
	private ArrayList ItemChestList;
	
	public ItemChest ()
	{
		ItemChestList = new ArrayList ();
	}
	
	public void addItemChest(ItemList al)
	{
		ItemChestList.Add (al);
	}
	public ItemList getItemChest(int index)
	{
		// An index past the chest length throws ArgumentOutOfRangeException. Since addItemChest
		// accepts only ItemList, the cast returns null just for a null entry.
		return ItemChestList [index] as ItemList;
	}
	public int getItemChestLength()
	{
		return ItemChestList.Count;
	}
	public void clearItemChest()
	{
		ItemChestList.Clear();
	}
		
}

public class ItemList
{
	private ArrayList ItemCategoryList;
	
	public ItemList ()
	{
		ItemCategoryList = new ArrayList ();
	}
	
	public void addItemCategoryList(Item al)
	{
		ItemCategoryList.Add (al);
	}
	
	public Item getItemCategoryList(int index)
	{
		return ItemCategoryList [index] as Item;
	}
	
	public int getItemCategoryListLength()
	{
		return ItemCategoryList.Count;
	}
	
	public void clearItemCategoryList()
	{
		ItemCategoryList.Clear();
	}
}

public class Item
{
	private string ItemCategoryType;
	private string ItemTypeId;
	private string ItemName;
	private string ItemDesc;
	private string ItemImgLink;
	private string ItemFrameColor;
	private string ItemTotalQuan;
	private string ItemExtraInfo;
	
	public Item (string _ItemCategoryType, string _ItemTypeId, string _ItemName, string _ItemDesc, string _ItemImgLink, string _ItemFrameColor, string _ItemTotalQuan, string _ItemExtraInfo)
	{
		ItemCategoryType = _ItemCategoryType;
		ItemTypeId = _ItemTypeId;
		ItemName = _ItemName;
		ItemDesc = _ItemDesc;
		ItemImgLink = _ItemImgLink;
		ItemFrameColor = _ItemFrameColor;
		ItemTotalQuan = _ItemTotalQuan;
		ItemExtraInfo = _ItemExtraInfo;
	}
	
	public string getItemCategoryType()
	{
		return ItemCategoryType;
	}
	
	public string getItemTypeId()
	{
		return ItemTypeId;
	}

	public string getItemName()
	{
		return ItemName;
	}
	
	public string getItemDesc()
	{
		return ItemDesc;
	}
	
	public string getItemImgLink()
	{
		return ItemImgLink;
	}
	
	public string getItemFrameColor()
	{
		return ItemFrameColor;
	}
	
	public string getItemTotalQuan()
	{
		return ItemTotalQuan;
	}

	public string getItemExtraInfo()
	{
		return ItemExtraInfo;
	}
}
