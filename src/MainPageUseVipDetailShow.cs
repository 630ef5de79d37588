/*
 * Shows the VIP detail popup: the current and next VIP level, progress toward the next level, and
 * a paged description of one level at a time. init resets and plays the panel's tweens, fades in
 * the middle cover and fills every label through custom. The buttons stay inert until unlock_click
 * sets canControl. finish, GoToShop and the page buttons all require canControl and a true
 * checkNoSituation. Opening and closing also switch the mission map's particle control when that
 * map is open.
 */
using UnityEngine;

public class MainPageUseVipDetailShow : MonoBehaviour
{
		private MainPageUseMainFlow gfc;

		public GameObject targetPanel;
		public bool canControl;
		public int descDisplayingIndex;
		private VipCalculate vc;

		void Start ()
		{
				gfc = base.GetComponent<MainPageUseMainFlow> ();
				targetPanel = gfc.VipPanel;
				// Created with 0 and reset from the player's paid amount each time the panel
				// opens.
				vc = new VipCalculate (0);
		}

		public void init ()
		{
				canControl = false;
				resetAnim ();
				targetPanel.SetActive (true);
				gfc.phm.fadePanel (gfc.phm.FadeMiddlePanel, "in");
				gfc.setBlockPanel (true);
				descDisplayingIndex = 0;
				custom ();

				// Passes false to the mission map's particle control while this panel is shown;
				// finish passes true.
				customAffectedByMissionMap (false);
		}

		private void custom ()
		{
				vc.setVipCalculate (DataMaster.PlayerData.getVipCurrentPaid (false));
				targetPanel.transform.Find ("FadeUsePanel/TitleLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_vip_title_text");
				targetPanel.transform.Find ("FadeUsePanel/GoToShopButton/Label").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_vip_go_to_shop_btn_text");
				targetPanel.transform.Find ("FadeUsePanel/LeftVipLvSprite/DescLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_vip_curr_vip_lv_text");
				targetPanel.transform.Find ("FadeUsePanel/LeftVipLvSprite/Label").GetComponent<UILabel> ().text = vc.GetLevel ().ToString ();
				targetPanel.transform.Find ("FadeUsePanel/RightVipLvSprite/DescLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_vip_next_vip_lv_text");
				// With 10 entries in VIP_REQUIRED_LIST, level 10 counts as max and shows the max
				// text instead of 11.
				targetPanel.transform.Find ("FadeUsePanel/RightVipLvSprite/Label").GetComponent<UILabel> ().text = checkIfCurrLvIsMax () ? LanguageSetting.getString ("main_page_vip_lv_max_text") : (vc.GetLevel () + 1).ToString ();
				targetPanel.transform.Find ("FadeUsePanel/PrevButton/Label").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_vip_display_prev_vip_lv_btn_text");
				targetPanel.transform.Find ("FadeUsePanel/NextButton/Label").GetComponent<UILabel> ().text = LanguageSetting.getString ("main_page_vip_display_next_vip_lv_btn_text");
				// The VIP type is treated as a 1-based level and converted to a 0-based
				// description index, which also sets which page buttons are enabled.
				descDisplayingIndex = displayingIndexHandle (DataMaster.PlayerData.getVipType ());
				targetPanel.transform.Find ("FadeUsePanel/DescLabel").GetComponent<UILabel> ().text = checkIfCurrLvIsMax () ? LanguageSetting.getString ("main_page_vip_process_bar_desc_max_status") : LanguageSetting.getString ("main_page_vip_process_bar_desc_curr_status") + "(" + vc.GetRequirePaid () + "/" + vc.GetReqTotalPaid () + ")";
				// The bar shows one minus the fraction that GetCurrFloatPaid returns.
				targetPanel.transform.Find ("FadeUsePanel/Progress Bar").GetComponent<UIProgressBar> ().value = (1.0f - vc.GetCurrFloatPaid ());
				changeDesc ();
		}

		private void changeDesc ()
		{
				// displayingIndexHandle caps the index at VIP_REQUIRED_LIST.Count - 1, so
				// VIP_DESC_LIST needs at least that many entries.
				targetPanel.transform.Find ("FadeUsePanel/Scroll View/Label").GetComponent<UILabel> ().text = DataMaster.VIP_DESC_LIST [descDisplayingIndex];
		}

		private void resetAnim ()
		{
				targetPanel.GetComponent<TweenScale> ().ResetToBeginning ();
				targetPanel.GetComponent<TweenScale> ().PlayForward ();
				targetPanel.GetComponent<TweenAlpha> ().ResetToBeginning ();
				targetPanel.GetComponent<TweenAlpha> ().PlayForward ();

				targetPanel.transform.Find ("FadeUsePanel").GetComponent<TweenAlpha> ().ResetToBeginning ();
				targetPanel.transform.Find ("FadeUsePanel").GetComponent<TweenAlpha> ().PlayForward ();
		}

		private bool checkIfCurrLvIsMax ()
		{
				return (vc.GetLevel () + 1) > DataMaster.VIP_REQUIRED_LIST.Count ? true : false;
		}

		public void unlock_click ()
		{
				canControl = true;
		}

		public void finish ()
		{
				if (canControl && gfc.phm.checkNoSituation ()) {
						canControl = false;
						gfc.phm.fadePanel (gfc.phm.FadeMiddlePanel, "out");		
						targetPanel.SetActive (false);
						gfc.setBlockPanel (false);

						customAffectedByMissionMap (true);
				}
		}

		public void GoToShop ()
		{
				if (canControl && gfc.phm.checkNoSituation ()) {
						// finish repeats the same checks, which still pass here, so the popup
						// closes first; the shop data is refreshed only when the shop is not
						// already the current page.
						finish ();
						if (!gfc.phm.checkIsTargetPage ((int)PAGE_CONTROL_TAG.PAGE_SHOP)) {
								gfc.mpushops.updateData (0);
						}
				}
		}

		public void PrevDescBtnClick ()
		{
				if (canControl && gfc.phm.checkNoSituation ()) {
						// Passing the current index as a 1-based value steps back one: index 3
						// gives 2.
						descDisplayingIndex = displayingIndexHandle (descDisplayingIndex);
						changeDesc ();
				}
		}

		public void NextDescBtnClick ()
		{
				if (canControl && gfc.phm.checkNoSituation ()) {
						// Adding 2 steps forward one after the 1-based conversion: index 3 gives
						// 4.
						descDisplayingIndex = displayingIndexHandle (descDisplayingIndex + 2);
						changeDesc ();
				}
		}

		/// <summary>
		/// Converts a 1-based value to a 0-based index clamped to the list. With 10 entries, 0 or
		/// less gives 0 with Prev off, 11 or more gives 9 with Next off, and 5 gives 4 with both
		/// buttons on.
		/// </summary>
		private int displayingIndexHandle (int compareValue)
		{
				if (compareValue > 0) {
						if (compareValue > DataMaster.VIP_REQUIRED_LIST.Count) {
								handleDescBtnOnOff (true, false);
								return DataMaster.VIP_REQUIRED_LIST.Count - 1;
						} else {
								handleDescBtnOnOff (true, true);
								return compareValue - 1;
						}
				} else {
						handleDescBtnOnOff (false, true);
						return 0;
				}
		}

		private void handleDescBtnOnOff (bool turnPrev, bool turnNext)
		{
				targetPanel.transform.Find ("FadeUsePanel/PrevButton").GetComponent<UIButton> ().isEnabled = turnPrev;
				targetPanel.transform.Find ("FadeUsePanel/NextButton").GetComponent<UIButton> ().isEnabled = turnNext;
				targetPanel.transform.Find ("FadeUsePanel/PrevButton/Label").GetComponent<UILabel> ().color = turnPrev ? Color.white : Color.gray;
				targetPanel.transform.Find ("FadeUsePanel/NextButton/Label").GetComponent<UILabel> ().color = turnNext ? Color.white : Color.gray;
		}

		/// <summary>
		/// Finds i with VIP_REQUIRED_LIST[i] &lt;= paid &lt; VIP_REQUIRED_LIST[i+1] and returns
		/// Count if no pair matches before the last entry. With [0, 100, 500], paid 150 gives 1 and
		/// paid 600 gives 3.
		/// </summary>
		private int calculateAccumulation ()
		{
				int boughtMoney = int.Parse (DataMaster.PlayerData.getVipCurrentPaid (false));
				int returnIndex = 0;

				for (int i = 0; i < DataMaster.VIP_REQUIRED_LIST.Count; i++) {
						if ((i + 1) < DataMaster.VIP_REQUIRED_LIST.Count) {
								if (boughtMoney >= DataMaster.VIP_REQUIRED_LIST [i] && boughtMoney < DataMaster.VIP_REQUIRED_LIST [i + 1]) {
										returnIndex = i;
										break;
								}
						} else {
								returnIndex = DataMaster.VIP_REQUIRED_LIST.Count;
								break;
						}
				}
				return returnIndex;
		}

		#region custom_function
		private void customAffectedByMissionMap (bool turn)
		{
				// The mission map is touched only when its panel is active.
				if (gfc.MissionMapPanel.activeSelf) {
						gfc.mpumissionds.custom_control_particle_system (turn);
				}
		}
		#endregion
}
