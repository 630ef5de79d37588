using System;
using System.Collections;

/// <summary>
/// The pet catalogue. The full tab shows one slot per species (slot = species number - 1), empty
/// (null) for the species the player has never owned; the owned tab lists the records in the
/// order the server sent them.
/// </summary>
public class Atlas
{
	/// <summary>
	/// Slots in the full catalogue. The server never says how many species there are, so this is
	/// a chosen size.
	/// </summary>
	public const int TOTAL_PET = 100;

	private ArrayList AtlasDetail;
	private PetRecord[] PetRecordArray;
	public Atlas() {
		AtlasDetail = new ArrayList();
		PetRecordArray = new PetRecord[TOTAL_PET];
	}
	
	public void addAtlasDetail(PetRecord al) {
		AtlasDetail.Add(al);
	}
	
	public PetRecord getAtlasDetail(int index){
		return (PetRecord)AtlasDetail[index];
	}
	
	public int getAtlasDetailLength(){
		return AtlasDetail.Count;
	}
	
	/// <summary>
	/// Empties both tabs.
	/// </summary>
	public void clearAtlasDetail(){
		AtlasDetail.Clear();
		Array.Clear(PetRecordArray, 0, PetRecordArray.Length);
	}
	
	public void setPetRecordArray(int index, PetRecord pr){
		PetRecordArray[index] = pr;
	}
	
	/// <summary>
	/// Null when the player has never owned that species.
	/// </summary>
	public PetRecord getPetRecordArray(int index){
		return PetRecordArray[index];
	}
	
	public int getTotalPet(){
		return PetRecordArray.Length;
	}
}
