/*
 * Instantiates one SDK prefab chosen by Master's two version flags and keeps the prefab's name on
 * the copy. Only the second prefab survives scene loads, and when both flags are equal neither
 * prefab is created.
 */
using UnityEngine;

public class SdkMaster : MonoBehaviour {
	public GameObject SDK_Xiaomi;
	public GameObject SDK_Soomla;
	
	public void initSDK() {
		
		if(Master.IS_XIAOMI_VERSION==true && Master.IS_SOOMLA_VERSION==false)
		{
			initSdkObj(SDK_Xiaomi);
		}
		else if(Master.IS_XIAOMI_VERSION==false && Master.IS_SOOMLA_VERSION==true)
			initSdkObj(SDK_Soomla, true);
		
	}
	
	private void initSdkObj(GameObject _obj, bool DontDestory=false) {
		GameObject Something=Instantiate(_obj) as GameObject;
		Something.name=_obj.name;
		if(DontDestory==true)
			DontDestroyOnLoad(Something);
	} 
}
