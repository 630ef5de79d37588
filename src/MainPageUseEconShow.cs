/*
 * Drives the caravan screen and its destination detail screen. Start binds to the panels held by
 * the flow controller and localizes the detail labels. updatePanel clears old rows, zeroes the
 * countdowns, then has RecordGenerator build one row per caravan team and one per merchant
 * destination, with applyDataToRecord and applyDataToRecord2 filling each row. While page 7 or 16
 * is showing, Update keeps the detail labels in step with the centered destination, counts down
 * the four RemainTime slots and asks for fresh team state when a slot runs out. The public fields
 * Status, SelectedCaravan, SetUpdetail and Cancel switch the screen between browsing free
 * destinations and following one running caravan.
 */
using System;
using System.Collections;
using UnityEngine;

public class MainPageUseEconShow : MonoBehaviour
{
    public MainPageUseMainFlow gfc;

    public GameObject recordSeed;

    public GameObject recordSeed2;

    public GameObject targetPanel;

    public GameObject targetPanel2;

    /// <summary>
    /// Fade count passed to RecordGenerator for the team list; fadeAvailableQuan2 is the same for
    /// the destination list.
    /// </summary>
    private int fadeAvailableQuan = 5;

    private int fadeAvailableQuan2 = 3;

    /// <summary>
    /// Row heights handed to RecordGenerator: 155 for team rows, 100 for destination rows.
    /// </summary>
    private int recordSeedHeight = 155;

    private int recordSeedHeight2 = 100;

    /// <summary>
    /// Captured once in Start from each panel's "Scroll View" and passed to every RecordGenerator
    /// call.
    /// </summary>
    public Vector2 ScrollViewOriginalPos;

    public Vector2 ScrollViewOriginalPos2;

    /// <summary>
    /// Index into both RemainTime and the team detail list, so it must stay in the range 0 to 3.
    /// </summary>
    public int SelectedCaravan;

    public String SelectedguardUuid = "0";

    /// <summary>
    /// Refreshed every frame in FREE mode with the uuid of the merchant under the centered row.
    /// </summary>
    public String SelectedLoctionUuid;

    public UICenterOnChild targetGrid;

    public UILabel Caravan_BtnLabel;

    public string returnShow;

    /// <summary>
    /// "FREE" means the player is browsing destinations; any other value shows the selected
    /// caravan's countdown, and Update sets "SUCCESS" once that countdown reaches zero.
    /// </summary>
    public String Status = String.Empty;

    /// <summary>
    /// Seconds left for up to four caravans, indexed like the team list: written by
    /// changeDataField, decremented in Update and zeroed by resetRemainTime.
    /// </summary>
    public float[] RemainTime = new float[4];

    /// <summary>
    /// Set when a countdown expires so that delRecord clears the rows even while the caravan pages
    /// are still showing.
    /// </summary>
    public bool needUpdate = false;

    /// <summary>
    /// One-shot request: Update calls SetDataDetail while it is true, and SetDataDetail sets it
    /// back to false.
    /// </summary>
    public bool SetUpdetail = false;

    public UILabel LocationLabel;

    public UILabel RemainTimeLabel;

    public UILabel ItemLabel;

    public UILabel SucussRateLabel;

    public UILabel Caravan_StartBtn;

    public UILabel Caravan_detail_back_btn;

    /// <summary>
    /// Chooses the zero-time text in timeDisplayerChinese: the cancel label when true, the arrive
    /// label when false.
    /// </summary>
    public bool Cancel;

    /// <summary>
    /// Destination row that belongs to the running caravan; Update re-centers on it every frame
    /// outside FREE mode, and del2Record clears it.
    /// </summary>
    private Transform needCenterObject;

    /// <summary>
    /// Merchant index of the centered row; changeDataField2 fills the side labels only for the row
    /// with this index, which is 0 before anything is centered.
    /// </summary>
    private int CenterOnData;

    // Use this for initialization
    private void Start()
    {
        returnShow = String.Empty;
        // Requires a scene object named "GameFlowControl" that carries MainPageUseMainFlow; both
        // panels must also have a "Scroll View" child.
        this.gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
        this.targetPanel = this.gfc.EconPanel;
        this.ScrollViewOriginalPos = this.targetPanel.transform.Find("Scroll View").localPosition;
        this.targetPanel2 = this.gfc.EconDetailPanel;
        this.ScrollViewOriginalPos2 = this.targetPanel2.transform.Find("Scroll View").localPosition;
        LocationLabel.text = LanguageSetting.getString("EconDetail_LocationLabel");
        RemainTimeLabel.text = LanguageSetting.getString("EconDetail_RemainTimeLabel");
        ItemLabel.text = LanguageSetting.getString("EconDetail_ItemLabel");
        SucussRateLabel.text = LanguageSetting.getString("EconDetail_SucussRateLabel");
        Caravan_StartBtn.text = LanguageSetting.getString("EconDetail_Caravan_StartBtn");
        Caravan_detail_back_btn.text = LanguageSetting.getString("EconDetail_Caravan_detail_back_btn");
    }

    // Update is called once per frame
    private void Update()
    {
        // Nothing here runs, including the countdowns, unless page 16 or page 7 is the current
        // page.
        if (this.gfc.phm.checkIsTargetPage(16) || this.gfc.phm.checkIsTargetPage(7))
        {
            if (targetGrid.centeredObject == null)
            {
                // When nothing is centered yet, the grid defaults to its first destination row.
                targetGrid.CenterOn(targetGrid.transform.Find("CaravanLocation_00"));//set Caravan Location initial centerOn
            }

            if (this.gfc.phm.checkIsTargetPage(16) && targetGrid.centeredObject != null)
            {
                if (Status == "FREE")
                {
                    // The merchant index is the name suffix after '_': a row named
                    // "CaravanLocation_03" parses to 3, so side labels show merchant 3.
                    targetPanel2.transform.Find("Caravan_RemainTime").GetComponent<UILabel>().text = gfc.class_car.getmerchant(Int32.Parse((targetGrid.centeredObject.name).Split('_')[1])).getUsingTime();
                    targetPanel2.transform.Find("Caravan_Item").GetComponent<UILabel>().text = gfc.class_car.getmerchant(Int32.Parse((targetGrid.centeredObject.name).Split('_')[1])).getMerchantItem();
                    targetPanel2.transform.Find("Caravan_SucessRate").GetComponent<UILabel>().text = gfc.class_car.getmerchant(Int32.Parse((targetGrid.centeredObject.name).Split('_')[1])).getSuccessRate() + "%";
                    targetPanel2.transform.Find("Caravan_Location").GetComponent<UILabel>().text = gfc.class_car.getmerchant(Int32.Parse((targetGrid.centeredObject.name).Split('_')[1])).getMerchantDestination();
                    CenterOnData = Int32.Parse((targetGrid.centeredObject.name).Split('_')[1]);
                    SelectedLoctionUuid = gfc.class_car.getmerchant(CenterOnData).getMerchantUuid();
                }
                else
                {

                    // Pinning the grid to the caravan's destination each frame keeps the detail
                    // view on it even if the grid is dragged.
                    if (needCenterObject != null)
                    {
                        targetGrid.CenterOn(needCenterObject);
                    }
                    if (SetUpdetail)
                    {
                        SetDataDetail(Status);
                    }
                }
            }
            // Runs on page 7 as well as 16 and reads RemainTime at SelectedCaravan.
            if (Status != "FREE")
            {
                targetPanel2.transform.Find("Caravan_RemainTime").GetComponent<UILabel>().text = timeDisplayerChinese((int)RemainTime[SelectedCaravan]);

                // Status becomes "SUCCESS" here, so this branch keeps running on later frames and
                // timeDisplayerChinese then shows the arrive or cancel text.
                if (RemainTime[SelectedCaravan] <= 0f)
                {
                    Caravan_BtnLabel.text = LanguageSetting.getString("caravan_btnlabel_ok");
                    Status = "SUCCESS";
                }
            }

            // Every slot counts down, not just the selected one.
            for (int i = 0; i < 4; i++)
            {
                if (RemainTime[i] > 0f)
                {
                    RemainTime[i] -= Time.deltaTime;
                    // A slot that drops below zero fails the > 0 test on the next frame, so each
                    // expiry triggers updateData once.
                    if (RemainTime[i] < 0f)
                    {
                        needUpdate = true;
                        updateData();
                    }
                }
            }
        }
    }

    /// <summary>
    /// In FREE mode this only re-enables dragging on every destination row. Otherwise it locks
    /// every row, centers on the row whose LocationName equals the selected caravan's destination,
    /// fills the side labels from it, remembers it for Update, and destroys all other rows.
    /// </summary>
    public void SetDataDetail(String _Status)
    {
        Debug.Log("Set" + _Status);
        SetUpdetail = false;
        string show;
        if (_Status == "FREE")
        {
            for (int i = 0; i < targetPanel2.transform.Find("Scroll View/Grid").childCount; i++)
            {
                // Row paths are zero-padded to two digits: i = 3 gives "CaravanLocation_03" and i
                // = 12 gives "CaravanLocation_12"; rows must be named this way or Find returns
                // null.
                if (i < 10)
                {
                    show = "Scroll View/Grid/CaravanLocation_0" + i;
                }
                else
                {
                    show = "Scroll View/Grid/CaravanLocation_" + i;
                }
                targetPanel2.transform.Find(show).GetComponent<UIDragScrollView>().enabled = true;

            }
        }
        else
        {
            // Destroy only takes effect after the frame's update, so childCount and Find still see
            // the rows removed earlier in this loop.
            for (int i = 0; i < targetPanel2.transform.Find("Scroll View/Grid").childCount; i++)
            {
                if (i < 10)
                {
                    show = "Scroll View/Grid/CaravanLocation_0" + i;
                }
                else
                {
                    show = "Scroll View/Grid/CaravanLocation_" + i;
                }

                Debug.Log("path" + show);
                this.targetPanel2.transform.Find(show).GetComponent<UIDragScrollView>().enabled = false;
                if (targetPanel2.transform.Find(show + "/LocationName").GetComponent<UILabel>().text == this.gfc.class_cd.getCaravanTeamDetailList(SelectedCaravan).getDestination())
                {
                    Debug.Log("text " + targetPanel2.transform.Find(show + "/LocationName").GetComponent<UILabel>().text);
                    Debug.Log("SelectedCaravan " + SelectedCaravan);
                    Debug.Log("Destination " + this.gfc.class_cd.getCaravanTeamDetailList(SelectedCaravan).getDestination());
                    Debug.Log(targetPanel2.transform.Find(show));
                    // The row itself is the parent of its LocationName label, and it is this row
                    // that gets centered.
                    targetGrid.CenterOn(this.targetPanel2.transform.Find(show + "/LocationName").transform.parent);
                    Debug.Log("num" + targetGrid.centeredObject.name);
                    Debug.Log("getMerchantItem" + gfc.class_car.getmerchant(Int32.Parse((targetGrid.centeredObject.name).Split('_')[1])).getMerchantItem());
                    targetPanel2.transform.Find("Caravan_Item").GetComponent<UILabel>().text = gfc.class_car.getmerchant(Int32.Parse((targetGrid.centeredObject.name).Split('_')[1])).getMerchantItem();
                    targetPanel2.transform.Find("Caravan_SucessRate").GetComponent<UILabel>().text = gfc.class_car.getmerchant(Int32.Parse((targetGrid.centeredObject.name).Split('_')[1])).getSuccessRate() + "%";
                    targetPanel2.transform.Find("Caravan_Location").GetComponent<UILabel>().text = gfc.class_car.getmerchant(Int32.Parse((targetGrid.centeredObject.name).Split('_')[1])).getMerchantDestination();
                    // Stored so that Update keeps re-centering on this row while Status is not
                    // "FREE".
                    needCenterObject = this.targetPanel2.transform.Find(show + "/LocationName").transform.parent;
                }
                else
                {
                    delOneRecord(this.targetPanel2.transform.Find(show + "/LocationName").gameObject.transform.parent.gameObject);
                }
            }
        }
    }

    public void SetAllDrag()
    {
    }

    public void updateData()
    {
        // Runs the team-state request as a coroutine on this component.
        StartCoroutine(this.gfc.ienum_action.WaitToGetCaravanTeamState());
    }

    public void updatePanel()
    {
        updatePanelProcess();
    }

    //To update the status in UI
    private void updatePanelProcess()
    {
        // The rebuild sits between two showPanel calls: the third flag is on before the rows are
        // built and every flag is off at the end.
        gfc.phm.showPanel(false, false, true, false, String.Empty);

        // StartCoroutine runs delRecord up to its first yield at once, so the old rows are removed
        // before new ones are generated.
        StartCoroutine(delRecord());

        // Zeroed before the team rows are built, so slots whose rows are gone stop counting down.
        resetRemainTime();

        if (gfc.class_cd.getCaravanTeamDetailListLength() > 0)
        {
            Debug.Log("CaravanLength" + gfc.class_cd.getCaravanTeamDetailListLength());

            // RecordGenerator calls applyDataToRecord for each team index from the team list.
            StartCoroutine(this.gfc.phm.RecordGenerator(
                this.recordSeed, this.targetPanel, this.ScrollViewOriginalPos,
                gfc.class_cd.getCaravanTeamDetailListLength(),
                this.applyDataToRecord, true,
                this.fadeAvailableQuan, "right", this.recordSeedHeight, true, true, 1,200));
        }

        //detail use
        genDetailUse();

        gfc.phm.showPanel(false, false, false, false, String.Empty);
        // The caravan list page (7) is shown after every rebuild.
        this.gfc.phm.gotoPage(7, true);
    }

    public void genDetailUse()
    {
        // Builds destination rows in targetPanel2, filled through applyDataToRecord2; nothing is
        // built when there are no merchants.
        if (gfc.class_car.getmerchantLength() > 0)
        {
            StartCoroutine(this.gfc.phm.RecordGenerator(
                this.recordSeed2, this.targetPanel2, this.ScrollViewOriginalPos2,
                gfc.class_car.getmerchantLength(),
                this.applyDataToRecord2, false,
                this.fadeAvailableQuan2, "right", this.recordSeedHeight2, true, true, 1,200));
        }
    }

    /// <summary>
    /// Removes every destination row and forgets the pinned row; indexing by i still works because
    /// Destroy is deferred to the end of the frame.
    /// </summary>
    public void del2Record()
    {
        Transform target = this.targetPanel2.transform.Find("Scroll View/Grid");
        for (int i = 0; i < target.childCount; i++)
        {
            UnityEngine.Object.Destroy(target.GetChild(i).gameObject);
        }
        needCenterObject = null;
    }

    //clear record
    public IEnumerator delRecord()
    {
        // && binds tighter than ||, so rows are cleared when neither page 7 nor page 16 is
        // current, or whenever needUpdate is set; on page 16 with needUpdate false both grids are
        // kept.
        if (!this.gfc.phm.checkIsTargetPage(7) && !this.gfc.phm.checkIsTargetPage(16) || needUpdate)
        {
            Transform target = this.targetPanel.transform.Find("Scroll View/Grid");

            Debug.Log("Run Del");

            for (int child = 0; child < target.childCount; child++)
            {
                UnityEngine.Object.Destroy(target.GetChild(child).gameObject);
            }

            del2Record(); //del MerchantRecord
            needUpdate = false;
        }
        Debug.Log("ECON DEL RECORD");
        yield return null;
    }

    public void delOneRecord(GameObject targetChild)
    {
        GameObject.Destroy(targetChild);
    }

    //apply data to every record - caravanCount
    private void applyDataToRecord(Int32 count, GameObject tmp)
    {
        //pass one caravan 
        CaravanTeamDetailVar dataSource = this.gfc.class_cd.getCaravanTeamDetailList(count);

        // The team index count also selects the RemainTime slot in changeDataField.
        this.changeDataField(tmp, dataSource,
            dataSource.getTeamName(),
            dataSource.getStatus(),
            dataSource.getRemainSecond(), count);
    }

    //For CaravanRecordGenerator, merchant
    private void applyDataToRecord2(Int32 count, GameObject tmp)
    {
        // The merchant index count is compared with CenterOnData in changeDataField2.
        CaravanRecord dataSource = this.gfc.class_car.getmerchant(count);
        this.changeDataField2(tmp, dataSource, dataSource.getMerchantDestination(), count,
           dataSource.getUsingTime(),
            dataSource.getMerchantItem(),
            dataSource.getSuccessRate());
    }

    //Change the info
    private void changeDataField(GameObject tmp, CaravanTeamDetailVar dataSource,
        String _TeamName, String _Status, Int32 _RemainSecond, Int32 _count)
    {

        tmp.transform.Find("CaravanName").GetComponent<UILabel>().text = _TeamName;


        // Known status codes become localized text wrapped in NGUI color tags ([RRGGBB] … [-]);
        // any other code is shown as received.
        switch (_Status)
        {
            case "START":
                _Status = "[00DFFF]" + LanguageSetting.getString("caravan_status_start") + "[-]";
                break;
            case "SUCCESS":
                _Status = "[00FF41]" + LanguageSetting.getString("caravan_status_success") + "[-]";
                break;
            case "FAIL":
                _Status = "[FD2B2B]" + LanguageSetting.getString("caravan_status_fail") + "[-]";
                break;
            case "FREE":
                _Status = "[00FF41]" + LanguageSetting.getString("caravan_status_free") + "[-]";
                break;
        }

        tmp.transform.Find("CaravanState").GetComponent<UILabel>().text = _Status;

        // A non-zero remaining time seeds both the row's CaravanCountDown and RemainTime[_count];
        // zero blanks the time label and leaves the slot at the value resetRemainTime set.
        if (_RemainSecond != 0)
        {
            tmp.GetComponent<CaravanCountDown>().cur_time = _RemainSecond;
            RemainTime[_count] = _RemainSecond;
        }
        else
        {
            tmp.transform.Find("CaravanTimeLeft").GetComponent<UILabel>().text = String.Empty;
        }
    }

    //Change the info
    private void changeDataField2(GameObject tmp, CaravanRecord dataSource,
        String _MerchantDestination, Int32 _count, String _UsingTime, String _MerchantItem, Int32 _SuccessRate)
    {
        tmp.transform.Find("LocationName").GetComponent<UILabel>().text = _MerchantDestination;
        //Change right panel infomation

        if (_count == CenterOnData)
        {
            targetPanel2.transform.Find("Caravan_RemainTime").GetComponent<UILabel>().text = _UsingTime;
            targetPanel2.transform.Find("Caravan_Item").GetComponent<UILabel>().text = _MerchantItem;
            targetPanel2.transform.Find("Caravan_SucessRate").GetComponent<UILabel>().text = _SuccessRate + "%";
            targetPanel2.transform.Find("Caravan_Location").GetComponent<UILabel>().text = _MerchantDestination;
        }
    }

    public Int32 CountDownTime(float _cur_time)
    {
        // The cast truncates toward zero: 2.9 gives 2 and -0.5 gives 0.
        return (int)_cur_time;
    }

    /// <summary>
    /// Above 60 seconds it lists only days, hours and minutes and drops leftover seconds: 90061
    /// gives 1 day, then 3661 leaves 1 hour, then 61 leaves 1 minute. At 60 or below it shows
    /// seconds, and at 0 or less outside FREE it shows the arrive or cancel text.
    /// </summary>
    public string timeDisplayerChinese(int inputSec)
    {
        String returnTime = String.Empty;
        if (inputSec > 60)
        { //day,hour,min show
            if ((inputSec / 86400) >= 1)
            {//day show
                returnTime += ((inputSec - inputSec % 86400) / 86400) + LanguageSetting.getString("DATE_DAY") + " ";
                inputSec %= 86400;
            }

            if ((inputSec / 3600) >= 1)
            {//hour show
                returnTime += ((inputSec - inputSec % 3600) / 3600) + LanguageSetting.getString("DATE_HOUR") + " ";
                inputSec %= 3600;
            }

            if ((inputSec / 60) >= 1)
            {//min show
                returnTime += ((inputSec - inputSec % 60) / 60) + LanguageSetting.getString("DATE_MINUTE") + " ";
                inputSec %= 60;
            }
        }
        else
        {//sec show
            if (inputSec >= 1)
            {
                returnTime += inputSec + LanguageSetting.getString("DATE_SECOND") + " ";
            }

            if (inputSec <= 0 && Status != "FREE")
            {
                if (!Cancel)
                {
                    returnTime += LanguageSetting.getString("caravan_arrive");
                }
                else
                {
                    returnTime += LanguageSetting.getString("caravan_btnlabel_cancel");
                }
            }
        }

        if (returnTime.Equals(string.Empty))
            returnTime = string.Empty;

        return returnTime;
    }

    private void resetRemainTime()
    {
        // Clears all four slots so that no countdown from a previous build keeps running.
        for (int i = 0; i < 4; i++)
        {
            RemainTime[i] = 0f;
        }
    }
}
