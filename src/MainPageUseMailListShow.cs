/*
 * Builds the mail list from the gfc.class_mb mailbox, tracks which mails have been read, keeps the
 * new-mail badge on MailBtn up to date, and fills the read and write panels. updatePanel clears
 * and rebuilds the rows, and each row is checked against the read-ID list loaded through
 * LoadExternalDataUtility. Opening an unread mail marks it read, saves the mailbox and lowers the
 * new count. MailWritePanelInput fills the write panel, and MailWriteProcessSend checks it before
 * the send coroutine starts. Start must run first to set gfc, targetPanel and the saved scroll
 * position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPageUseMailListShow : MonoBehaviour {
	public MainPageUseMainFlow gfc;
	public GameObject recordSeed ;
	public GameObject targetPanel ;
	public GameObject MailBtn ;
	public Vector2 ScrollViewOriginalPos;
	/// <summary>
	/// Passed to RecordGenerator. setScrollViewStayPos clears it for the next rebuild only, because
	/// a rebuild that produces rows sets it back to true; with an empty mailbox it stays false.
	/// </summary>
	bool needReposition ;

	/// <summary>
	/// Chooses the friend-list tag set on the write panel, and lets delRecord clear the friend list
	/// rows.
	/// </summary>
	public bool friendWriteMailMode ;

	/// <summary>
	/// Makes the next delRecord clear the rows whatever the page history; delRecord resets it.
	/// </summary>
	public bool forceDel ;

	public int recordSeedHeight = 155 ;
	public int fadeAvailableQuan = 5 ;

	void Start(){
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.MailPanel ;
		ScrollViewOriginalPos = (Vector2)targetPanel.transform.Find("Scroll View").localPosition ;
		needReposition = true ;
		friendWriteMailMode = false ;
		forceDel = false ;
	}

	public void setScrollViewStayPos(){
		needReposition = false ;
	}

	public void updatePanel(){
		updatePanelProcess() ;
	}

	void updatePanelProcess(){

		gfc.phm.showPanel(false, false, true, false, string.Empty) ;
		// All three write inputs are blanked. The read-ID list is then reloaded from storage
		// before rows are built, because each row that finds its ID removes that ID from the list.
		MailWritePanelInput() ;
		StartCoroutine(delRecord()) ;
		gfc.class_mb.initMailReadList( LoadExternalDataUtility.getReadMailRecordId() ) ;
		gfc.phm.TagHandle(targetPanel, new string[]{ LanguageSetting.getString("main_page_tag_all_mail"), LanguageSetting.getString("main_page_tag_write_mail") }, 0) ;
		if (gfc.class_mb.getMailBoxListLength () > 0) {
			StartCoroutine(gfc.phm.RecordGenerator(recordSeed, targetPanel, ScrollViewOriginalPos, gfc.class_mb.getMailBoxListLength(), applyDataToRecord, true, fadeAvailableQuan, "right", recordSeedHeight, true, needReposition, 1, 200)) ;
			emptyRecordAlert(false) ;
			needReposition = true ;
		} else {
			emptyRecordAlert(true) ;
		}
		
		gfc.phm.showPanel(false, false, false, false, string.Empty) ;
		gfc.BaseButtonToggle(true) ;
		gfc.phm.gotoPage(4, true) ;
	}

	void applyDataToRecord(int count, GameObject tmp){
		MailRecord tmpPD_Data = gfc.class_mb.getMailBoxList(count);
		changeDataField( tmp, tmpPD_Data,
		                tmpPD_Data.getRecordID(), tmpPD_Data.getSenderShowID(), tmpPD_Data.getSenderName(), 
		                tmpPD_Data.getTitle(), tmpPD_Data.getCreateDate()
		               ) ;
	}
	
	private void changeDataField(GameObject tmp, MailRecord dataSource, 
	                             						string _RecordID, string _SenderShowID, string _SenderName,
	                             						string _Title, string _CreateDate)
	{
		tmp.transform.Find("DisplayHeader").GetComponent<UILabel>().text = _Title;
		// A sender show ID of "0" puts the name in NGUI green colour markup and disables reply;
		// any other ID shows the plain name. The line begins with the age of the create date,
		// parsed with the given format.
		tmp.transform.Find("DisplayDesc").GetComponent<UILabel>().text = ConverterUtility.getHowManyDaysAgo(_CreateDate, "yyyy-MM-dd HH:mm:ss") + 
																		(_SenderShowID.Equals("0") ? " " + "[00ff00]" + _SenderName + "[-]" : " " + _SenderName) ;
		tmp.transform.Find("ReplyButton").GetComponent<UIButton>().isEnabled = _SenderShowID.Equals("0") ? false : true ;

		// The first stored read ID equal to this record marks it read and hides its new sprite.
		// That ID is then removed from the in-memory list, so later rows search a shorter list.
		for( int i=0; i<gfc.class_mb.getMailReadListLength(); i++ ){
			if (gfc.class_mb.getMailReadList(i).Equals(_RecordID)) {
				dataSource.setHasRead() ;
				tmp.transform.Find("MainStatusNewSprite").GetComponent<UISprite>().enabled = false ;
				gfc.class_mb.removeMailReadRecord(i) ;
				break ;
			}
		}
	}
	
	public IEnumerator delRecord(){
		// Rows are destroyed only when forced, or when the previous page was 4 and the current
		// page is neither 5 nor 6; otherwise the old rows stay.
		if (forceDel || ((gfc.phm.checkIsTargetPrevPage(4)) && (!(gfc.phm.checkIsTargetPage(6)) ) && (!(gfc.phm.checkIsTargetPage(5))))) {
			forceDel = false ;
			Transform target = targetPanel.transform.Find("Scroll View/Grid") ;
			for (int child = 0; child < target.childCount; child++) {
				Destroy (target.GetChild (child).gameObject);
			}
		}
		// In friend write mode, unless the previous page was 10, the mode ends and the friend list
		// rows are cleared too.
		if ( ( ! (gfc.phm.checkIsTargetPrevPage(10)) ) && friendWriteMailMode ){
			friendWriteMailMode = false ;
			StartCoroutine(gfc.mpufls.delRecord()) ;
		}
		
		yield return null ;
	}

	public void countNumberOfNewMail(){

		gfc.class_mb.initMailReadList( LoadExternalDataUtility.getReadMailRecordId() ) ;
		List<string> tmpList = gfc.class_mb.getMailReadWholeList () ;
		int readCount = 0 ;

		for (int i=0; i<gfc.class_mb.getMailBoxListLength(); i++) {
			for( int j=0; j<tmpList.Count; j++ ){
				// A mail whose record ID is among the stored read IDs is read; read IDs of deleted
				// mails match nothing. The list is the stored one, so it is left as it is: for
				// example 10 mails with 3 of them read give 7.
				if ((gfc.class_mb.getMailBoxList(i)).getRecordID().Equals(tmpList[j])) {
					readCount ++ ;
					break ;
				}
			}
		}
		// Mails with no stored read ID count as new, and the badge is then refreshed.
		gfc.class_mb.setNumberOfNewMail(gfc.class_mb.getMailBoxListLength() - readCount) ;
		displayNewMailNotification() ;
	}

	/// <summary>
	/// With del_all_mail false, records must be given, since the default null throws on Length.
	/// Each entry is passed in order to removeMailBoxList. In either case gfc.mpumls then rebuilds.
	/// </summary>
	public void updateLocalDatabase(bool del_all_mail, int[] records = null)
	{
		if( ! del_all_mail ){
			for( int i=0; i<records.Length; i++ ){
				gfc.class_mb.removeMailBoxList(records[i]) ;
			}
		} else {
			gfc.class_mb.clearMailBoxList();
		}
		gfc.mpumls.updatePanel() ;
	}

	public void displayNewMailNotification(){
		// The badge is fully visible when the count is above zero and transparent otherwise.
		MailBtn.transform.Find ("NewSprite").GetComponent<UISprite>().alpha = gfc.class_mb.getNumberOfNewMail (false) > 0 ? 1 : 0 ;
		MailBtn.transform.Find ("NewSprite/Label").GetComponent<UILabel>().text = gfc.class_mb.getNumberOfNewMail (true).ToString() ;
	}

	public void MailReadPanelDataApply(GameObject record, int count){
		gfc.BaseButtonToggle(false) ;
		gfc.phm.TagHandle(gfc.MailReadPanel, new string[]{ LanguageSetting.getString("main_page_tag_all_mail") }, 0) ;
		MailRecord tmpMR = gfc.class_mb.getMailBoxList(count);

		//計算有無已讀的通知
		if (!tmpMR.getHasRead ()) {
			// Only the first opening of an unread mail changes state: the mail is marked read, its
			// row dot is hidden, the whole mailbox is saved, the new count drops by one and the
			// badge is refreshed.
			tmpMR.setHasRead();
			record.transform.Find("MainStatusNewSprite").GetComponent<UISprite>().enabled = false ;
			SaveAndLoadUtility.SaveAll(gfc.class_mb.outputRecordSave()) ;
			gfc.class_mb.reduceNumberOfNewMail() ;
			displayNewMailNotification() ;
		}

		gfc.MailReadPanel.transform.Find("TitleLabel").GetComponent<UILabel>().text = tmpMR.getTitle();
		// With show ID "0", only the green name is shown; otherwise the name is followed by the
		// show ID formatted with addHypenEvery3Digit.
		gfc.MailReadPanel.transform.Find("SenderLabel").GetComponent<UILabel>().text = (tmpMR.getSenderShowID().Equals("0") ? "[00ff00]" + tmpMR.getSenderName() + "[-]" : tmpMR.getSenderName() + " (" + StringUtility.addHypenEvery3Digit(tmpMR.getSenderShowID(), true) + ")") ;
		// The create and expire dates follow a blank line, in grey NGUI colour markup.
		gfc.MailReadPanel.transform.Find("ContentLabel").GetComponent<UILabel>().text = tmpMR.getContent() + "\n\n[AAAAAA]" + tmpMR.getCreateDate()
																						+ "\n" + tmpMR.getExpireDate() + "[-]";
		gfc.phm.gotoPage(6, false) ;
	}

	public void MailWritePanelDataApply(GameObject record = null, int count = 0, string showid = ""){
		gfc.BaseButtonToggle(false) ;
		if (friendWriteMailMode) {
			gfc.phm.TagHandle(gfc.MailWritePanel, new string[]{ LanguageSetting.getString("main_page_tag_fd_list"), LanguageSetting.getString("main_page_tag_write_mail") }, 1) ;
		} else {
			gfc.phm.TagHandle(gfc.MailWritePanel, new string[]{ LanguageSetting.getString("main_page_tag_all_mail"), LanguageSetting.getString("main_page_tag_write_mail") }, 1) ;
		}

		//有按下回覆時直接帶入回覆者ID
		if (record != null) {
			// A reply sets the receiver to the mail's sender show ID and prefixes the mail's
			// title. A bare showid fills only the receiver. With neither, the inputs keep their
			// current values.
			MailRecord tmpMR = gfc.class_mb.getMailBoxList (count);
			MailWritePanelInput(tmpMR.getSenderShowID(), LanguageSetting.getString("mail_write_reply_title_header") + tmpMR.getTitle());
		} else if (!showid.Equals(string.Empty)) {
			MailWritePanelInput(showid);
		}
		
		gfc.phm.gotoPage(5, true) ;
	}

	/// <summary>
	/// Sets both the displayed label and the UIInput value so they match, because
	/// MailWriteProcessSend reads the label. Calling it with no arguments blanks all three fields.
	/// </summary>
	public void MailWritePanelInput(string receiver = "", string title = "", string content = ""){
		gfc.MailWritePanel.transform.Find("SenderInput/Label").GetComponent<UILabel>().text = receiver;
		gfc.MailWritePanel.transform.Find("TitleInput/Label").GetComponent<UILabel>().text = title;
		gfc.MailWritePanel.transform.Find("ContentInput/Label").GetComponent<UILabel>().text = content;
		gfc.MailWritePanel.transform.Find("SenderInput").GetComponent <UIInput> ().value = receiver;
		gfc.MailWritePanel.transform.Find("TitleInput").GetComponent <UIInput> ().value = title;
		gfc.MailWritePanel.transform.Find("ContentInput").GetComponent <UIInput> ().value = content;
	}

	public void MailWriteProcessSend(){
		// The checks stop at the first failure, and each failure shows an alert: any field empty
		// after Trim, a receiver that StringUtility.IsInt rejects, or a receiver equal to
		// DataMaster.ID. For example, " 123 " is checked as "123".
		string sender = gfc.MailWritePanel.transform.Find("SenderInput/Label").GetComponent<UILabel>().text.Trim() ;
		string title = gfc.MailWritePanel.transform.Find("TitleInput/Label").GetComponent<UILabel>().text.Trim() ;
		string content = gfc.MailWritePanel.transform.Find("ContentInput/Label").GetComponent<UILabel>().text.Trim() ;
		if (sender.Equals (string.Empty) || title.Equals (string.Empty) || content.Equals (string.Empty)) {
			gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("mail_write_reply_send_check_is_null")) ;
		} else if (!StringUtility.IsInt (sender)) {
			gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("mail_write_reply_send_check_sendfield_isnt_int")) ;
		} else if (sender.Equals(DataMaster.ID)) {
			gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("mail_write_reply_send_check_send_to_self_alert")) ;
		} else {
			StartCoroutine(gfc.ienum_action.WaitToMailWriteSend(sender, title, content)) ;
		}
	}

	private void emptyRecordAlert(bool enable){
		// An empty list shows the no-record text and hides the vertical scroll bar; a list with
		// rows clears the text and shows the bar.
		targetPanel.transform.Find ("EmptyAlertLabel").GetComponent<UILabel> ().text = (enable ? LanguageSetting.getString("mail_retrieve_no_record") : string.Empty) ;
		targetPanel.transform.Find ("Scroll View").GetComponent<UIScrollView> ().verticalScrollBar.alpha = (enable ? 0 : 1) ;
	}
}
