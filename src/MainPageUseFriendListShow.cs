/*
 * Shows the friend panel with two tabs: category 0 lists friends and pending requests, and
 * category 1 lists suggested players. updatePanel sets the tab and rebuilds the panel: it clears
 * the rows, refreshes the tab labels and footer, then either has RecordGenerator create one row
 * per record with applyDataToRecord filling each, or shows an empty notice, and finally goes to
 * page 10. setScrollViewStayPos lets the next non-empty rebuild keep the scroll position. The
 * input helpers format the typed player id with StringUtility and check that it has nine digits.
 */
using System;
using System.Collections;
using UnityEngine;

public class MainPageUseFriendListShow : MonoBehaviour
{
    public MainPageUseMainFlow gfc;

    public GameObject recordSeed;

    public GameObject targetPanel;

    public Vector2 ScrollViewOriginalPos;

    public int fadeAvailableQuan = 5;

    /// <summary>
    /// -1 until updatePanel runs; 0 selects the friend list and 1 selects suggestions, and any
    /// other value leads to the empty-list branch.
    /// </summary>
    public int category;

    public int recordSeedHeight = 150;

    /// <summary>
    /// Passed to RecordGenerator as its reposition flag; setScrollViewStayPos turns it off, and it
    /// is turned back on only after a non-empty rebuild.
    /// </summary>
    private bool needReposition;

    // Use this for initialization
    private void Start()
    {
        this.gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
        this.targetPanel = this.gfc.FriendPanel;
        this.ScrollViewOriginalPos = this.targetPanel.transform.Find("Scroll View").localPosition;
        this.category = -1;
        this.needReposition = true;
    }

    public void updateData()
    {
        StartCoroutine(this.gfc.ienum_action.WaitToGetFriendList());
    }

    public void updatePanel(int _category = 0)
    {
        this.category = _category;
        this.updatePanelProcess();
    }

    public void setScrollViewStayPos()
    {
        this.needReposition = false;
    }

    private void updatePanelProcess()
    {

        this.gfc.phm.showPanel(false, false, true, false, String.Empty);

        // delRecord runs up to its yield at once, so old rows are gone before new ones are
        // generated.
        StartCoroutine(delRecord());
        this.customTagEnableHandler();
        this.applyDataToPanel();

        // Both lists share applyDataToRecord, which reads category to pick its data source.
        if (this.category == 0 && this.gfc.class_fd.getFriendListLength() > 0)
        {
            StartCoroutine(this.gfc.phm.RecordGenerator(
                this.recordSeed, this.targetPanel, this.ScrollViewOriginalPos,
                this.gfc.class_fd.getFriendListLength(),
                this.applyDataToRecord, true,
                this.fadeAvailableQuan, "right", this.recordSeedHeight, true, this.needReposition, 1,200));
            this.emptyRecordAlert(false);
            // The stay-in-place request applies to one rebuild only; the empty branch leaves it
            // set for the next one.
            this.needReposition = true;
            updateFinish();
        }
        else if (this.category == 1 && this.gfc.class_rndfd.getRandomFriendListLength() > 0)
        {
            StartCoroutine(this.gfc.phm.RecordGenerator(
                this.recordSeed, this.targetPanel, this.ScrollViewOriginalPos,
                this.gfc.class_rndfd.getRandomFriendListLength(),
                this.applyDataToRecord, true,
                this.fadeAvailableQuan, "right", this.recordSeedHeight, true, this.needReposition, 1,200));
            this.emptyRecordAlert(false);
            this.needReposition = true;
            updateFinish();
        }
        else
        {
            // updateFinish hides every panel first, so the no-record message shown afterwards
            // stays visible on page 10.
            this.emptyRecordAlert(true);
            updateFinish();
            this.gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("friend_retrieve_no_record"));
        }
    }

    private void updateFinish()
    {
        this.gfc.phm.showPanel(false, false, false, false, String.Empty);
        this.gfc.phm.gotoPage(10, true);
    }

    public void applyDataToRecord(Int32 count, GameObject tmp)
    {
        if (this.category == 0)
        {
            FriendRecord dataSource = this.gfc.class_fd.getFriendList(count);

            tmp.transform.Find("DisplayTitleLabel").GetComponent<UILabel>().text = dataSource.getUserName();
            tmp.transform.Find("DisplayDesc").GetComponent<UILabel>().text = dataSource.getBattlePower(true);
            StartCoroutine(LoadWWWUtility.loadImg("icon_hero/" + dataSource.getUserIcon(), tmp.transform.Find("PlayerIcon").GetComponent<UITexture>()));

            // Status "0" gets reject and accept buttons plus a red background; "1" gets write and
            // delete; "2" gets delete only, with a waiting note and the red background. Any other
            // status leaves the cloned row unchanged.
            if (dataSource.getStatus().Equals("0"))
            {//waiting accept
                this.controlBtnOfRecord(tmp, true, true, false, false, false, false);
                this.changeBgColorOfWaitingAcceptRecord(tmp);
            }
            else if (dataSource.getStatus().Equals("1"))
            {//friend
                this.controlBtnOfRecord(tmp, false, false, true, true, false, false);
            }
            else if (dataSource.getStatus().Equals("2"))
            {//waiting for player response == your friend but his waitingaccept record
                this.controlBtnOfRecord(tmp, false, false, false, true, false, true, LanguageSetting.getString("friend_waiting_for_accept"));
                this.changeBgColorOfWaitingAcceptRecord(tmp);
            }
        }
        else if (this.category == 1)
        {
            RandomFriendRecord dataSource = this.gfc.class_rndfd.getRandomFriendList(count);
            tmp.transform.Find("DisplayTitleLabel").GetComponent<UILabel>().text = dataSource.getUserName();
            tmp.transform.Find("DisplayDesc").GetComponent<UILabel>().text = dataSource.getBattlePower(true);
            StartCoroutine(LoadWWWUtility.loadImg("icon_hero/" + dataSource.getUserIcon(), tmp.transform.Find("PlayerIcon").GetComponent<UITexture>()));
            // Suggested players only get the send-request button, and their label is cleared.
            this.controlBtnOfRecord(tmp, false, false, false, false, true, false);
        }
    }

    /// <summary>
    /// Shows exactly the buttons whose flags are true and writes content to the row label, so the
    /// default "" clears it.
    /// </summary>
    private void controlBtnOfRecord(GameObject tmp, bool reject, bool accept, bool write, bool del, bool sdrequest, bool waitingforaccept, String content = "")
    {
        tmp.transform.Find("FriendRejectBtn").gameObject.SetActive(reject);
        tmp.transform.Find("FriendAcceptBtn").gameObject.SetActive(accept);
        tmp.transform.Find("FriendWriteBtn").gameObject.SetActive(write);
        tmp.transform.Find("FriendDelBtn").gameObject.SetActive(del);
        tmp.transform.Find("FriendSendRequestBtn").gameObject.SetActive(sdrequest);
        tmp.transform.Find("Label").GetComponent<UILabel>().text = content;
    }

    private void applyDataToPanel()
    {
        // The footer shows the friend count over the limit, with pending requests in brackets when
        // there are any: 12 friends, a limit of 50 and 3 waiting give "12/50 (3)".
        this.targetPanel.transform.Find("BottomSprite/QuanLabel").GetComponent<UILabel>().text = this.gfc.class_fd.getFriendListLength() + "/" + DataMaster.PlayerData.getFriendLimit();
        this.targetPanel.transform.Find("BottomSprite/QuanLabel").GetComponent<UILabel>().text += this.gfc.class_fd.getWaitingAcceptRecordCount() > 0 ? " (" + this.gfc.class_fd.getWaitingAcceptRecordCount() + ")" : String.Empty;
        this.targetPanel.transform.Find("BottomSprite/YourIdLabel").GetComponent<UILabel>().text = StringUtility.addHypenEvery3Digit(DataMaster.ID, true);
        this.targetPanel.transform.Find("BottomSprite/YourIdTitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("friend_your_id_title");
        // The default text goes into both the visible label and the UIInput value so the two stay
        // equal.
        this.clearInput(LanguageSetting.getString("friend_input_default_word"));
    }

    private void clearInput(String defaultWords)
    {
        this.targetPanel.transform.Find("Input/Label").GetComponent<UILabel>().text = defaultWords;
        this.targetPanel.transform.Find("Input").GetComponent<UIInput>().value = defaultWords;
    }

    //Change background colour - Red
    private void changeBgColorOfWaitingAcceptRecord(GameObject tmp)
    {
        tmp.transform.Find("Background").GetComponent<UISprite>().color = new Color32(229, 77, 77, 255);
    }

    private void customTagEnableHandler()
    {
        this.gfc.phm.TagHandle(this.targetPanel, new string[] { LanguageSetting.getString("main_page_tag_fd_list"), LanguageSetting.getString("main_page_tag_suggest_fd") }, this.category);
    }

    //for only show the record of the page which using
    public IEnumerator delRecord()
    {
        // While page 5 is current the rows are kept; otherwise each row's icon texture is
        // destroyed before the row, since destroying a GameObject does not free a texture assigned
        // to it.
        if (!this.gfc.phm.checkIsTargetPage(5))
        {
            Transform target = this.targetPanel.transform.Find("Scroll View/Grid");

            for (int child = 0; child < target.childCount; child++)
            {
                UITexture temp = target.GetChild(child).Find("PlayerIcon").GetComponent<UITexture>();
                UnityEngine.Object.Destroy(temp.mainTexture);
                temp.mainTexture = null;
                UnityEngine.Object.Destroy(target.GetChild(child).gameObject);
            }
        }
        yield return null;
    }

    private void emptyRecordAlert(Boolean enable)
    {
        this.targetPanel.transform.Find("EmptyAlertLabel").GetComponent<UILabel>().text = enable ? LanguageSetting.getString("friend_retrieve_no_record") : String.Empty;
        // The vertical scrollbar is hidden when the list is empty and shown again when it has
        // rows.
        this.targetPanel.transform.Find("Scroll View").GetComponent<UIScrollView>().verticalScrollBar.alpha = enable ? 0 : 1;
    }

    public void inputOnChange_HandlingAddHypen(GameObject target)
    {
        UILabel inputLabel = target.transform.Find("Label").GetComponent<UILabel>();
        UIInput input = target.GetComponent<UIInput>();

        // Hyphens are stripped before the integer check, so text that is already formatted is
        // formatted again from its digits alone; empty text and text that is not a number are left
        // untouched.
        if (!inputLabel.text.Equals(string.Empty) && StringUtility.IsInt(inputLabel.text.Replace("-", string.Empty)))
        {
            inputLabel.text = StringUtility.addHypenEvery3Digit(inputLabel.text.Replace("-", string.Empty), true);
            input.value = StringUtility.addHypenEvery3Digit(inputLabel.text.Replace("-", string.Empty), true);
        }
    }

    public Boolean checkInputShowIdVaild()
    {
        UILabel inputLabel = this.targetPanel.transform.Find("Input/Label").GetComponent<UILabel>();
        // Valid only when the text without hyphens is an integer exactly 9 characters long, as
        // checked by StringUtility.IsInt.
        if (StringUtility.IsInt(inputLabel.text.Replace("-", string.Empty)) && inputLabel.text.Replace("-", string.Empty).Length == 9)
        {
            return true;
        }

        return false;
    }

    public string getInputShowId()
    {
        UILabel inputLabel = this.targetPanel.transform.Find("Input/Label").GetComponent<UILabel>();
        // Returns the id with the display hyphens removed, reading the label rather than the
        // UIInput value.
        return inputLabel.text.Replace("-", string.Empty);
    }
}
