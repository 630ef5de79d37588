/*
 * Runs the startup logo screen. Start sets up the frame rate, sound settings, scene flow and SDK,
 * and FixedUpdate then counts fixed steps, plays logo sounds at set counts and moves to the login
 * scene at step 250. After step 20, a new touch skips straight to the login scene.
 */
using UnityEngine;

public class StartUseMainFlow : MonoBehaviour
{
		public AudioSource SELogo1;
		public AudioSource SELogo2;
		private int curFPS;
		/// <summary>
		/// Number of steps that must pass before a tap can skip the logo.
		/// </summary>
		private int RELEASE_CLICK_AT = 20;

		public SdkMaster sdkm;
	
		void Start ()
		{
				initFunction ();

				curFPS = 0;
		}
	
		private void initFunction ()
		{
				FPSSetting.initFPS (60);
				SoundSetting.getSoundSetting ();

				Master.sfm.clear ();

				sdkm = GameObject.Find ("SdkMaster").GetComponent<SdkMaster> ();
				sdkm.initSDK ();			
		}

		void FixedUpdate ()
		{
				playLogoAnimation ();
				checkSkip ();
		}

		private void autoClickInEditor ()
		{
				if (curFPS > RELEASE_CLICK_AT) {
						GoToNextPage ();
				}
		}

		private void playLogoAnimation ()
		{
				curFPS++;
				// Counts are fixed steps, so at Unity's default 0.02 s step, 250 is about five
				// seconds.
				switch (curFPS) {
				case 1:
						playSE (SELogo1);		
						break;
				case 15:
						playSE (SELogo1);		
						break;
				case 35:
						playSE (SELogo1);		
						break;				
				case 45:
						playSE (SELogo1);		
						break;
				case 75:
						playSE (SELogo1);		
						break;
				case 140:
						playSE (SELogo2);		
						break;
				case 250:
						GoToNextPage ();
						break;
				}
		}

		private void playSE (AudioSource targetSE)
		{		
				// With sound effects disabled, the clip still plays at zero volume.
				if (SoundSetting.getSEEnable ()) {
						targetSE.volume = SoundSetting.getSEVolume ();
				} else {
						targetSE.volume = 0;
				}
		
				targetSE.Play ();		
		}

		private void checkSkip ()
		{
				if (curFPS > RELEASE_CLICK_AT) {
						PhoneInput ();
				}
		}

		private void EditorInput ()
		{
				if (Input.GetMouseButtonDown (0)) {
						GoToNextPage ();
				}
		}

		private void PhoneInput ()
		{
				if (Input.touchCount >= 1) {
						Touch targetTouch = Input.touches [0];
						
						if (targetTouch.phase == TouchPhase.Began) {
								GoToNextPage ();
						}
				}
		}
		
		private void GoToNextPage ()
		{
				if (GameObject.Find ("CompanyLogo") != null) {
						GameObject.Find ("CompanyLogo").SetActive (false);
				}

				Master.sfm.setRequestLevel ((int)SceneFlowManager.stageNum.s_loginPage, string.Empty);
				Master.sfm.gotoNextScene ();
		}
}
