/*
 * Keeps equipment records in one full list plus four per-type lists keyed by the strings "1" to
 * "4". addEQData and addTypeEQData are independent, so a record appears in a type list only if the
 * caller also adds it there. clearEQData empties all five lists.
 */
using UnityEngine;
using System.Collections;           //   For ArrayList.

public class EquipmentData {
	private ArrayList EQData;

	private ArrayList Type1EQ;
	private ArrayList Type2EQ;
	private ArrayList Type3EQ;
	private ArrayList Type4EQ;



	public EquipmentData(){
		EQData=new ArrayList();

		Type1EQ=new ArrayList();
		Type2EQ=new ArrayList();
		Type3EQ=new ArrayList();
		Type4EQ=new ArrayList();
	}

	public void addEQData(EquipmentRecord al) {
		EQData.Add(al);
	}
	
	/// <summary>
	/// A type string other than "1" through "4" matches no case, and the record is not stored
	/// anywhere.
	/// </summary>
	public void addTypeEQData(string EQtype,EquipmentRecord al) {
		switch(EQtype){
		case "1":
			Type1EQ.Add(al);
			break;
		case "2":
			Type2EQ.Add(al);
			break;
		case "3":
			Type3EQ.Add(al);
			break;
		case "4":
			Type4EQ.Add(al);
			break;
		}
		
	}
	
	public EquipmentRecord getEQData(int index){
		return EQData[index] as EquipmentRecord;
	}	

	public EquipmentRecord getTypeData(string EQtype,int index){
		switch(EQtype){
		case "1":
			return Type1EQ[index] as EquipmentRecord;
		case "2":
			return Type2EQ[index] as EquipmentRecord;
		case "3":
			return Type3EQ[index] as EquipmentRecord;
		case "4":
			return Type4EQ[index] as EquipmentRecord;
		}
		// For an unknown type this reads from the full EQData list, whereas getTypeDataLength
		// reports 0 for the same type.
		return EQData[index] as EquipmentRecord;
	}		
	
	public int getEQDataLength(){
		return EQData.Count;
	}

	public int getTypeDataLength(string EQtype){
		switch(EQtype){
		case "1":
			return Type1EQ.Count;
		case "2":
			return Type2EQ.Count;
		case "3":
			return Type3EQ.Count;
		case "4":
			return Type4EQ.Count;
		}
		return 0;
	}



	public void clearEQData(){
		EQData.Clear();
		Type1EQ.Clear();
		Type2EQ.Clear();
		Type3EQ.Clear();
		Type4EQ.Clear();
	}



}
