/*
 * Holds caravan records in insertion order for reading by zero-based index below the count, with
 * add and clear.
 */
using UnityEngine;
using System.Collections;

public class Caravan
{
	private ArrayList merchant;

	public Caravan()
	{
		merchant = new ArrayList();	
	}

	public void addmerchant(CaravanRecord al)
	{
		merchant.Add(al);
	}

	public CaravanRecord getmerchant(int index)
	{
		return merchant[index] as CaravanRecord;	
	}

	public int getmerchantLength()
	{
		return merchant.Count;	
	}
	
	public void clearmerchant()
	{
		merchant.Clear();	
	}
}
