using UnityEngine;
using System.Collections;

/// <summary>
/// A fighter slot; the parameterless constructor marks an empty slot and leaves BuffImage null, so
/// buff image calls on it throw.
/// </summary>
public class BattleHero {
	private bool IsActive;
	
	public BattleHero (bool _isBoss,string _Image) {
		IsActive=true;
		
		IsBoss=_isBoss;
		Image=_Image;
		BuffImage = new ArrayList();
	}
	
	public BattleHero () {
		IsActive=false;
	}
	
	private bool IsBoss;
	private string Image="0";
	/// <summary>
	/// Starts at 1 so a new fighter is not dead; nothing shown here changes it.
	/// </summary>
	private float Health=1;

	
	private int BuffImageDisplayCycle;
	private ArrayList BuffImage;//桷藍Arraylistㄛ厒槨ㄩ [Buff1Path,Buff2Path]
	
	
	//for Cycle to display all the buff, if 
	//BuffImage.length > BUFF_DISPLAY_QUAN,than it means
	//two cycles. if Buff Image Display Cycle = 0,than we
	//need to display the 1st ~ BUFF_DISPLAY_QUAN buff icons.
	//if Buff Image Display Cycle = 1,than we
	//need to display the (1 * BUFF_DISPLAY_QUAN) ~ (2 * BUFF_DISPLAY_QUAN) buff icons
	public int getBuffImageDisplayCycle(){
		return BuffImageDisplayCycle;		
	}
	public void setBuffImageDisplayCycle(int _BuffImageDisplayCycle){
		BuffImageDisplayCycle = _BuffImageDisplayCycle;		
	}
	
	
	//BuffImage.length = 3, BuffImage.length / BUFF_DISPLAY_QUAN = 1
	//BuffImage.length = 4, BuffImage.length / (BUFF_DISPLAY_QUAN = 3) = 1, BuffImage.length % BUFF_DISPLAY_QUAN > 0, another cycle
	//BuffImage.length = 5, BuffImage.length / BUFF_DISPLAY_QUAN = 1
	//BuffImage.length = 6, BuffImage.length / BUFF_DISPLAY_QUAN = 2
	//BuffImage.length = 7, BuffImage.length / BUFF_DISPLAY_QUAN = 2
	//BuffImage.length = 8, BuffImage.length / BUFF_DISPLAY_QUAN = 2
	//BuffImage.length = 9, BuffImage.length / BUFF_DISPLAY_QUAN = 3
	//BuffImage.length = 10, BuffImage.length / BUFF_DISPLAY_QUAN = 3
	//BuffImage.length = 11, BuffImage.length / BUFF_DISPLAY_QUAN = 3
	//BuffImage.length = 12, BuffImage.length / BUFF_DISPLAY_QUAN = 4
	public int getBuffImageDisplayMaxCycle(){
		
		// With BUFF_DISPLAY_QUAN 3: 3 icons give 1/3=1, remainder 0, so 0; 4 icons give 1,
		// remainder 1, so 1. With no icons this returns -1.
		int localMaxCycle = (getBuffImageLength()) / BattleMaster.BUFF_DISPLAY_QUAN ;
		if( getBuffImageLength() % BattleMaster.BUFF_DISPLAY_QUAN == 0 ){
			return (localMaxCycle - 1);	
		}else{
			return (localMaxCycle);	
		}
	}
	

	
	public bool getIsActive(){
		return IsActive;
	}	
	
	public bool getIsBoss(){
		return IsBoss;
	}

	
	/// <summary>
	/// Zero or negative health counts as dead.
	/// </summary>
	public bool getIsDeath(){
		return (this.Health <= 0);
	}
	

	public string getImage(){
		return Image;
	}	

	#region BuffImage
	
	public void addBuffImage(string al) {
		BuffImage.Add(al);
	}

	public string getBuffImage(int index){
		return BuffImage[index] as string;
	}	

	public int getBuffImageLength(){
		return BuffImage.Count;
	}
	
	public void clearBuffImage(){
		BuffImage.Clear();
	}

	#endregion
		
}
