using UnityEngine;
using System;

/// <summary>
/// Drives the main page scene: holds its panels, scripts and data stores, loads the player on
/// entry, acts on what the returning scene asks for, answers the confirm and alert boxes, and
/// switches panels each frame from phm.pageState.
/// </summary>
public class MainPageUseMainFlow : MonoBehaviour
{
	public PageHandleMaster phm;

	public GameObject BasePanel;
	public GameObject BlockPanel;
	public GameObject MaskPanel;
	public GameObject ScriptBlockPanel;
	public GameObject ScriptPanel;

	// One panel a page; the page numbers are in panelToggle.
	public GameObject MainFunctionPanel;
	public GameObject SystemPanel;
	public GameObject ShopPanel;
	public GameObject MailPanel;
	public GameObject MailWritePanel;
	public GameObject MailReadPanel;
	public GameObject EconPanel;
	public GameObject TeamPanel;
	public GameObject GiftBoxPanel;
	public GameObject FriendPanel;
	public GameObject DrawPanel;
	public GameObject DrawDetailPanel;
	public GameObject RankPanel;
	public GameObject MissionPanel;
	public GameObject MissionMapPanel;
	public GameObject EconDetailPanel;
	public GameObject ListPanel;
	public GameObject UpgradePanel;
	public GameObject ItemPanel;
	public GameObject EQUpgradePanel;
	public GameObject PetEvolvePanel;
	public GameObject PlanTeamPanel;
	public GameObject AchievementPanel;
	public GameObject AtlasPanel;
	public GameObject InfoPanel;
	public GameObject PvpPanel;
	public GameObject HotelPanel;
	public GameObject ShowAllPetPanel;

	// Pop-ups, shown by their own scripts.
	public GameObject AnnouncementPanel;
	public GameObject ChangeNamePanel;
	public GameObject GotItemPanel;
	public GameObject MissionDetailPanel;
	public GameObject PetDetailPanel;
	public GameObject RaidGotPanel;
	public GameObject TransferPanel;
	public GameObject VipPanel;

	public MainPageIEnumAction ienum_action;
	public MainPageRequestInterface req_interface;

	public MainPageUseAchievementShow mpuachieve;
	public MainPageUseAnnouncementShow mpuas;
	public MainPageUseAtlasShow mpuatlass;
	public MainPageUseButtonAction mpuba;
	public MainPageUseBaseDataShow mpubds;
	public MainPageUseChangeNameShow mpucns;
	public MainPageUseDrawShow mpudraws;
	public MainPageUseEQUpgradeShow mpuequgs;
	public MainPageUseEconShow mpues;
	public MainPageUseFriendListShow mpufls;
	public MainPageUseGiftBoxShow mpugbs;
	public MainPageUseHotelShow mpuhs;
	public MainPageUseInfoShow mpuinfos;
	public MainPageUseItemListShow mpuils;
	public MainPageUseListShow mpuls;
	public MainPageUseMailListShow mpumls;
	public MainPageUseMissionDetailShow mpumissionds;
	public MainPageUseMissionListShow mpumissionls;
	public MainPageUseMissionMapShow mpumissionms;
	public MainPageUsePetDetailShow mpupdu;
	public MainPageUsePetEvolveShow mpupes;
	public MainPageUsePlanTeamShow mpupts;
	public MainPageUsePopUpGiftMessageShow mpupugms;
	public MainPageUsePvpShow mpupvps;
	public MainPageUseRaidGotShow mpurgs;
	public MainPageUseRankShow mpurs;
	public MainPageUseShopShow mpushops;
	public MainPageUseSystemShow mpusystems;
	public MainPageUseTransferDataShow mputds;
	public MainPageUseTeamShow mputs;
	public MainPageUseTutorialShow mpututors;
	public MainPageUseUpgradeShow mpuus;
	public MainPageUseVipDetailShow mpuvds;

	// The stores exist before any script of the scene starts, since several fill them in Start.
	public AchievementData class_ach = new AchievementData();
	public Atlas class_atlas = new Atlas();
	public Caravan class_car = new Caravan();
	public CaravanTeamDetail class_cd = new CaravanTeamDetail();
	public DrawPoolList class_dpl = new DrawPoolList();
	public EquipmentData class_ed = new EquipmentData();
	public EQEvolveItem class_eqei = new EQEvolveItem();
	public Friend class_fd = new Friend();
	public GameInfo class_gi = new GameInfo();
	public GiftBox class_gb = new GiftBox();
	public ItemChest class_item = new ItemChest();
	public MailBox class_mb = new MailBox();
	public Map class_map = new Map();
	public Mission class_mission = new Mission();
	public PetData class_pd = new PetData();
	public PetEvolveItem class_pei = new PetEvolveItem();
	public PopUpMessage class_pum = new PopUpMessage();
	public Pvp class_pvp = new Pvp();
	public RandomFriend class_rndfd = new RandomFriend();
	public Rank class_rank = new Rank();
	public RevolveMessage class_rm = new RevolveMessage();
	public Shop class_shop = new Shop();
	public TeamData class_td = new TeamData();

	/// <summary>
	/// What the scene that loaded this one asked for: "" after login; from the battle
	/// "type_map_category_grid" (type tutor1, tutor2, story or vs); from the draw result
	/// "12_category_pool_poolTypeId" (12 is the draw detail page).
	/// </summary>
	private string extraDetail;

	#region Main Flow
	/// <summary>
	/// Finds the scene's scripts on this object before any of them starts.
	/// </summary>
	void Awake ()
	{
		ienum_action = GetComponent<MainPageIEnumAction>();
		req_interface = GetComponent<MainPageRequestInterface>();
		mpuachieve = GetComponent<MainPageUseAchievementShow>();
		mpuas = GetComponent<MainPageUseAnnouncementShow>();
		mpuatlass = GetComponent<MainPageUseAtlasShow>();
		mpuba = GetComponent<MainPageUseButtonAction>();
		mpubds = GetComponent<MainPageUseBaseDataShow>();
		mpucns = GetComponent<MainPageUseChangeNameShow>();
		mpudraws = GetComponent<MainPageUseDrawShow>();
		mpuequgs = GetComponent<MainPageUseEQUpgradeShow>();
		mpues = GetComponent<MainPageUseEconShow>();
		mpufls = GetComponent<MainPageUseFriendListShow>();
		mpugbs = GetComponent<MainPageUseGiftBoxShow>();
		mpuhs = GetComponent<MainPageUseHotelShow>();
		mpuinfos = GetComponent<MainPageUseInfoShow>();
		mpuils = GetComponent<MainPageUseItemListShow>();
		mpuls = GetComponent<MainPageUseListShow>();
		mpumls = GetComponent<MainPageUseMailListShow>();
		mpumissionds = GetComponent<MainPageUseMissionDetailShow>();
		mpumissionls = GetComponent<MainPageUseMissionListShow>();
		mpumissionms = GetComponent<MainPageUseMissionMapShow>();
		mpupdu = GetComponent<MainPageUsePetDetailShow>();
		mpupes = GetComponent<MainPageUsePetEvolveShow>();
		mpupts = GetComponent<MainPageUsePlanTeamShow>();
		mpupugms = GetComponent<MainPageUsePopUpGiftMessageShow>();
		mpupvps = GetComponent<MainPageUsePvpShow>();
		mpurgs = GetComponent<MainPageUseRaidGotShow>();
		mpurs = GetComponent<MainPageUseRankShow>();
		mpushops = GetComponent<MainPageUseShopShow>();
		mpusystems = GetComponent<MainPageUseSystemShow>();
		mputds = GetComponent<MainPageUseTransferDataShow>();
		mputs = GetComponent<MainPageUseTeamShow>();
		mpututors = GetComponent<MainPageUseTutorialShow>();
		mpuus = GetComponent<MainPageUseUpgradeShow>();
		mpuvds = GetComponent<MainPageUseVipDetailShow>();
	}

	void Start ()
	{
		extraDetail = Master.sfm.getStageExtraDetail ();
		SoundSetting.setupBGM ();
		phm.setAlertWaitingFunction (this.afterAlert);
		phm.launchFadeCoverPanel ();
		StartCoroutine (enterMainPage ());
	}

	/// <summary>
	/// The player is loaded first; the page the returning scene asks for opens after it.
	/// </summary>
	private System.Collections.IEnumerator enterMainPage ()
	{
		yield return StartCoroutine (ienum_action.WaitToGetPlayerInfo ());
		string[] back = SplitUtility.SplitString (extraDetail, "_");
		if (back.Length < 4)
			yield break;
		switch (back [0]) {
		case "tutor1":
			mpututors.init (1);
			break;
		case "tutor2":
			mpututors.init (2);
			break;
		case "story":
			mpumissionls.updateData (int.Parse (back [2]), back [1] + "_" + back [3]);
			break;
		case "vs":
			// The detail does not tell a ranked challenge from the arena's: the challenge ranking,
			// where both show the new score, is reopened.
			mpurs.updateData (2);
			break;
		case "12":
			mpudraws.updateData (int.Parse (back [1]), true, int.Parse (back [2]), back [3]);
			break;
		}
	}

	void Update ()
	{
		this.waitResponse ();
		this.panelToggle ();
	}

	/// <summary>
	/// Called once the login answer is in: the home page opens and the queued pop-up messages
	/// follow one another.
	/// </summary>
	public void updatePanel ()
	{
		if (phm.checkIsTargetPage (0))
			phm.gotoPage (1, false);
		showPopUpMessage ();
	}

	/// <summary>
	/// Shows the next queued pop-up message; with none left the block over the page is lifted.
	/// </summary>
	public void showPopUpMessage ()
	{
		if (class_pum.getPopUpMessageListLength () > 0) {
			mpupugms.init ();
		} else {
			setBlockPanel (false);
		}
	}

	public void setBlockPanel (bool on)
	{
		BlockPanel.SetActive (on);
	}

	/// <summary>
	/// The bottom bar's buttons, hidden while a mail is read or written.
	/// </summary>
	public void BaseButtonToggle (bool on)
	{
		BasePanel.transform.Find ("BottomPanel").gameObject.SetActive (on);
	}

	/// <summary>
	/// Consumes one Yes or No from the confirm dialog, as the login scene does.
	/// </summary>
	private void waitResponse ()
	{
		if (!phm.startToWaitResponse || !(phm.confirmYesClicked || phm.confirmNoClicked))
			return;
		bool yes = phm.confirmYesClicked;
		phm.confirmNoClicked = false;
		phm.confirmYesClicked = false;
		phm.startToWaitResponse = false;
		string action = phm.whichConfirmActionIsWaiting;
		phm.setWhichConfirmActionIsWaiting (string.Empty);
		phm.showPanel (false, false, false, false, string.Empty);
		if (!yes)
			return;
		switch (action) {
		case "shop_asking_confirm":
			StartCoroutine (ienum_action.WaitToPurchaseInGameItem (mpushops.tmpItemId));
			break;
		case "mail_delete_all":
			StartCoroutine (ienum_action.WaitToMailDelete (true));
			break;
		case "giftbox_delete_all":
			// Take all applies to the tab shown, so the tab goes with it.
			StartCoroutine (ienum_action.WaitToTakeGift ("All" + mpugbs.category));
			break;
		case "friend_deleting_fd":
			StartCoroutine (ienum_action.WaitToFriendDelete (class_fd.getWaitingForDelIndex (), class_fd.getWaitingForDelRecordID ()));
			break;
		case "asking_need_to_sell_pet":
			StartCoroutine (ienum_action.WaitToSell (mpuhs.Type, mpuhs.Uuid));
			break;
		case "quit_game":
			Application.Quit ();
			break;
		case "asking_need_to_buy_stamina":
			mpumissionds.finish ();
			mpushops.updateData ();
			break;
		}
	}

	/// <summary>
	/// Closing an alert that a request left waiting refreshes the page the request changed.
	/// </summary>
	private void afterAlert ()
	{
		switch (phm.whichAlertActionIsWaiting) {
		case "after_team_renew":
		case "after_eq_renew":
		case "after_pet_upgrade":
		case "after_pet_evolve":
			mputs.updateData ();
			break;
		case "after_fd_request":
			mpufls.updateData ();
			break;
		case "after_got_achieve_gift":
			mpuachieve.updatePanel (mpuachieve.category);
			break;
		case "after_used_item":
			mpuils.updateAllAfterPurchase ();
			break;
		}
	}

	private void panelToggle ()
	{
		pageOnOff (MainFunctionPanel, 1);
		pageOnOff (SystemPanel, 2);
		pageOnOff (ShopPanel, 3);
		pageOnOff (MailPanel, 4);
		pageOnOff (MailWritePanel, 5);
		pageOnOff (MailReadPanel, 6);
		pageOnOff (EconPanel, 7);
		pageOnOff (TeamPanel, 8, 24);
		pageOnOff (GiftBoxPanel, 9);
		pageOnOff (FriendPanel, 10);
		pageOnOff (DrawPanel, 11);
		phm.checkPanelOnOff (DrawDetailPanel, phm.pageState == 12, mpudraws.DrawDetailPanelDel, null);
		pageOnOff (RankPanel, 13);
		pageOnOff (MissionPanel, 14);
		pageOnOff (MissionMapPanel, 15);
		pageOnOff (EconDetailPanel, 16);
		pageOnOff (ListPanel, 17, 18, 20, 25);
		pageOnOff (UpgradePanel, 19);
		pageOnOff (ItemPanel, 21);
		pageOnOff (EQUpgradePanel, 22);
		pageOnOff (PetEvolvePanel, 23);
		pageOnOff (PlanTeamPanel, 24);
		pageOnOff (AchievementPanel, 26);
		pageOnOff (AtlasPanel, 27);
		pageOnOff (InfoPanel, 28);
		pageOnOff (PvpPanel, 29);
		pageOnOff (HotelPanel, 30);
		pageOnOff (ShowAllPetPanel, 31);
	}

	private void pageOnOff (GameObject panel, params int[] pages)
	{
		phm.checkPanelOnOff (panel, Array.IndexOf (pages, phm.pageState) >= 0, null, null);
	}
	#endregion
}
