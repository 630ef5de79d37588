/*
 * Read-only record of one buff entry: a buff index, a damage value and a float health figure, all
 * set once by the constructor.
 */
using UnityEngine;

public class BattleBuff {
	private int buffIndex;
	private int damageValue;
	private float healthLeft;
	
	public BattleBuff (int _buffIndex,int _damageValue,float _healthLeft) {
		buffIndex=_buffIndex;
		damageValue=_damageValue;
		healthLeft=_healthLeft;
	}

	public int getBuffIndex(){
		return buffIndex;
	}

	public int getDamageValue(){
		return damageValue;
	}
	public float getHealthLeft(){
		return healthLeft;
	}

		
}
