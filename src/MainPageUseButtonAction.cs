/*
 * Routes main-page UI button clicks to the controller objects reached through the
 * MainPageUseMainFlow component that Start looks up. Nearly every handler first requires
 * gfc.phm.checkNoSituation(), and most also test the current page with checkIsTargetPage. It then
 * either forwards to a page object's updateData or updatePanel, or starts a coroutine from
 * gfc.ienum_action. Many handlers take a row index from the clicked GameObject's name, split on
 * "_". Some state is shared across handlers through gfc's members, such as
 * mpumls.friendWriteMailMode, mpuhs.Mode, mpues.Status and mpuls.ZeroOn, so several handlers
 * depend on an earlier click having set it.
 */
using UnityEngine;

public class MainPageUseButtonAction : MonoBehaviour {

	/// <summary>
	/// Start fills this by finding the "GameFlowControl" object, which overwrites any value set in
	/// the Inspector. Every handler reaches all game state through it, so a click before Start has
	/// run throws NullReferenceException.
	/// </summary>
	public MainPageUseMainFlow gfc;

	void Start () {
		// GameObject.Find returns null when no active object has that name, and GetComponent
		// returns null when the component is absent. In either case every handler below fails.
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
	}

	/// <summary>
	/// Each shop tab passes its zero-based category to updatePanel: the first button passes 0 and
	/// the fourth passes 3. The call is skipped when that category is already shown, so clicking
	/// the active tab again does nothing.
	/// </summary>
	public void ShopPanelCategory1BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage((int)PAGE_CONTROL_TAG.PAGE_SHOP)) {
			if (this.gfc.mpushops.category != 0) {
				this.gfc.mpushops.updatePanel(0);
			}
		}
	}
	
	public void ShopPanelCategory2BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage((int)PAGE_CONTROL_TAG.PAGE_SHOP)) {
			if (this.gfc.mpushops.category != 1) {
				this.gfc.mpushops.updatePanel(1);
			}
		}
	}
	
	public void ShopPanelCategory3BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage((int)PAGE_CONTROL_TAG.PAGE_SHOP)) {
			if (this.gfc.mpushops.category != 2) {
				this.gfc.mpushops.updatePanel(2);
			}
		}
	}
	
	public void ShopPanelCategory4BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage((int)PAGE_CONTROL_TAG.PAGE_SHOP)) {
			if (this.gfc.mpushops.category != 3) {
				this.gfc.mpushops.updatePanel(3);
			}
		}
	}
	
	public void ShopPurchaseInGameItemClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(3)) {
			// The item key is the third "_"-separated part of the record's name. For a name such
			// as "Item_5_abc", process_buyItem receives "abc". A name with fewer than two
			// underscores throws IndexOutOfRangeException.
			string[] itemNameSplitor = SplitUtility.SplitString(record.name, "_");
			this.gfc.mpushops.process_buyItem(itemNameSplitor[2]);
		}
	}

	/// <summary>
	/// The bottom-bar handlers require that the target page is NOT the current one, so tapping the
	/// button for the page already open is ignored.
	/// </summary>
	public void BaseIndexBtnClick () {
		if (this.gfc.phm.checkNoSituation() && !this.gfc.phm.checkIsTargetPage(1)) {
			this.gfc.phm.gotoPage(1, true);
		}
	}

	public void BaseShopBtnClick () {
		if (this.gfc.phm.checkNoSituation() && !this.gfc.phm.checkIsTargetPage((int)PAGE_CONTROL_TAG.PAGE_SHOP)) {
			this.gfc.mpushops.updateData(0);
		}
	}

	public void BaseSystemBtnClick () {
		if (this.gfc.phm.checkNoSituation() && !this.gfc.phm.checkIsTargetPage((int)PAGE_CONTROL_TAG.PAGE_SYSTEM)) {
			this.gfc.mpusystems.updatePanel();
		}
	}

	public void BaseTeamBtnClick () {
		if (this.gfc.phm.checkNoSituation() && !this.gfc.phm.checkIsTargetPage((int)PAGE_CONTROL_TAG.PAGE_TEAM)) {
			this.gfc.mputs.updateData();
		}
	}

	public void BaseDrawBtnClick () {
		if (this.gfc.phm.checkNoSituation() && !this.gfc.phm.checkIsTargetPage((int)GamePageEnum.indexElem.Draw)) {
			// The draw page is entered through updateData with category 0, false, 0 and an empty
			// string. DrawPanelTag1BtnClick passes the same values to updatePanel.
			this.gfc.mpudraws.updateData(0, false, 0, string.Empty);
		}
	}

	public void BaseUpMailBtnClick () {
		// Header buttons work only from page 1. Clearing friendWriteMailMode here makes a later
		// "show all" from the write page lead back to the mail list (page 4), not the friend page.
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(1)) {
			this.gfc.mpumls.friendWriteMailMode = false;
			this.gfc.mpumls.updatePanel();
		}
	}

	public void BaseUpGiftBoxBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(1)) {
			this.gfc.mpugbs.updateData();
		}
	}

	public void BaseStatusPanelVipBtnClick () {
		// The VIP panel opens only while VipPanel is inactive, and the VipPanel* handlers below
		// act only while it is active, so the two sets never run on the same panel state.
		if (this.gfc.phm.checkNoSituation() && !this.gfc.VipPanel.activeSelf) {
			this.gfc.mpuvds.init();
		}
	}

	public void BaseStatusPanelExpBarDetailShowBtnClick () {
		if (this.gfc.phm.checkNoSituation()) {
			// outputExpStrToAlertPanel builds the text. It is shown with only the second showPanel
			// flag set, the same flag pattern this class uses for every one-message notice.
			this.gfc.phm.showPanel(false, true, false, false, this.gfc.mpubds.outputExpStrToAlertPanel());
		}
	}

	public void BaseStatusPanelSpBarDetailShowBtnClick () {
		if (this.gfc.phm.checkNoSituation()) {
			// The SP and BP bar buttons both call showMethodDefaultChange, so the two behave
			// identically.
			this.gfc.mpubds.showMethodDefaultChange();
		}
	}

	public void BaseStatusPanelBpBarDetailShowBtnClick () {
		if (this.gfc.phm.checkNoSituation()) {
			this.gfc.mpubds.showMethodDefaultChange();
		}
	}

	/// <summary>
	/// All main-function buttons require page 1 and open their feature by calling updateData on
	/// that feature's object with fixed default arguments.
	/// </summary>
	public void MainFunctionRankBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(1)) {
			this.gfc.mpurs.updateData(0);
		}
	}

	public void MainFunctionFriendBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(1)) {
			this.gfc.mpufls.updateData();
		}
	}

	public void MainFunctionMissionBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(1)) {
			this.gfc.mpumissionls.updateData(0, string.Empty);
		}
	}

	public void MainFunctionEconBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(1)) {
			this.gfc.mpues.updateData();
		}
	}

	public void MainFunctionBagBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(1)) {
			this.gfc.mpuils.updateData(0);
		}
	}

	public void MainFunctionInnBtnClick () {
		if (this.gfc.phm.checkNoSituation () && this.gfc.phm.checkIsTargetPage (1)) {
			this.gfc.mpuhs.updateData();
		}
	}

	public void MainFunctionPvpBtnClick () {
		if (this.gfc.phm.checkNoSituation () && this.gfc.phm.checkIsTargetPage (1)) {
			this.gfc.mpupvps.updateData();
		}
	}

	public void MailPanelTagShowAllBtnClick () {
		if (this.gfc.phm.checkNoSituation()) {
			// This is reached from the write page (5) or the read page (6). If
			// FriendRecordWriteBtnClick set friendWriteMailMode, the flag is cleared and
			// navigation goes to friend page 10. Otherwise it goes to mail page 4.
			// BaseButtonToggle(true) follows in both branches.
			if (this.gfc.phm.checkIsTargetPage(5) || this.gfc.phm.checkIsTargetPage(6)) {
				if (this.gfc.mpumls.friendWriteMailMode) {
					this.gfc.mpumls.friendWriteMailMode = false;
					this.gfc.phm.gotoPage(10, true);
					this.gfc.BaseButtonToggle(true);
				}
				else {
					this.gfc.phm.gotoPage(4, true);
					this.gfc.BaseButtonToggle(true);
				}
			}
		}
	}

	public void MailPanelTagWriteMailBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(4)) {
			// A null record, index 0 and an empty user id give a blank write form.
			// MailRecordReplyBtnClick instead passes the clicked record and its index.
			this.gfc.mpumls.MailWritePanelDataApply (null, 0, string.Empty);
		}
	}
	
	public void MailRecordBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(4)) {
			// Mail rows carry their list index as the second "_" part, so "Mail_3" yields 3. A
			// non-numeric part makes int.Parse throw FormatException before anything is applied.
			this.gfc.mpumls.MailReadPanelDataApply(record, int.Parse(SplitUtility.SplitString(record.name, "_")[1]));
		}
	}
	
	public void MailRecordReplyBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(4)) {
			this.gfc.mpumls.MailWritePanelDataApply (record, int.Parse(SplitUtility.SplitString(record.name, "_")[1]), string.Empty);
		}
	}
	
	public void MailRecordDelBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(4)) {
			// The delete coroutine is owned by this component, so Unity stops it if this
			// GameObject is disabled or destroyed before it completes. It receives false and a
			// one-element array holding the row index.
			StartCoroutine ( this.gfc.ienum_action.WaitToMailDelete (false, new int[] { int.Parse(SplitUtility.SplitString(record.name, "_")[1]) }) );
		}
	}
	
	public void MailRecordDelAllBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(4)) {
			// With an empty mailbox the confirm dialog is skipped and only a notice appears.
			// Otherwise the key "mail_delete_all" is stored through setWhichConfirmActionIsWaiting
			// before the dialog opens. That dialog uses the fourth showPanel flag, the pattern
			// this class always pairs with a waiting confirm key.
			int listlength = this.gfc.class_mb.getMailBoxListLength ();
			if (listlength > 0) {
				this.gfc.phm.setWhichConfirmActionIsWaiting ("mail_delete_all");
				this.gfc.phm.showPanel (false, false, false, true, LanguageSetting.getString ("mail_del_all_confirm_ask_confirm"));
			} else {
				this.gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString ("mail_del_all_no_record"));
			}
		}
	}
	
	public void MailWriteSendBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(5)) {
			this.gfc.mpumls.MailWriteProcessSend();
		}
	}
	
	public void MailWriteBackBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(5)) {
			// This delegates to MailPanelTagShowAllBtnClick. Its own page check accepts page 5, so
			// the friendWriteMailMode routing applies to this back button too.
			MailPanelTagShowAllBtnClick();
		}
	}

	public void MailReadBackBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(6)) {
			// The read page always returns to page 4, whatever friendWriteMailMode holds, unlike
			// the write page's back button.
			this.gfc.phm.gotoPage(4, false);
			this.gfc.BaseButtonToggle(true);
		}
	}

	public void SystemRecordBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage((int)PAGE_CONTROL_TAG.PAGE_SYSTEM)) {
			this.gfc.mpusystems.applyActionToBtn(record, int.Parse(SplitUtility.SplitString(record.name, "_")[1]));
		}
	}

	public void SystemChangeNameConfirmBtnClick () {
		// Gated on mpucns.canControl instead of a page number, so it works wherever the
		// change-name controls currently accept input.
		if (this.gfc.phm.checkNoSituation () && this.gfc.mpucns.canControl) {
			this.gfc.mpucns.ApplyChangeName();
		}
	}

	public void GiftBoxLimitListClick () {
		// The limited-list tab passes 1 and the unlimited-list tab passes 0 to updatePanel.
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(9)) {
			this.gfc.mpugbs.updatePanel(1);
		}
	}
	
	public void GiftBoxUnLimitListClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(9)) {
			this.gfc.mpugbs.updatePanel(0);
		}
	}
	
	public void GiftBoxTakeAllClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(9)) {
			// The count covers only the category currently shown (mpugbs.category). An empty
			// current tab therefore shows the no-record notice even if the other tab holds gifts.
			int listlength = this.gfc.class_gb.getGiftBoxListLength (this.gfc.mpugbs.category);
			if (listlength > 0) {
				this.gfc.phm.setWhichConfirmActionIsWaiting ("giftbox_delete_all");
				this.gfc.phm.showPanel (false, false, false, true, LanguageSetting.getString ("giftbox_del_all_confirm_ask_confirm"));
			} else {
				this.gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString ("giftbox_del_all_no_record"));
			}
		}
	}
	
	public void GiftBoxTakeOneClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(9)) {
			// WaitToTakeGift receives "Single" and a one-element array holding the row index from
			// the record's name.
			StartCoroutine ( this.gfc.ienum_action.WaitToTakeGift ("Single", new int[] { int.Parse(SplitUtility.SplitString(record.name, "_")[1]) }) );
		}
	}

	public void FriendPanelTagShowAllBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(10)) {
			this.gfc.mpufls.updatePanel(0);
		}
	}
	
	public void FriendPanelTagShowRandomBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(10)) {
			this.gfc.mpufls.updatePanel(1);
		}
	}
	
	public void FriendPanelSearchFdBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(10)) {
			// The typed id is validated first. Only a valid id starts the request coroutine;
			// otherwise the input's default prompt text is shown as a notice.
			if (this.gfc.mpufls.checkInputShowIdVaild ()) {
				StartCoroutine ( this.gfc.ienum_action.WaitToFriendRequest (this.gfc.mpufls.getInputShowId()) );
			} else {
				this.gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString ("friend_input_default_word"));
			}
		}
	}
	
	public void FriendRecordDelBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(10)) {
			// Pending-delete data is cleared before the new row index and its record id are
			// stored, so no earlier pending delete is left behind. A null stored id shows the
			// error notice instead of the confirm dialog. The dialog places the friend's user name
			// in parentheses between two localized fragments.
			this.gfc.class_fd.clearWaitingForDelData();
			this.gfc.class_fd.setWaitingForDelRecord(int.Parse(SplitUtility.SplitString(record.name, "_")[1]), this.gfc.class_fd.getFriendList( int.Parse(SplitUtility.SplitString(record.name, "_")[1]) ).getRecordID());
			if (this.gfc.class_fd.getWaitingForDelRecordID () != null) {
				this.gfc.phm.setWhichConfirmActionIsWaiting ("friend_deleting_fd");
				this.gfc.phm.showPanel (false, false, false, true, LanguageSetting.getString ("friend_del_fd_ask_confirm_before") + "(" + this.gfc.class_fd.getFriendList (int.Parse (SplitUtility.SplitString (record.name, "_") [1])).getUserName () + ")" + LanguageSetting.getString ("friend_del_fd_ask_confirm_after"));
			}
			else {
				this.gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString ("friend_del_recordid_error"));
			}
		}
	}

	public void FriendRecordAcceptBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(10)) {
			// The row index is used twice: passed as is, and to look up the friend whose
			// getUserID(false) value is sent.
			StartCoroutine ( this.gfc.ienum_action.WaitToFriendAccept (int.Parse(SplitUtility.SplitString(record.name, "_")[1]), this.gfc.class_fd.getFriendList( int.Parse(SplitUtility.SplitString(record.name, "_")[1]) ).getUserID (false)) );
		}
	}

	public void FriendRecordWriteBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(10)) {
			// friendWriteMailMode is set before the write form opens. That flag is what later
			// sends "show all" and "back" on the write page to friend page 10.
			this.gfc.mpumls.friendWriteMailMode = true;
			this.gfc.mpumls.MailWritePanelDataApply (null, 0, this.gfc.class_fd.getFriendList( int.Parse(SplitUtility.SplitString(record.name, "_")[1]) ).getUserID (false));
		}
	}

	public void FriendRecordSendRequestBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(10)) {
			// Rows resolve through class_rndfd, not class_fd, so the index refers to the random
			// list that FriendPanelTagShowRandomBtnClick shows.
			StartCoroutine ( this.gfc.ienum_action.WaitToFriendRequest (this.gfc.class_rndfd.getRandomFriendList( int.Parse(SplitUtility.SplitString(record.name, "_")[1]) ).getUserID ()) );
		}
	}

	public void DrawPanelTag1BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage((int)GamePageEnum.indexElem.Draw)) {
			// The draw tabs pass categories 0, 1 and 2 to updatePanel; the other arguments stay
			// fixed.
			this.gfc.mpudraws.updatePanel(0, false, 0, string.Empty);
		}
	}
	
	public void DrawPanelTag2BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage((int)GamePageEnum.indexElem.Draw)) {
			this.gfc.mpudraws.updatePanel(1, false, 0, string.Empty);
		}
	}
	
	public void DrawPanelTag3BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage((int)GamePageEnum.indexElem.Draw)) {
			this.gfc.mpudraws.updatePanel(2, false, 0, string.Empty);
		}
	}
	
	public void DrawPoolRecordBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage((int)GamePageEnum.indexElem.Draw)) {
			// The pool row index from the name is passed to DrawDetailPanelDataDisplay.
			this.gfc.mpudraws.DrawDetailPanelDataDisplay( int.Parse(SplitUtility.SplitString(record.name, "_")[1]) );
		}
	}

	public void Draw1BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage((int)GamePageEnum.indexElem.DrawDetail)) {
			// The pool type id comes from whichever category and pool mpudraws holds at click
			// time. The three draw buttons differ only in the string they pass: "1", "2" or "3".
			StartCoroutine( this.gfc.ienum_action.WaitToDraw(this.gfc.class_dpl.getDrawPoolArray(this.gfc.mpudraws.category).getPool(this.gfc.mpudraws.pool).getTypeId(), "1") );
		}
	}
	
	public void Draw5BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage((int)GamePageEnum.indexElem.DrawDetail)) {
			StartCoroutine( this.gfc.ienum_action.WaitToDraw(this.gfc.class_dpl.getDrawPoolArray(this.gfc.mpudraws.category).getPool(this.gfc.mpudraws.pool).getTypeId(), "2") );
		}
	}
	
	public void Draw10BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage((int)GamePageEnum.indexElem.DrawDetail)) {
			StartCoroutine( this.gfc.ienum_action.WaitToDraw(this.gfc.class_dpl.getDrawPoolArray(this.gfc.mpudraws.category).getPool(this.gfc.mpudraws.pool).getTypeId(), "3") );
		}
	}

	public void RankPanelTag1BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(13)) {
			// The rank tabs pass 0, 1 and 2 to updatePanel on page 13.
			this.gfc.mpurs.updatePanel(0);
		}
	}
	
	public void RankPanelTag2BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(13)) {
			this.gfc.mpurs.updatePanel(1);
		}
	}
	
	public void RankPanelTag3BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(13)) {
			this.gfc.mpurs.updatePanel(2);
		}
	}

	public void RankVsPlayerBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(13)) {
			// playerBattle receives the row index parsed from the second "_" part of the name.
			this.gfc.mpurs.playerBattle(int.Parse(SplitUtility.SplitString(record.name, "_")[1]));
		}
	}

	public void MissionListTag1BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(14)) {
			this.gfc.mpumissionls.updatePanel( 0, string.Empty );
		}
	}
	
	public void MissionListTag2BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(14)) {
			this.gfc.mpumissionls.updatePanel( 1, string.Empty );
		}
	}
	
	public void MissionListTag3BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(14)) {
			this.gfc.mpumissionls.updatePanel( 2, string.Empty );
		}
	}

	public void MissionListRecordBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(14)) {
			// The picture name is looked up at the clicked row in the current category's mission
			// list. updateData then receives it together with that same category and row.
			string picName = this.gfc.class_mission.getMissionList (this.gfc.mpumissionls.category).getPicNameList (int.Parse(SplitUtility.SplitString(record.name, "_")[1]));
			this.gfc.mpumissionms.updateData(picName, this.gfc.mpumissionls.category, int.Parse(SplitUtility.SplitString(record.name, "_")[1]));
		}
	}
	
	public void MissionMapPointerBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(15)) {
			// The whole split name array goes to init, not a parsed index, so init decides which
			// parts it reads.
			string[] pos = SplitUtility.SplitString(record.name, "_");
			this.gfc.mpumissionds.init(pos);
		}
	}
	
	public void MissionMapBackBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(15)) {
			this.gfc.phm.gotoPage(14, false);
		}
	}

	public void MissionMapStarCounterDescBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(15)) {
			this.gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_mission_map_star_counting_desc_text"));
		}
	}

	public void MissionDetailPanelRaidOnceBtn (GameObject record) {
		// Besides page 15, this also requires the detail panel to be active and
		// mpumissionds.canControl to be true. The index comes from the button's parent's name, so
		// a parent named "Row_2" yields 2.
		if (this.gfc.phm.checkNoSituation () && this.gfc.phm.checkIsTargetPage (15) && this.gfc.MissionDetailPanel.activeSelf && this.gfc.mpumissionds.canControl) {
			// The challenge handler below reads its index from the parent name in the same way.
			string[] recordPos = SplitUtility.SplitString (record.transform.parent.name, "_");
			this.gfc.mpumissionds.checkingRaidOncePass (int.Parse (recordPos [1]));
		}
	}
	
	public void MissionDetailPanelChallengeBtn (GameObject record) {
		if (this.gfc.phm.checkNoSituation () && this.gfc.phm.checkIsTargetPage (15) && this.gfc.MissionDetailPanel.activeSelf && this.gfc.mpumissionds.canControl) {
			string[] recordPos = SplitUtility.SplitString (record.transform.parent.name, "_");
			this.gfc.mpumissionds.checkingChallengePass (int.Parse (recordPos [1]));
		}
	}

	public void ItemPanelTag1BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(21)) {
			// The item tabs pass 0 and 1 to updatePanel on page 21.
			this.gfc.mpuils.updatePanel(0);
		}
	}
	
	public void ItemPanelTag2BtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(21)) {
			this.gfc.mpuils.updatePanel(1);
		}
	}

	public void ItemPanelConsumeItemUseBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(21)) {
			// As in the shop purchase handler, the third "_" part of the name is the key passed
			// on.
			string[] itemCategory = SplitUtility.SplitString(record.name, "_");
			this.gfc.mpuils.useBehavior(itemCategory[2]);
		}
	}

	public void AtlasTagFullBtnClick () {
		if (this.gfc.phm.checkNoSituation () && this.gfc.phm.checkIsTargetPage (27)) {
			// The atlas tabs pass 0 for the full list and 1 for owned pets only.
			this.gfc.mpuatlass.updatePanel (0);
		}
	}
	
	public void AtlasTagJustShowOwnedPetBtnClick () {
		if (this.gfc.phm.checkNoSituation () && this.gfc.phm.checkIsTargetPage (27)) {
			this.gfc.mpuatlass.updatePanel (1);
		}
	}

	public void AtlasShowDetailBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation () && this.gfc.phm.checkIsTargetPage (27)) {
			string[] NameSplitor = SplitUtility.SplitString(record.name, "_");
			int thisPetId = int.Parse(NameSplitor[1]);
			// findOutDataCueOfPet returns -1 when the pet has no entry, and then nothing is shown.
			// Otherwise the atlas entry at that position fills the pet detail panel, which is then
			// activated.
			int whichDataCue = this.gfc.mpuatlass.findOutDataCueOfPet( thisPetId );

			if (whichDataCue != -1) {
				this.gfc.mpupdu.assignDataToPage( this.gfc.class_atlas.getAtlasDetail(whichDataCue) );
				this.gfc.PetDetailPanel.SetActive (true);
			}
		}
	}

	public void VipPanelPrevLvDescBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.VipPanel.activeSelf) {
			// The previous, next, cancel and shop buttons all require VipPanel to be active.
			this.gfc.mpuvds.PrevDescBtnClick();
		}
	}
	
	public void VipPanelNextLvDescBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.VipPanel.activeSelf) {
			this.gfc.mpuvds.NextDescBtnClick();
		}
	}
	
	public void VipPanelCancelBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.VipPanel.activeSelf) {
			this.gfc.mpuvds.finish();
		}
	}
	
	public void VipPanelGoToShopBtnClick () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.VipPanel.activeSelf) {
			this.gfc.mpuvds.GoToShop();
		}
	}

	public void AchievementPanelTagShowFinished () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(26)) {
			// The achievement tabs pass 0 and 1 to updatePanel on page 26.
			this.gfc.mpuachieve.updatePanel(0);
		}
	}
	
	public void AchievementPanelTagShowNotFinish () {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(26)) {
			this.gfc.mpuachieve.updatePanel(1);
		}
	}
	
	public void AchievementPanelRecordBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(26)) {
			// The record itself is passed on, with no name parsing here.
			this.gfc.mpuachieve.AchieveRecordBtnClick(record);
		}
	}

	public void ScriptBlockPanelBtnClick () {
		if (this.gfc.phm.checkNoSituation()) {
			// Advances the tutorial script. PlanTeamOkBtn also calls this handler when the script
			// panel is active.
			this.gfc.mpututors.Next();
		}
	}

	public void ScriptBlockPanelBlockedAreaBtnClick () {
		if (this.gfc.phm.checkNoSituation()) {
			this.gfc.mpututors.BlockedAreaBtnClickNext();
		}
	}

	public void RaidGotPanelCloseBtnClick () {
		if (this.gfc.phm.checkNoSituation()) {
			this.gfc.mpurgs.finish();
		}
	}
	
	public void PetDataUpgradeBtn(GameObject BtnName){
		if (this.gfc.phm.checkNoSituation ()) {
			// Stores the clicked slot in mpuus.SelectedPet. PetChangeBtn later fills that slot
			// when it runs on page 20. UpgradeOn and needUpdate are set before updateData is
			// called.
			int PetPos = int.Parse(SplitUtility.SplitString(BtnName.name, "_")[1]);
			this.gfc.mpuus.SelectedPet = PetPos;			
			this.gfc.mpuls.UpgradeOn = true;
			this.gfc.mpuls.needUpdate = true;
			this.gfc.mpuls.updateData ();
		}
	}
	
	public void UpgradePanelCloseBtn(){
		if (this.gfc.phm.checkNoSituation ()) {
			this.gfc.phm.gotoPage((int)PAGE_CONTROL_TAG.PAGE_TEAM, true);
		}
	}	

	public void PetUpgradeBtn() {
		if (this.gfc.phm.checkNoSituation ()) {
			// resetPetID is called before assignDataToPage, so page 19 is filled from the reset
			// selection.
			this.gfc.phm.gotoPage (19, true);
			this.gfc.mpuus.resetPetID ();
			this.gfc.mpuus.assignDataToPage ();
		}
	}
	
	public void OpenEQListBtn(GameObject BtnName){
		
		if (this.gfc.phm.checkNoSituation ()) {
			// The clicked equipment type is stored in SelectEQType, which PetChangeEQBtn later
			// reads as the type key.
			int AEQPos = int.Parse (SplitUtility.SplitString (BtnName.name, "_") [1]);
			this.gfc.mpuls.SelectEQType = AEQPos;
			
			this.gfc.mpuls.needUpdate = true;
			this.gfc.mpuls.EQOn = true;
			this.gfc.mpuls.updateData ();
		}
	}
	
	public void AddNewMemberBtn(){
		if (this.gfc.phm.checkNoSituation ()) {
			// ZeroOn makes PetChangeBtn fill the first empty team slot instead of the slot of the
			// pet shown on the team page.
			this.gfc.mpuls.ZeroOn = true;
			this.gfc.mpuls.PetOn = true;
		
			this.gfc.mpuls.needUpdate = true;
			this.gfc.mpuls.updateData ();
		}
	}
	
	public void PetDataPanelBtn(){
		if (this.gfc.phm.checkNoSituation ()) {
			this.gfc.mpuls.needUpdate = true;
			this.gfc.mpuls.PetOn = true;
			this.gfc.mpuls.updateData ();
		}
	}
	
	public void PetChangeCloseBtn(){
		if (this.gfc.phm.checkNoSituation ()) {
			// From page 20 this returns to page 19. Anywhere else it clears ZeroOn, so an
			// abandoned "add member" does not affect the next pet change, and sets
			// mputs.needUpdate before going to the team page.
			if (this.gfc.phm.checkIsTargetPage (20)) {
				this.gfc.phm.gotoPage (19, true);
			} else {
				this.gfc.mpuls.ZeroOn = false;
				this.gfc.mputs.needUpdate = true;
				this.gfc.phm.gotoPage ((int)PAGE_CONTROL_TAG.PAGE_TEAM, true);
			}
		}
	}
	
	public void PetChangeEQBtn(GameObject WhichEQ){
		if (this.gfc.phm.checkNoSituation () && this.gfc.phm.checkIsTargetPage (18)) {
			// The clicked row indexes the equipment list of type SelectEQType; type 2 and row 4
			// read getTypeData("2", 4). If the shown team pet already owns that equipment, "0" is
			// sent in place of getOwnerEquipUuid's value.
			int EQPos = int.Parse (SplitUtility.SplitString (WhichEQ.name, "_") [1]);
			
			int AEQPos = this.gfc.mpuls.SelectEQType;
			string EQOID = this.gfc.class_ed.getTypeData (AEQPos.ToString (), EQPos).getOwnerEquipUuid ();
			string PetUuid = this.gfc.class_pd.getPetDetail (this.gfc.mputs.GenWhichPet [this.gfc.mputs.ShowWhichPet]).getPetUuid ();
			string NowEQPetUuid = this.gfc.class_ed.getTypeData (AEQPos.ToString (), EQPos).getEquipOwnerID ();
			if (PetUuid == NowEQPetUuid) {
				EQOID = "0";
				UnityEngine.Debug.Log ("pos" + AEQPos);
			}
			
			this.gfc.mputs.needUpdate = true;
			UnityEngine.Debug.Log ("EQOID " + EQOID + " PetUuid " + PetUuid);
			StartCoroutine (this.gfc.ienum_action.WaitRenewEQ (AEQPos, EQOID, PetUuid));
		}
	}
	
	public void PetChangeBtn(GameObject WhichPet){
		
		if (this.gfc.phm.checkNoSituation ()) {
			
			int PetPos = int.Parse (SplitUtility.SplitString (WhichPet.name, "_") [1]);
			string PetUuid = this.gfc.class_pd.getPetDetail (PetPos).getPetUuid ();
			UnityEngine.Debug.Log ("UUid" + PetUuid);
			
			// On page 17 a new six-slot uuid array is built for WaitRenewTeam. The slot to replace
			// defaults to the pet shown on the team page.
			int OptPlayer = this.gfc.mputs.ShowWhichPet;
			
			if (this.gfc.phm.checkIsTargetPage (17)) {
				// With ZeroOn, the slot becomes the first TeamPetID entry equal to "0"; if none
				// exists, the default slot stays. ZeroOn is then cleared.
				if (this.gfc.mpuls.ZeroOn) {
					for (int i=0; i<this.gfc.mputs.TeamPetID.Length; i++) { 
						if (this.gfc.mputs.TeamPetID [i] == "0") {
							OptPlayer = i;
							break;
						}
					}
					this.gfc.mpuls.ZeroOn = false;
				}
				string[] basedTeamUuid = new string[6];
				// Every other slot keeps its current pet's uuid, or "0" if empty. For TeamPetID
				// {a,0,b,0,0,0} with ZeroOn, slot 1 gets the new uuid and slots 3 to 5 stay "0".
				for (int i=0; i<basedTeamUuid.Length; i++) {
					if(i != OptPlayer){
						if(this.gfc.mputs.TeamPetID[i]!="0"){
							basedTeamUuid[i] = this.gfc.class_pd.getPetDetail(this.gfc.mputs.GenWhichPet[i]).getPetUuid();
						}else{
							basedTeamUuid[i] = "0";
						}
					}
					else{
						basedTeamUuid [i] = PetUuid;
						UnityEngine.Debug.Log ("hihi2");
					}
					UnityEngine.Debug.Log ("TeamUuid" + basedTeamUuid [i]);
				}
				StartCoroutine (this.gfc.ienum_action.WaitRenewTeam (basedTeamUuid));
			}
			if (this.gfc.phm.checkIsTargetPage (20)) {
				// On page 20 the chosen pet fills slot SelectedPet in mpuus's four parallel
				// arrays. getFeedExp is parsed with int.Parse, so a non-numeric value throws
				// before the page changes.
				this.gfc.mpuus.PetID [this.gfc.mpuus.SelectedPet] = this.gfc.class_pd.getPetDetail (PetPos).getPetID ();
				this.gfc.mpuus.PetUuid [this.gfc.mpuus.SelectedPet] = this.gfc.class_pd.getPetDetail (PetPos).getPetUuid ();
				this.gfc.mpuus.PetType [this.gfc.mpuus.SelectedPet] = this.gfc.class_pd.getPetDetail (PetPos).getIsFeed ();
				this.gfc.mpuus.PetFeedExp [this.gfc.mpuus.SelectedPet] = int.Parse (this.gfc.class_pd.getPetDetail (PetPos).getFeedExp ());
				
				this.gfc.phm.gotoPage (19, true);
				this.gfc.mpuus.assignDataToPage ();
			}
		}
	}
	
	public void PetDetailCloseBtn(){
		if (this.gfc.phm.checkNoSituation ()) {
			this.gfc.PetDetailPanel.SetActive (false);
		}
	}
	public void PetDetailBtn(GameObject BtnName){
		
		if (this.gfc.phm.checkNoSituation ()) {
			int PetPos=0;
			// On the team page the button number is a team position, mapped through GenWhichPet.
			// On pages 17 and 20 it is the pet index itself, and on any other page PetPos stays 0.
			int OptStr = int.Parse (SplitUtility.SplitString (BtnName.name, "_")[ 1]);
			
			if (this.gfc.phm.checkIsTargetPage ((int)PAGE_CONTROL_TAG.PAGE_TEAM)) {
				PetPos = this.gfc.mputs.GenWhichPet [OptStr];
			}
			else if (this.gfc.phm.checkIsTargetPage (17) || this.gfc.phm.checkIsTargetPage (20)) {
				
				PetPos = OptStr;
			}
			// A pet whose getIsFeed is true gets no detail panel.
			if (this.gfc.class_pd.getPetDetail (PetPos).getIsFeed () == false) {
				this.gfc.mpupdu.assignDataToPage (this.gfc.class_pd.getPetDetail(PetPos) );
				this.gfc.PetDetailPanel.SetActive (true);
			}
		}
	}

	public void CaravanBtn() {
		if (this.gfc.phm.checkNoSituation ()) {
			if (this.gfc.phm.checkIsTargetPage (16)) {
				UnityEngine.Debug.Log("gfc.mpues.Status" + this.gfc.mpues.Status);
				// Acts on the caravan chosen in CaravanDetailBtnClick. The id sent is the
				// zero-based SelectedCaravan plus one, so caravan 0 is sent as "1". Any status
				// outside these four cases does nothing.
				switch (this.gfc.mpues.Status) {
				case "START":
					StartCoroutine (this.gfc.ienum_action.WaitToCaravanCancel ((this.gfc.mpues.SelectedCaravan + 1).ToString ()));
					// RemainTime is zeroed and Cancel is set right after the cancel coroutine
					// starts.
					this.gfc.mpues.RemainTime [this.gfc.mpues.SelectedCaravan] = 0f;
					this.gfc.mpues.Cancel = true;
					break;
				case "SUCCESS":
					StartCoroutine (this.gfc.ienum_action.WaitToCaravanConfirm ((this.gfc.mpues.SelectedCaravan + 1).ToString ()));
					break;
				case "FAIL":
					StartCoroutine (this.gfc.ienum_action.WaitToCaravanConfirm ((this.gfc.mpues.SelectedCaravan + 1).ToString ()));
					break;
				case "FREE":
					StartCoroutine (this.gfc.ienum_action.WaitToCaravanStart (this.gfc.mpues.SelectedLoctionUuid, (this.gfc.mpues.SelectedCaravan + 1).ToString (), this.gfc.mpues.SelectedguardUuid));
					break;
				}
			}
		}
	}
	
	public void CaravanDetailBackBtn() {
		if (this.gfc.phm.checkNoSituation ()) {
			if (this.gfc.phm.checkIsTargetPage (16)) {
				// Returns to page 7. The caravan data is refreshed only when Status is not FREE,
				// but del2Record and genDetailUse run in every case.
				this.gfc.phm.gotoPage (7, false);
				if (this.gfc.mpues.Status != "FREE") {
					this.gfc.mpues.needUpdate = true;
					this.gfc.mpues.updateData ();
				}
				this.gfc.mpues.del2Record ();
				this.gfc.mpues.genDetailUse ();
			}
		}
	}
	
	
	
	public void CaravanDetailBtnClick(GameObject record) {
		if (this.gfc.phm.checkNoSituation ()) {
			if (this.gfc.phm.checkIsTargetPage (7)) {
				this.gfc.mpues.SelectedCaravan = int.Parse (SplitUtility.SplitString (record.name, "_") [1]);
				this.gfc.mpues.Status = this.gfc.class_cd.getCaravanTeamDetailList (int.Parse (SplitUtility.SplitString (record.name, "_") [1])).getStatus ();
				// A START caravan whose RemainTime has reached 0 or below is treated as SUCCESS.
				// For example, RemainTime 0 with START shows the "caravan_btnlabel_ok" label, and
				// a click then confirms rather than cancels.
				if (this.gfc.mpues.RemainTime [this.gfc.mpues.SelectedCaravan] <= 0f && this.gfc.mpues.Status == "START")
					this.gfc.mpues.Status = "SUCCESS";
				this.gfc.phm.gotoPage (16, false);
				
				switch (this.gfc.mpues.Status) {
				case "START":
					this.gfc.mpues.Caravan_BtnLabel.text = LanguageSetting.getString ("caravan_btnlabel_cancel");
					break;
				case "SUCCESS":
					this.gfc.mpues.Caravan_BtnLabel.text = LanguageSetting.getString ("caravan_btnlabel_ok");
					break;
				case "FAIL":
					this.gfc.mpues.Caravan_BtnLabel.text = LanguageSetting.getString ("caravan_btnlabel_ok");
					break;
				case "FREE":
					this.gfc.mpues.Caravan_BtnLabel.text = LanguageSetting.getString ("caravan_btnlabel_go");
					break;
				// Unknown statuses also get the ok label, although CaravanBtn does nothing for
				// them.
				default:
					this.gfc.mpues.Caravan_BtnLabel.text = LanguageSetting.getString ("caravan_btnlabel_ok");
					break;
				}
				// SetUpdetail is set last, after the page change and the label text.
				this.gfc.mpues.SetUpdetail = true;
			}
		}
	}

	public void UpgradeBtnClick() {
		if (this.gfc.phm.checkNoSituation ()) {
			if (this.gfc.phm.checkIsTargetPage (19)) {
				// Five "pet" material types are sent alongside mpuus.PetUuid, the array that
				// PetChangeBtn fills on page 20.
				string[] basedMaterialType = new string[] { "pet", "pet", "pet", "pet", "pet"};
				StartCoroutine (this.gfc.ienum_action.WaitToPetUpgrade (this.gfc.mpuus.SelectedPetUuid, basedMaterialType, this.gfc.mpuus.PetUuid));
			}
		}
	}

	public void EQUpgradePageBtn(GameObject BtnName) {
		if (this.gfc.phm.checkNoSituation ()) {
			int WhiEQ = int.Parse (SplitUtility.SplitString (BtnName.name, "_") [1]);
			this.gfc.mpuequgs.WhichEQ = WhiEQ;
			this.gfc.mpuequgs.updateData ();
		}
	}

	public void EQUpgradeBtn() {
		if (this.gfc.phm.checkNoSituation ()) {
			// UpgradeOn chooses between upgrade and evolve for the same SelectedEQUuid.
			if(this.gfc.mpuequgs.UpgradeOn){
				StartCoroutine (this.gfc.ienum_action.WaitToEQUpgrade (this.gfc.mpuequgs.SelectedEQUuid));
			}else{
				StartCoroutine (this.gfc.ienum_action.WaitToEQEvolve (this.gfc.mpuequgs.SelectedEQUuid));
			}
		}
	}

	public void PlanTeamBtn() {
		if (this.gfc.phm.checkNoSituation ()) {
			this.gfc.mpupts.updatePanelProcess ();
		}
	}
	
	public void PlanTeamOkBtn() {
		if (this.gfc.phm.checkNoSituation ()) {
			// Outside the tutorial, a team for which checkZero returns false is sorted, then
			// newPetUuID is sent. The panels are faded and unblocked only after the coroutine
			// starts.
			if (this.gfc.ScriptPanel.activeSelf == false) {
				if (this.gfc.mpupts.checkZero () == false) {
					this.gfc.mpupts.sortTeam ();
					
					StartCoroutine (this.gfc.ienum_action.WaitRenewTeam (this.gfc.mpupts.newPetUuID));
					this.gfc.phm.fadePanel (this.gfc.phm.FadeMiddlePanel, "out"); // 先pop訊息面版
					this.gfc.setBlockPanel (false); // 最上需關閉全遮蓋
				} else {
					this.gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString ("main_page_plan_team_ok_btn_clicked_no_char_inserted"));
				}
			}
			else{
				// With the script panel active, the same checkZero test gates advancing the script
				// instead of sending the team.
				if (this.gfc.mpupts.checkZero () == false){
					ScriptBlockPanelBtnClick();
				}else{
					this.gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString ("main_page_plan_team_ok_btn_clicked_no_char_inserted"));
				}
			}
		}
	}
	
	public void PlanTeamCloseBtn() {
		if (this.gfc.phm.checkNoSituation ()) {
			this.gfc.phm.gotoPage ((int)PAGE_CONTROL_TAG.PAGE_TEAM, true);
			this.gfc.phm.fadePanel (this.gfc.phm.FadeMiddlePanel, "out");
			this.gfc.setBlockPanel (false);
		}
	}
	
	public void TeamCharLeftBtn() {
		if (this.gfc.phm.checkNoSituation ()) {
			// The index wraps at both ends: with six entries, left from 0 gives 5 and right from 5
			// gives 0. The grid then centers on the child named "HeroButton_" plus that index.
			int ShowPage = this.gfc.mputs.ShowWhichPet;
			if (ShowPage - 1 >= 0)
				ShowPage--;
			else
				ShowPage = this.gfc.mputs.GenWhichPet.Length - 1;

			this.gfc.mputs.Grid2.CenterOn(this.gfc.mputs.Grid2.transform.FindChild("HeroButton_" + ShowPage));
		}
	}
	
	public void TeamCharRightBtn() {
		if (this.gfc.phm.checkNoSituation ()) {
			int ShowPage = this.gfc.mputs.ShowWhichPet;
			if (ShowPage + 1 < this.gfc.mputs.GenWhichPet.Length)
				ShowPage++;
			else
				ShowPage = 0;

			this.gfc.mputs.Grid2.CenterOn(this.gfc.mputs.Grid2.transform.FindChild("HeroButton_" + ShowPage));
		}
	}

	public void PetEvolveDataBtn(){
		if (this.gfc.phm.checkNoSituation ()) {
			if (this.gfc.phm.checkIsTargetPage ((int)PAGE_CONTROL_TAG.PAGE_TEAM)) {
				// Requests the evolve requirements of the pet currently shown on the team page,
				// resolved through GenWhichPet.
				StartCoroutine (this.gfc.ienum_action.WaitToPetEvolveNeedsItem (this.gfc.class_pd.getPetDetail (this.gfc.mputs.GenWhichPet [this.gfc.mputs.ShowWhichPet]).getPetUuid ()));
			}
		}
	}

	public void PetEvolveBtn(GameObject BtnName){
		if (this.gfc.phm.checkNoSituation ()) {
			int EvolveBtn = int.Parse (SplitUtility.SplitString (BtnName.name, "_") [1]);

			// The button number stored in btnNum is also what PetEvolveDownBtn reads to choose the
			// evolve data it shows.
			this.gfc.mpupes.btnNum = EvolveBtn;
			this.gfc.mpupes.updateData ();
		}
	}
	
	public void PetEvolveOkBtn() {
		if (this.gfc.phm.checkNoSituation ()) {
			StartCoroutine(this.gfc.ienum_action.WaitToPetEvolve(this.gfc.mpupes.PetUuid, this.gfc.mpupes.EvolveID));
        }
	}

	public void InfoPanelRecordBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(28)) {
			// Info rows carry their index in the third "_" part, not the second one that most rows
			// here use.
			this.gfc.mpuinfos.handleBehavior(record, int.Parse(SplitUtility.SplitString(record.name, "_")[2]));
		}
	}

	public void PvpPanelRecordBtnClick (GameObject record) {
		if (this.gfc.phm.checkNoSituation() && this.gfc.phm.checkIsTargetPage(29)) {
			this.gfc.mpupvps.battleRequest(record, int.Parse(SplitUtility.SplitString(record.name, "_")[1]));
		}
	}

	public void TransferDataPanelBackBtnClick () {
		// Acts only while TransferPanel is active.
		if (this.gfc.phm.checkNoSituation() && this.gfc.TransferPanel.activeSelf) {
			this.gfc.mputds.finish ();
		}
	}

	public void InnPanelCheckBtn () {
		if (this.gfc.phm.checkNoSituation () && this.gfc.phm.checkIsTargetPage(30)) {
			// The Inn buttons set Mode to 1, 2 or 3, and InnDetailBtn and InnBtn branch on that
			// value.
			this.gfc.mpuhs.Mode = 1;
			this.gfc.mpuhs.updatePanel ();
		}
	}
	public void InnPanelSellBtn (){
		if (this.gfc.phm.checkNoSituation () && this.gfc.phm.checkIsTargetPage(30)) {
			this.gfc.mpuhs.Mode = 2;
			this.gfc.mpuhs.updatePanel ();
		}
	}
	public void InnPanelCheckFeedBtn (){
		if (this.gfc.phm.checkNoSituation () && this.gfc.phm.checkIsTargetPage(30)) {
			this.gfc.mpuhs.Mode = 3;
			this.gfc.mpuhs.updatePanel ();
		}
	}
	
	public void AskPanelClose () {
		if (this.gfc.phm.checkNoSituation () && this.gfc.phm.checkIsTargetPage(31)) {
			this.gfc.mpuhs.finish ();
		}
	}
	
	public void AskPanelOKBtn () {
		if (this.gfc.phm.checkNoSituation () && this.gfc.phm.checkIsTargetPage(31)) {
			// The confirm key is stored and the ask panel is finished before the sell confirmation
			// dialog appears.
			this.gfc.phm.setWhichConfirmActionIsWaiting ("asking_need_to_sell_pet");
			this.gfc.mpuhs.finish ();
			this.gfc.phm.showPanel (false, false, false, true, LanguageSetting.getString ("SellUse_Ask"));
		}
	}

	public void InnDetailBtn(GameObject BtnName) {
		if (this.gfc.phm.checkNoSituation ()) {
			int PetPos=0;
			int OptStr = int.Parse (SplitUtility.SplitString (BtnName.name, "_")[ 1]);
			PetPos = OptStr;
		
			// Mode 1 shows the pet's detail panel. Modes 0 and 3 do nothing on a row click.
			switch(this.gfc.mpuhs.Mode){
			case 1:
				this.gfc.mpupdu.assignDataToPage (this.gfc.class_pd.getPetDetail(PetPos) );
				this.gfc.PetDetailPanel.SetActive (true);
				break;
			case 2:
				// In mode 2 an active "Block" child marks an unselected row. Clicking hides it and
				// increments SellPetCount, unless getTeam() is "1", which shows a notice instead.
				// Clicking a selected row restores Block and decrements the count.
				if(BtnName.transform.Find("Block").gameObject.activeSelf){
					if(this.gfc.class_pd.getPetDetail(PetPos).getTeam() != "1"){
						BtnName.transform.Find("Block").gameObject.SetActive(false);
						this.gfc.mpuhs.SellPetCount++;
					}else{
						this.gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString ("SellUse_SelectTeam"));
					}
				}else{
					BtnName.transform.Find("Block").gameObject.SetActive(true);
					this.gfc.mpuhs.SellPetCount--;
				}
				break;
			}
		}
	}

	public void InnBtn(GameObject target){
		// This handler runs without the checkNoSituation guard. Modes 1 and 3, and any button
		// other than "LButton" in mode 2, return to page 30 and reset Mode to 0.
		switch (this.gfc.mpuhs.Mode) {
		case 1:
			this.gfc.phm.gotoPage(30, true);
			this.gfc.mpuhs.Mode = 0;
			break;
		case 2:
			if (target.name.Equals ("LButton")) {
				// A sale needs at least one pet selected and not all of them. With PetCount 5, a
				// SellPetCount of 2 sells, 0 shows the SellZero notice, and 5 shows the
				// BlockSellAll notice.
				if (this.gfc.mpuhs.SellPetCount < this.gfc.mpuhs.PetCount) {
					if(this.gfc.mpuhs.SellPetCount >= 1){
						this.gfc.mpuhs.SentSellPet ();
					}else{
						this.gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString ("SellUse_SellZero"));
					}
				} else {
					this.gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString("SellUse_BlockSellAll"));
				}
			} else {
				this.gfc.phm.gotoPage(30, true);
				this.gfc.mpuhs.Mode = 0;
			}
			break;
		case 3:
			this.gfc.phm.gotoPage(30, true);
			this.gfc.mpuhs.Mode = 0;
			break;
		}
	}

	public void PetEvolveDetailBtn(GameObject BtnName){
		if (this.gfc.phm.checkNoSituation ()) {
			int PetPos = int.Parse (SplitUtility.SplitString (BtnName.name, "_")[ 1]);
			// Evolve-target data is looked up in class_pei by button number and shown in the
			// shared pet detail panel.
			this.gfc.mpupdu.assignDataToEvolvePage (this.gfc.class_pei.getPetData( PetPos) );
			this.gfc.PetDetailPanel.SetActive (true);
		}
	}
	
	public void PetEvolveUpBtn(){
		if (this.gfc.phm.checkNoSituation ()) {
			// The up button shows the current team pet; the down button shows the evolve data at
			// the btnNum that PetEvolveBtn stored.
			this.gfc.mpupdu.assignDataToPage (this.gfc.class_pd.getPetDetail( this.gfc.mputs.GenWhichPet[this.gfc.mputs.ShowWhichPet] ));
			this.gfc.PetDetailPanel.SetActive (true);
		}
	}
	
	public void PetEvolveDownBtn(){
		if (this.gfc.phm.checkNoSituation ()) {
			this.gfc.mpupdu.assignDataToEvolvePage (this.gfc.class_pei.getPetData( this.gfc.mpupes.btnNum) );
			this.gfc.PetDetailPanel.SetActive (true);
		}
	}
}
