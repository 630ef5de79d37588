using System.Collections;

/// <summary>
/// The player's achievements, kept in two lists by whether each is achieved; the request interface
/// sorts them in.
/// </summary>
public class AchievementData
{
	private ArrayList HasAchieveList;
	private ArrayList HasNotAchieveList;
	public AchievementData() {
		HasAchieveList = new ArrayList();
		HasNotAchieveList = new ArrayList();
	}
	
	public void addHasAchieveList(Achievement al) {
		HasAchieveList.Add(al);
	}
	
	public Achievement getHasAchieveList(int index){
		return (Achievement)HasAchieveList[index];
	}
	
	public int getHasAchieveListLength(){
		return HasAchieveList.Count;
	}
	
	public void addHasNotAchieveList(Achievement al) {
		HasNotAchieveList.Add(al);
	}
	
	public Achievement getHasNotAchieveList(int index){
		return (Achievement)HasNotAchieveList[index];
	}
	
	public int getHasNotAchieveListLength(){
		return HasNotAchieveList.Count;
	}
	
	public void clear(){
		HasAchieveList.Clear();
		HasNotAchieveList.Clear();
	}
}
