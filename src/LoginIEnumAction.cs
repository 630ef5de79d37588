/*
 * Runs the login screen's server requests as coroutines: checking login info, registering a name,
 * and transferring an account by id and password. Each shows the panel with only its third flag
 * set while the request runs. If the request finished, the state from ErrorControlManager is
 * mapped: "404" and "error" set the first flag, "alert" the second, and "ok" goes on to a closing
 * step. If it did not finish, the panel stays as it was.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginIEnumAction : MonoBehaviour {

	public LoginUseMainFlow gfc;
	void Start() {
		gfc	= GameObject.Find("GameFlowControl").GetComponent< LoginUseMainFlow >();
	}

	public IEnumerator WaitToCheckLoginInfo()
	{
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		yield return StartCoroutine( gfc.req_interface.checkLoginInfo() );
		if( gfc.req_interface.getFinish() )
		{
			switch( ErrorControlManager.getErrorState() )
			{
			case( "404" ):
				gfc.phm.showPanel(true, false, false, false, string.Empty);
				yield break;

			case( "error" ):
				gfc.phm.showPanel(true, false, false, false, string.Empty);
				yield break;

			case( "alert" ):
				gfc.phm.showPanel(false, true, false, false, string.Empty);
				yield break;

			// Here "success" leaves the panel as the request left it, while register and transfer
			// close it.
			case( "success" ):
				yield break;

			case( "pass" ):
				// 測試帳號無需提示
				gfc.phm.showPanel(false, false, false, false, string.Empty);
				yield break;

			case( "ok" ):
				break;

			// Unknown states also leave the panel unchanged.
			default:
				yield break;
			}
			
			// 正常結束也會結起來
			gfc.phm.showPanel(false, false, false, false, string.Empty);
		}
	}

	public IEnumerator WaitToGetReg(string name)
	{
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		yield return StartCoroutine( gfc.req_interface.register( name ) );
		if( gfc.req_interface.getFinish() )
		{
			switch( ErrorControlManager.getErrorState() )
			{
			case( "404" ):
				gfc.phm.showPanel(true, false, false, false, string.Empty);
				yield break;
				
			case( "error" ):
				gfc.phm.showPanel(true, false, false, false, string.Empty);
				yield break;
				
			case( "alert" ):
				gfc.phm.showPanel(false, true, false, false, string.Empty);
				yield break;
				
			case( "success" ):
			case( "pass" ):
				gfc.phm.showPanel(false, false, false, false, string.Empty);
				yield break;
				
			case( "ok" ):
				break;

			default:
				yield break;
			}
			
			// Only "ok" reaches here: the success message is shown and the flow moves to the login
			// page.
			gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("login_reg_success"));
			gfc.phm.gotoPage(LoginUseMainFlow.INTRO_PAGE,false);
		}
	}

	public IEnumerator WaitToGetTransfer(string id, string pw)
	{
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		yield return StartCoroutine( gfc.req_interface.transfer( id , pw ) );
		if( gfc.req_interface.getFinish() )
		{
			switch( ErrorControlManager.getErrorState() )
			{
			case( "404" ):
				gfc.phm.showPanel(true, false, false, false, string.Empty);
				yield break;
				
			case( "error" ):
				gfc.phm.showPanel(true, false, false, false, string.Empty);
				yield break;
				
			case( "alert" ):
				gfc.phm.showPanel(false, true, false, false, string.Empty);
				yield break;
				
			case( "success" ):
			case( "pass" ):
				gfc.phm.showPanel(false, false, false, false, string.Empty);
				yield break;
				
			case( "ok" ):
				break;

			default:
				yield break;
			}
			
			// Reached only on "ok": the transfer success text is shown with the second flag, then
			// the intro page opens.
			gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("login_inheritance_success"));
			gfc.phm.gotoPage(LoginUseMainFlow.INTRO_PAGE,false);
		}
	}

}
