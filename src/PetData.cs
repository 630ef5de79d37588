using System.Collections;

/// <summary>
/// The pets the player owns, in the order the server sent them.
/// </summary>
public class PetData
{
	private ArrayList PetDetail;
	public PetData() {
		PetDetail = new ArrayList();
	}
	
	public void addPetDetail(PetRecord al) {
		PetDetail.Add(al);
	}
	
	public PetRecord getPetDetail(int index){
		return (PetRecord)PetDetail[index];
	}
	
	public int getPetDetailLength(){
		return PetDetail.Count;
	}
	
	public void clearPetDetail(){
		PetDetail.Clear();
	}
}
