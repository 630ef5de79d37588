/*
 * Keeps an ordered list of TeamDataRecord entries, each naming a team and holding its pet
 * identifiers in a string array read by slot.
 */
using System.Collections;

public class TeamData
{
	private ArrayList TeamDetail;
	public TeamData() {
		TeamDetail = new ArrayList();
	}
	
	public void addTeamDetail(TeamDataRecord al) {
		TeamDetail.Add(al);
	}
	
	public TeamDataRecord getTeamDetail(int index){
		return (TeamDataRecord)TeamDetail[index];
	}
	
	public int getTeamDetailLength(){
		return TeamDetail.Count;
	}
	
	public void clearTeamDetail(){
		TeamDetail.Clear();
	}
}

public class TeamDataRecord{
	private string LastUse = "0";
	private string TeamRow = "0";
	private string TeamName = "0";
	/// <summary>
	/// The constructor replaces this six-slot default with the caller's own array, so that array's
	/// length, and any later changes the caller makes to it, are what the getters see.
	/// </summary>
	private string[] TeamPetUuid = {"0","0","0","0","0","0"};
	
	public TeamDataRecord(string _LastUse, string _TeamRow, string _TeamName, string[] _TeamPetUuid){
		LastUse = _LastUse;
		TeamRow = _TeamRow;
		TeamName = _TeamName;
		TeamPetUuid = _TeamPetUuid;
	}
	
	public string getLastUse()
	{
		return LastUse;
	}
	
	public string getTeamRow()
	{
		return TeamRow;
	}
	
	public string getTeamName()
	{
		return TeamName;
	}
	
	/// <summary>
	/// WhichPet must be from 0 to getTeamPetUuIdLength() - 1; otherwise the array access throws
	/// IndexOutOfRangeException.
	/// </summary>
	public string getTeamPetUuId( int WhichPet)
	{
		return TeamPetUuid[WhichPet];
	}
	
	public int getTeamPetUuIdLength()
	{
		return TeamPetUuid.Length;
	}
}
