/*
 * Keeps an ordered list of PopUpMessageRecord entries, each holding a title, name, image link,
 * shown quantity and frame color as strings; callers add entries, read them by index, remove one,
 * or clear them all.
 */
using System.Collections;

public class PopUpMessage
{
	private ArrayList PopUpMessageList;
	public PopUpMessage() {
		PopUpMessageList = new ArrayList();
	}
	
	public void addPopUpMessageList(PopUpMessageRecord al) {
		PopUpMessageList.Add(al);
	}
	
	public PopUpMessageRecord getPopUpMessageList(int index){
		return (PopUpMessageRecord)PopUpMessageList[index];
	}
	
	public int getPopUpMessageListLength(){
		return PopUpMessageList.Count;
	}
	
	public void clearPopUpMessageList(){
		PopUpMessageList.Clear();
	}
	
	/// <summary>
	/// RemoveAt shifts later entries down by one, so the old index 1 becomes index 0. The index
	/// must be below getPopUpMessageListLength().
	/// </summary>
	public void removePopUpMessageList(int index){
		PopUpMessageList.RemoveAt(index);
	}
}

public class PopUpMessageRecord{
	private string Title = "0";
	private string Name = "0";
	private string ImgLink = "0";
	private string ShowQuan = "0";
	private string FrameColor = "0";
	
	public PopUpMessageRecord(string _Title , string _Name , string _ImgLink , string _ShowQuan , string _FrameColor){
		Title = _Title;
		Name = _Name;
		ImgLink = _ImgLink;
		ShowQuan = _ShowQuan;
		FrameColor = _FrameColor;
	}
	/// <summary>
	/// The parameterless form leaves every field at its "0" default.
	/// </summary>
	public PopUpMessageRecord(){
		
	}
	
	public string getFrameColor(){
		return FrameColor;
	}
	
	public string getTitle()
	{
		return Title;
	}
	public string getName()
	{
		return Name;
	}
	public string getImgLink()
	{
		return ImgLink;
	}
	public string getShowQuan()
	{
		return ShowQuan;
	}
}
