/*
 * Keeps two separate ordered lists, pet records and equipment records, each with its own add,
 * indexed read, count and clear. The code ties no index in one list to the other.
 */
using UnityEngine;
using System.Collections;

public class DrawPetData
{
	private ArrayList PetData;
	private ArrayList EQData;

	public DrawPetData()
	{
		PetData = new ArrayList();
		EQData = new ArrayList();	
	}

	public void addPetData(DrawPetRecord al)
	{
		PetData.Add(al);
	}

	public void addEQData(DrawEQRecord al)
	{
		EQData.Add(al);
	}

	public DrawPetRecord getPetData(int index)
	{
		return PetData[index] as DrawPetRecord;	
	}

	public DrawEQRecord getEQData(int index)
	{
		return EQData[index] as DrawEQRecord;	
	}
	
	public int getPetDataLength()
	{
		return PetData.Count;	
	}
	
	public void clearPetData()
	{
		PetData.Clear();	
	}
	
	public int getEQDataLength()
	{
		return EQData.Count;	
	}
	
	public void clearEQData()
	{
		// Clears only the equipment list; pet records stay.
		EQData.Clear();	
	}
}
