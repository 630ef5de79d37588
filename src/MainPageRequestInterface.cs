/*
 * Handles the main page's requests to the game server. Nearly every public coroutine builds a
 * semicolon-joined command of the form name;DataMaster.ID;DataMaster.KEY plus any arguments. It
 * encrypts that command into an "action" form field, posts it to a script under Master.URL through
 * LoadWWWUtility.loadWWWwithForm, and waits for the response text. The tag-wrapped "data" section
 * of the reply is cut apart with SplitUtility and copied, by field position, into the holders
 * reached through gfc or into DataMaster statics. Private component_ helpers hold the parsing that
 * several requests share. Callers start one coroutine and poll getFinish until it returns true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Must sit on an active GameObject, because every request runs nested work through its own
/// StartCoroutine, and Start must have run so that gfc is set before any request touches it.
/// </summary>
public class MainPageRequestInterface : MonoBehaviour {

    /// <summary>
    /// A single completion flag shared by every request. Each coroutine clears it on entry and sets
    /// it on exit, so getFinish reports on whichever request wrote it last. Two requests running at
    /// once on the same instance cannot be told apart.
    /// </summary>
    private bool finish;

    /// <summary>
    /// Holds all the record holders (class_*) and popup controllers (mpu*) that responses are
    /// written into. Start overwrites it, so any value assigned in the Inspector is replaced.
    /// </summary>
    public MainPageUseMainFlow gfc;

    // Use this for initialization
    void Start () {
        // Starts false so that a poller checking before any request has run sees "not finished".
        finish = false;
        // Looks up the object by its exact name "GameFlowControl". If that object is missing, or
        // lacks a MainPageUseMainFlow component, this throws and gfc stays unset for every later
        // request.
        gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
    }

    /// <summary>
    /// Gets the finish.
    /// </summary>
    /// <returns>The finish.</returns>
    public bool getFinish()
    {
        // Pollers call this in a loop after starting one of the coroutines below. It turns true
        // only after that coroutine's parsing step has finished, or after it skipped parsing
        // because res was null.
        return finish;
    }

    /// <summary>
    /// Logins the info.
    /// </summary>
    /// <returns>The info.</returns>
    public IEnumerator loginInfo()
    {
        // Cleared first so that a caller polling getFinish waits for this request instead of
        // seeing the previous request's true.
        finish = false;

        string url = Master.URL + "login.php";
        // The payload is positional. For example, with ID 7 and KEY k1 it is "login;7;k1". The
        // server receives only its encrypted form below.
        string send_data = "login;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        // The whole command, credentials included, travels as one encrypted "action" field. The
        // other requests in this class follow the same shape.
        form.AddField("action", SecurityUtility.encrypt(send_data));

        // res starts as an empty string rather than null. If the callback never assigns it, the
        // parsing below runs on empty input instead of being skipped.
        string res = string.Empty;

        // Yielding the nested coroutine suspends this one until the download finishes and the
        // lambda has stored the response text in res.
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        { 
            // Every later lookup works on the "data" section alone, so tags outside it are
            // ignored.
            string tempdata = SplitUtility.GetStringFrom(res, "data");
            // Runs without checking for tags first. It indexes userinfo up to position 15 and
            // count_notification, sp_info and bp_info up to position 3, so a response without
            // these fields fails here.
            component_playerDataSplit(tempdata);

            //====pvpinfo
            component_pvp(tempdata);

            //====revolve
            if (SplitUtility.isTagExist(tempdata, "revolve"))
            {
                // Each element of the "revolve" list becomes one RevolveMessageRecord, built from
                // that element's raw string.
                string[] rMsgs = SplitUtility.GetStringListFrom(tempdata, "revolve");
                // The old revolve list is cleared only when at least one new entry arrived. A tag
                // with no entries leaves the previous messages in place.
                if (rMsgs.Length > 0)
                {
                    gfc.class_rm.clearRevolveMsgList();
                    for (int count = 0; count < rMsgs.Length; count++)
                    {
                        RevolveMessageRecord msg = new RevolveMessageRecord(rMsgs[count]);
                        gfc.class_rm.addRevolveMsgList(msg);
                    }
                }
            }

            //====online_message
            if (SplitUtility.isTagExist(tempdata, "online_message")) 
            { 
                // The popup section is split into entries only when at least one "message" tag
                // exists inside it.
                string puMsgs = SplitUtility.GetStringFrom(tempdata, "online_message");
                if (SplitUtility.isTagExist(puMsgs, "message"))
                {
                    string[] eachPuMsg = SplitUtility.SplitStringByDefaultSymbol(puMsgs);
                    if (eachPuMsg.Length > 0)
                    {
                        // As with revolve messages, the popup list is replaced only when there are
                        // new entries to put in it.
                        gfc.class_pum.clearPopUpMessageList();
                        for (int count = 0; count < eachPuMsg.Length; count++)
                        {
                            string[] ms = SplitUtility.GetStringListFrom(eachPuMsg[count], "message");
                            // Each "message" entry must carry at least five fields, passed in
                            // their original order to PopUpMessageRecord.
                            PopUpMessageRecord msg = new PopUpMessageRecord(ms[0], ms[1], ms[2], ms[3], ms[4]);
                            gfc.class_pum.addPopUpMessageList(msg);
                        }
                    }
                }
            }

            //====mainSystemText
            if (SplitUtility.isTagExist(tempdata, "main_texts"))
            {
                string mbl = SplitUtility.GetStringFrom(tempdata, "main_texts");
                if (SplitUtility.isTagExist(mbl, "mail_text"))
                {
                    // Each element of the "main_texts" section is one mail.
                    string[] eachMail = SplitUtility.SplitStringByDefaultSymbol(mbl);
                    if (eachMail.Length > 0)
                    {
                        gfc.class_mb.clearMailBoxList();
                        for (int count = 0; count < eachMail.Length; count++)
                        {
                            string[] m = SplitUtility.GetStringListFrom(eachMail[count], "mail_text");
                            // The fields are reordered for the constructor: field 6 goes second
                            // and fields 1 to 5 follow it. A mail entry therefore needs seven
                            // fields, indexes 0 to 6.
                            MailRecord mr = new MailRecord(m[0], m[6], m[1], m[2], m[3], m[4], m[5]);
                            gfc.class_mb.addMailBoxList(mr);
                        }
                    }
                }
            }

            // DataMaster.announce is overwritten only when the tag is present. Otherwise the
            // previous announcement stays.
            if (SplitUtility.isTagExist(tempdata, "announcement"))
            {
                DataMaster.announce = SplitUtility.GetStringFrom(tempdata, "announcement");
            }

            //===Achievement
            component_playerAchievement(tempdata);
        }
        // Set even when res is null, so pollers always get released. The exception is when parsing
        // throws, which stops the coroutine before this line.
        finish = true;
    }

    /// <summary>
    /// Gets the battle back data.
    /// </summary>
    /// <returns>The battle back data.</returns>
    /// <param name="input_stage">Input stage.</param>
    public IEnumerator getBattleBackData(string input_stage)
    {
        // Like every request here, this clears the shared flag before posting.
        finish = false;

        string url = Master.URL + "backstage.php";
        // input_stage is appended unchanged as the fourth field, after the credentials.
        string send_data = "backstage;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + input_stage;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            // The reply is only written to the Unity console. Nothing in gfc or DataMaster
            // changes.
            Debug.Log("res: " + res);
        }
        finish = true;
    }


    //===Achievement
    private void component_playerAchievement(string tempdata)
    {
        // Fills the achievement holder from an "achieve" section. Both loginInfo and
        // achieveGotGift call this with their own "data" text.
        if (SplitUtility.isTagExist(tempdata, "achieve"))
        {
            string tempAchieve = SplitUtility.GetStringFrom(tempdata, "achieve");
            if (SplitUtility.isTagExist(tempAchieve, "a"))
            {
                // Each entry is split out of the whole "achieve" section, which must contain at
                // least one "a" tag.
                string[] eachAchieve = SplitUtility.SplitStringByDefaultSymbol(tempAchieve);
                if (eachAchieve.Length > 0)
                {
                    // Both achieved and not-achieved lists are reset by this one clear, and only
                    // when at least one entry arrived.
                    gfc.class_ach.clear();
                    for (int count = 0; count < eachAchieve.Length; count++)
                    {
                        string[] a = SplitUtility.GetStringListFrom(eachAchieve[count], "a");
                        // Fields 3 and 4 are swapped when passed to Achievement, so an entry needs
                        // seven fields, indexes 0 to 6.
                        Achievement am = new Achievement(a[0], a[1], a[2], a[4], a[3], a[5], a[6]);
                        // Routes each record by the record's own achieved state, so every entry
                        // lands in exactly one of the two lists.
                        if (am.getBoolHasAchieved()){
                            gfc.class_ach.addHasAchieveList(am);
                        }else{
                            gfc.class_ach.addHasNotAchieveList(am);
                        }
                    }
                }
            }
        }
    }

    //===PVP
    private void component_pvp(string tempdata){
        // Loads PvP summary and history from a "pvp" section. It is called from loginInfo and
        // pvpList.
        if (SplitUtility.isTagExist(tempdata, "pvp"))
        {
            // Unlike most lists here, the history is cleared as soon as the "pvp" tag exists, even
            // if no "rs" records follow.
            gfc.class_pvp.clearRecord();
            string pvpdata = SplitUtility.GetStringFrom(tempdata, "pvp");
            if (SplitUtility.isTagExist(pvpdata, "info"))
            {
                string[] info = SplitUtility.GetStringListFrom(pvpdata, "info");
                // The "info" tag supplies two values, indexes 0 and 1, for setPvp.
                gfc.class_pvp.setPvp(info[0], info[1]);
            }
            if (SplitUtility.isTagExist(pvpdata, "rs"))
            {
                string pvpRecords = SplitUtility.GetStringFrom(pvpdata, "rs");
                // The "rs" section is split into entries, each wrapped in an "r" tag.
                string[] eachPvpRecord = SplitUtility.SplitStringByDefaultSymbol(pvpRecords);
                if (eachPvpRecord.Length > 0)
                {
                    for (int count = 0; count < eachPvpRecord.Length; count++)
                    {
                        string[] ps = SplitUtility.GetStringListFrom(eachPvpRecord[count], "r");
                        // Each record needs nine fields, indexes 0 to 8, passed in order.
                        gfc.class_pvp.addRecord(new PvpRecord(ps[0], ps[1], ps[2], ps[3], ps[4], ps[5], ps[6], ps[7], ps[8]));
                    }
                }
            }
        }
    }

    //===userinfo
    private void component_playerDataSplit(string tempdata)
    {
        // Parses the player's state and sends it to DataMaster.PlayerData.init. It is called on
        // the whole login "data" section and on the "basic" sub-section of several later replies,
        // which must use the same tag layout.
        string[] userinfo = SplitUtility.GetStringListFrom(tempdata, "userinfo");
        string[] count_notification = SplitUtility.GetStringListFrom(tempdata, "count_notification");
        string[] sp_info = SplitUtility.GetStringListFrom(tempdata, "sp_info");
        string[] bp_info = SplitUtility.GetStringListFrom(tempdata, "bp_info");
        // friend_limit is read as one string rather than a field list.
        string friend_limit = SplitUtility.GetStringFrom(tempdata, "friend_limit");
        // Arguments are taken out of order. For example, userinfo 3 to 5 come before 1 and 2,
        // sp_info and bp_info are each passed as 2, 3, 1, 0, and count_notification as 0, 1, 3, 2.
        // Changing either side means re-matching these positions.
        DataMaster.PlayerData.init(userinfo[0], userinfo[3], 
          userinfo[4], userinfo[5], 
          userinfo[1], userinfo[2], 
          userinfo[6], sp_info[2], sp_info[3], sp_info[1], sp_info[0], 
          bp_info[2], bp_info[3], bp_info[1], bp_info[0], userinfo[7], 
          count_notification[0], count_notification[1], count_notification[3], count_notification[2], 
          userinfo[9], userinfo[10], 
          userinfo[11], userinfo[12], 
          userinfo[8], friend_limit, userinfo[13], userinfo[14], userinfo[15]);
    }


    /// <summary>
    /// Changes the name of the user.
    /// </summary>
    /// <returns>The user name.</returns>
    /// <param name="prefered_name">Prefered name.</param>
    public IEnumerator changeUserName(string prefered_name)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "changename.php";
        // The preferred name is appended unchanged as the last field of the command.
        string send_data = "changename;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + prefered_name;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {

        }
        finish = true;
    }
    /// <summary>
    /// 個人商店
    /// </summary>
    /// <returns>The data.</returns>
    public IEnumerator shopData()
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "purchaselist.php";
        // Asks the purchaselist script for the shop's item list.
        string send_data = "purchaselist;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));


        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");
            if (SplitUtility.isTagExist(tempdata, "purchase_list"))
            {
                string pcl = SplitUtility.GetStringFrom(tempdata, "purchase_list");
                // An empty purchase_list, or one without any "purchase" tag, leaves the shop
                // categories as they were.
                if (!pcl.Equals(string.Empty) && SplitUtility.isTagExist(pcl, "purchase"))
                {
                    string[] eachPcl = SplitUtility.SplitStringByDefaultSymbol(pcl);
                    if (eachPcl.Length > 0)
                    {
                        // Four categories, indexes 0 to 3, are emptied before refilling. This is
                        // the same range that item[1] is expected to select.
                        for(int cl = 0; cl < 4; cl++)
                        {
                            gfc.class_shop.getCategoryList(cl).clearItemList();
                        }
                        for (int count = 0; count < eachPcl.Length; count++)
                        {
                            string[] item = SplitUtility.GetStringListFrom(eachPcl[count], "purchase");
                            // Each purchase entry needs thirteen fields, indexes 0 to 12, all
                            // passed in order.
                            ShopItem si = new ShopItem(item[0], item[1], item[2], item[3], item[4], item[5], 
                                item[6], item[7], item[8], item[9], item[10], item[11], item[12]);

                            // Field 1 is parsed as the category index. For example, "2" adds the
                            // item to category 2. A non-numeric value throws here and stops the
                            // coroutine.
                            gfc.class_shop.getCategoryList(int.Parse(item[1])).addItemList(si);
                        }
                    }
                }
            }
        }
        finish = true;
    }

    /// <summary>
    /// Shops the buy in game item.
    /// </summary>
    /// <returns>The buy in game item.</returns>
    /// <param name="ItemId">Item identifier.</param>
    public IEnumerator shopBuyInGameItem(string ItemId)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "purchaseitem.php";
        // ItemId is appended as the fourth field.
        string send_data = "purchaseitem;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + ItemId;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");
            if(SplitUtility.isTagExist(tempdata, "basic"))
            {
                // After a purchase, the reply's "basic" section refreshes the player data, using
                // the same layout that the login reply uses.
                string basic = SplitUtility.GetStringFrom(tempdata, "basic");
                component_playerDataSplit(basic);
            }
            if (SplitUtility.isTagExist(tempdata, "success_text"))
            {
                string st = SplitUtility.GetStringFrom(tempdata, "success_text");
                // The text is handed to the shop popup controller through its returnShow field.
                // Without the tag, the previous value stays.
                gfc.mpushops.returnShow = st;
            }
        }
        finish = true;
    }

    /// <summary>
    /// Items the list data.
    /// </summary>
    /// <returns>The list data.</returns>
    public IEnumerator itemListData()
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "itemlist.php";
        string send_data = "itemlist;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            // Parsing is shared with itemUse, which receives the same item layout after using an
            // item.
            component_itemListDataSplit(tempdata);
        }
        finish = true;
    }

    //===ItemList
    private void component_itemListDataSplit(string tempdata)
    {
        // The chest is rebuilt with exactly two ItemList slots, 0 and 1, before any item is read.
        // A reply without items therefore still ends with two empty lists.
        gfc.class_item.clearItemChest();
        gfc.class_item.addItemChest(new ItemList());
        gfc.class_item.addItemChest(new ItemList());

        if (SplitUtility.isTagExist(tempdata, "item"))
        {
            // The entries are read from the "items" wrapper after checking for an "item" tag.
            string itemlist = SplitUtility.GetStringFrom(tempdata, "items");
            if (SplitUtility.isTagExist(itemlist, "item"))
            {
                string[] item_list = SplitUtility.SplitStringByDefaultSymbol(itemlist);
                if (item_list.Length > 0)
                {
                    for (int count = 0; count < item_list.Length; count++)
                    {
                        string[] item = SplitUtility.GetStringListFrom(item_list[count], "item");
                        // Field 0 is parsed as the chest index, so it must be "0" or "1" to match
                        // the two slots created above. The same field is also the first argument
                        // of the Item itself. Each entry needs eight fields.
                        gfc.class_item.getItemChest(int.Parse(item[0])).addItemCategoryList(new Item(item[0], item[1], item[2], 
                            item[3],item[4],item[5],item[6],item[7]));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Items the use.
    /// </summary>
    /// <returns>The use.</returns>
    /// <param name="itemId">Item identifier.</param>
    public IEnumerator itemUse(string itemId)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "itemuse.php";
        // The id goes through int.Parse and is then padded to width 5 by StringUtility. "42" and
        // "042" therefore produce the same field, and a non-numeric id throws before anything is
        // sent.
        string send_data = "itemuse;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + StringUtility.intPadZeroToString(int.Parse(itemId), 5);
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");
            if (SplitUtility.isTagExist(tempdata, "basic"))
            {
                string basic = SplitUtility.GetStringFrom(tempdata, "basic");
                // Refreshes player data from "basic" first, so the top bar reflects whatever the
                // use consumed.
                component_playerDataSplit(basic);
            }

            //===ItemList
            component_itemListDataSplit(tempdata);

            // Resets the popup result to the controller's returnShowNth value. It stays that way
            // unless the drawn-items or success-text branch below replaces it.
            gfc.mpuils.returnShow = gfc.mpuils.returnShowNth;

            // Drawn items take priority. Because of the else-if, success_text is looked at only
            // when the reply has no "drew_items" tag.
            if (SplitUtility.isTagExist(tempdata, "drew_items"))
            {
                string di = SplitUtility.GetStringFrom(tempdata, "drew_items");
                if (!di.Equals(string.Empty) && SplitUtility.isTagExist(di, "drew_item"))
                {
					string[] each_di = SplitUtility.SplitStringByDefaultSymbol(di);
					Debug.Log("each_di: " + each_di.Length);
                    if (each_di.Length > 0)
                    {
                        // Drawn items reuse the login popup list, so the earlier login messages
                        // are replaced.
                        gfc.class_pum.clearPopUpMessageList();
                        for (int count = 0; count < each_di.Length; count++)
                        {
							string[] ms = SplitUtility.GetStringListFrom(each_di[count], "drew_item");
							// Each drawn item needs five fields, in the same order as a login
							// popup message.
							PopUpMessageRecord msg = new PopUpMessageRecord(ms[0], ms[1], ms[2], ms[3], ms[4]);
							gfc.class_pum.addPopUpMessageList(msg);
                            // Switches the popup to its image mode for each entry. Once at least
                            // one drawn item exists, returnShow ends as returnShowImg.
                            gfc.mpuils.returnShow = gfc.mpuils.returnShowImg;
                        }
                    }
                }
            }
            else if (SplitUtility.isTagExist(tempdata, "success_text"))
            {
                string st = SplitUtility.GetStringFrom(tempdata, "success_text");
                // A plain text result is shown when nothing was drawn and the tag exists.
                gfc.mpuils.returnShow = st;
            }
        }
        finish = true;
    }

    /// <summary>
    /// Pools the data.
    /// </summary>
    /// <returns>The data.</returns>
    public IEnumerator poolData()
    {
        // Clears the shared flag for this request.
        finish = false;

        // The four shop category lists are emptied before the request is even sent, so they are
        // empty afterwards whatever the reply holds.
        for (int cl = 0; cl < 4; cl++)
        {
            gfc.class_shop.getCategoryList(cl).clearItemList();
        }
        string url = Master.URL + "drawdata.php";
        string send_data = "drawdata;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            if (SplitUtility.isTagExist(tempdata, "pool_list"))
            {
                string poollist = SplitUtility.GetStringFrom(tempdata, "pool_list");
                if (!poollist.Equals(string.Empty) && SplitUtility.isTagExist(poollist, "pool"))
                {
                    // Each element of pool_list is one pool entry, holding a "pool" wrapper and a
                    // "display" section.
                    string[] eachPool = SplitUtility.SplitStringByDefaultSymbol(poollist);
                    if (eachPool.Length > 0)
                    {
                        // All draw pool arrays are reset once, and only when at least one pool
                        // entry arrived.
                        gfc.class_dpl.clearDrawPoolArray();
                        for (int count = 0; count < eachPool.Length; count++)
                        {
							string pool = SplitUtility.GetStringFrom(eachPool[count], "pool");
							string[] p = SplitUtility.GetStringListFrom(pool, "pool_data");
							// Field 3 is not passed to the record; it selects the target array
							// below instead. Fields 6 and 4 are also swapped, so an entry needs
							// indexes 0 to 9.
							DrawPoolRecord dp = new DrawPoolRecord(
								p[0], p[1],
                                      p[2], p[6],
                                      p[4], p[5],
									  p[7], p[8], p[9]
									 );
                            string display = SplitUtility.GetStringFrom(eachPool[count], "display");
							Debug.Log ("display: " + display);
							if(SplitUtility.isTagExist(display, "obj")){
								// The display items are separated by the explicit separator string
								// given here, not by the default symbol.
								string[] obj = SplitUtility.SplitString(display, "{#|~}");
								if (obj.Length > 0) {
									for (int o_count = 0; o_count < obj.Length; o_count++) {
										string[] o = SplitUtility.GetStringListFrom (obj [o_count], "obj");
										// Each expected item needs four fields, indexes 0 to 3.
										dp.addDrawExpectedItemList (new DrawExpectedItem (o [0], 
                                                                                          o [1], 
                                                                                          o [2],
                                                                                          o [3]));
									}
								}
							}
                            // Field 3 is one-based. For example, "1" goes into draw pool array 0
                            // and "3" into array 2. A "0" gives index -1.
                            gfc.class_dpl.getDrawPoolArray(int.Parse(p[3])-1).addPool(dp);
                        }
                    }
                }
            }
        }
        finish = true;
    }

    /// <summary>
    /// Mails the send.
    /// </summary>
    /// <returns>The send.</returns>
    /// <param name="receiver_id">Receiver identifier.</param>
    /// <param name="mail_title">Mail title.</param>
    /// <param name="mail_content">Mail content.</param>
    public IEnumerator mailSend(string receiver_id, string mail_title, string mail_content)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "sendmailtext.php";
        // The title and content are joined with ';', so a semicolon typed in either is sent as ','.
        string send_data = "sendmailtext;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + receiver_id + ";" + mail_title.Replace(";", ",") + ";" + mail_content.Replace(";", ",");

        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));
        // The same encrypted command is sent twice, under "action" and under "mail".
        form.AddField("mail", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
        }
        finish = true;
    }

    /// <summary>
    /// Deletes mail on the server. With del_all_mail set, it sends the single value "all".
    /// Otherwise records holds indexes into the current mailbox list, which must still match the
    /// list on screen.
    /// </summary>
    public IEnumerator mailDel(bool del_all_mail, int[] records)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "maildelete.php";
        string send_data = "maildelete;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        if (del_all_mail)
        {
            // With del_all_mail set, the records array is never read, so it may be null.
            form.AddField("mail[]", SecurityUtility.encrypt("all"));
        }
        else
        {
            // Each index is turned into that mail's record id before sending. For example, records
            // {0, 2} sends the ids of the first and third mails as repeated "mail[]" fields.
            for (int count = 0; count < records.Length; count++)
            {
                form.AddField("mail[]", SecurityUtility.encrypt(gfc.class_mb.getMailBoxList(records[count]).getRecordID()));
            }
        }

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
        }
        finish = true;
    }

    /// <summary>
    /// Takes the gift.
    /// </summary>
    /// <returns>The gift.</returns>
    /// <param name="TakeState">Take state.</param>
    /// <param name="records">Records.</param>
    public IEnumerator TakeGift(string TakeState, int[] records)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "giftget.php";
        string send_data = "giftget;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        // Any state other than the exact string "Single" is sent as-is as the only "gift[]" value,
        // and records is then ignored.
        if (TakeState != "Single")
        {
            form.AddField("gift[]", SecurityUtility.encrypt(TakeState));
        }
        else
        {
            for (int count = 0; count < records.Length; count++)
            {
                Debug.Log("TakeGift: " + gfc.class_gb.getGiftBoxList(gfc.mpugbs.category, records[count]).getGiftRecordID());
                // The indexes are resolved against the gift box category selected in the gift box
                // popup controller. This happens while the form is built, before
                // component_giftBoxDataSplit clears and rebuilds the list from the reply.
                form.AddField("gift[]", SecurityUtility.encrypt(gfc.class_gb.getGiftBoxList(gfc.mpugbs.category, records[count]).getGiftRecordID()));
            }
        }

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            if (SplitUtility.isTagExist(tempdata, "basic"))
            {
                string basic = SplitUtility.GetStringFrom(tempdata, "basic");
                // A claimed gift can change player resources, so "basic" is parsed before the gift
                // list is rebuilt.
                component_playerDataSplit(basic);
            }
            component_giftBoxDataSplit(tempdata);
        }
        finish = true;
    }

    /// <summary>
    /// Fetches the gift box and rebuilds both of its categories. It uses the same parsing as
    /// TakeGift.
    /// </summary>
    public IEnumerator giftBox()
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "giftbox.php";
        string send_data = "giftbox;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            //====giftbox
            component_giftBoxDataSplit(tempdata);
        }
        finish = true;
    }

    //giftbox
    private void component_giftBoxDataSplit(string tempdata){
        //====giftbox
        gfc.class_gb.clearGiftBoxList();
        // The gift box was already cleared above, so a reply without "gift_list", or with an empty
        // one, leaves it empty rather than stale.
        if (SplitUtility.isTagExist(tempdata, "gift_list"))
        {
            string gbl = SplitUtility.GetStringFrom(tempdata, "gift_list");
            if (!gbl.Equals(string.Empty) && SplitUtility.isTagExist(gbl, "gift"))
            {
                string[] eachGift = SplitUtility.SplitStringByDefaultSymbol(gbl);
                if (eachGift.Length > 0)
                {
                    for (int count = 0; count < eachGift.Length; count++)
                    {
                        string[] g = SplitUtility.GetStringListFrom(eachGift[count], "gift");
                        // Fields 1 and 2, and fields 6 and 7, are swapped for the constructor. An
                        // entry needs indexes 0 to 7.
                        GiftBoxRecord gr = new GiftBoxRecord(
                            g[0], g[2], g[1],
                            g[3], g[4], g[5], 
                            g[7], g[6]
                        );
                        // Field 5 picks the category: exactly "0" goes to box 0, and any other
                        // value, including an empty string, goes to box 1.
                        if (g[5].Equals("0"))
                        {
                            gfc.class_gb.addGiftBoxList(0, gr);
                        }
                        else
                        {
                            gfc.class_gb.addGiftBoxList(1, gr);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Friends the list.
    /// </summary>
    /// <returns>The list.</returns>
    public IEnumerator friendList()
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "friendlist.php";
        string send_data = "friendlist;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");
            // The friend list is cleared whenever "fdlists" exists, so an empty fdlists leaves no
            // friends.
            if (SplitUtility.isTagExist(tempdata, "fdlists"))
            { 
                //remove old list
                gfc.class_fd.clearFriendList();

                //add new list
                string lists = SplitUtility.GetStringFrom(tempdata, "fdlists");
                if(!lists.Equals(string.Empty) && SplitUtility.isTagExist(lists, "fdlist"))
                {
                    string[] eachList = SplitUtility.SplitStringByDefaultSymbol(lists);

                    ArrayList status0 = new ArrayList();
                    ArrayList status1 = new ArrayList();
                    ArrayList status2 = new ArrayList();
                    if (eachList.Length > 0)
                    {
                        for (int count = 0; count < eachList.Length; count++)
                        {
                            string[] ls = SplitUtility.GetStringListFrom(eachList[count], "fdlist");
                            // Field 3 is moved to the eighth argument. An entry needs indexes 0 to
                            // 8.
                            FriendRecord fd = new FriendRecord(ls[0], ls[1], ls[2], ls[4], ls[5],
                                                               ls[6], ls[7], ls[3], ls[8]);
                            // Field 6 is the status used for grouping. Values other than "0", "1"
                            // and "2" are not added to any group, so those friends are dropped.
                            if (ls[6].Equals("0")){
                                status0.Add(fd);
                            }else if (ls[6].Equals("1")){
                                status1.Add(fd);
                            }else if (ls[6].Equals("2")){
                                status2.Add(fd);
                            }
                        }
                    }
                    // Counts status 0 and status 2 entries together. For example, two entries of
                    // "0", three of "1" and one of "2" give 3.
                    int AllWaitingRecordCount = status0.Count + status2.Count;
                    // The groups are joined in the order 0, then 1, then 2. With the example
                    // above, the list reads 0,0,1,1,1,2.
                    status1.AddRange(status2);
                    status0.AddRange(status1);
                    // setFriendList receives the merged list and the count together, so the count
                    // must be taken before status1 absorbs status2.
                    gfc.class_fd.setFriendList(status0, AllWaitingRecordCount);
                }



            }

            // The random-friend list is parsed independently of fdlists, and each may appear
            // without the other.
            if (SplitUtility.isTagExist(tempdata, "randomlist"))
            {
                //remove old list
                gfc.class_rndfd.clearRandomFriendList();

                //add new list
                string lists = SplitUtility.GetStringFrom(tempdata, "randomlist");
                if (!lists.Equals(string.Empty) && SplitUtility.isTagExist(lists, "rfdlist"))
                {
                    string[] eachList = SplitUtility.SplitStringByDefaultSymbol(lists);
                    if (eachList.Length > 0)
                    {
                        for (int count = 0; count < eachList.Length; count++)
                        {
                            string[] ls = SplitUtility.GetStringListFrom(eachList[count], "rfdlist");
                            // Each suggested friend needs seven fields, indexes 0 to 6, passed in
                            // order.
                            RandomFriendRecord rfd = new RandomFriendRecord(ls[0], ls[1], ls[2], ls[3], ls[4], ls[5], ls[6]);
                            gfc.class_rndfd.addRandomFriendList(rfd);
                        }
                    }
                }
            }
        }
        finish = true;
    }

    /// <summary>
    /// Friends the request.
    /// </summary>
    /// <returns>The request.</returns>
    /// <param name="showid">Showid.</param>
    public IEnumerator friendRequest(string showid)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "friendrequest.php";
        // showid is appended as the fourth field.
        string send_data = "friendrequest;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + showid;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
        }
        finish = true;
    }

    /// <summary>
    /// Friends the accept.
    /// </summary>
    /// <returns>The accept.</returns>
    /// <param name="recordId">Record identifier.</param>
    public IEnumerator friendAccept(string recordId)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "friendaccept.php";
        // recordId is appended as the fourth field.
        string send_data = "friendaccept;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + recordId;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
        }
        finish = true;
    }

    /// <summary>
    /// Friends the delete.
    /// </summary>
    /// <returns>The delete.</returns>
    /// <param name="recordId">Record identifier.</param>
    public IEnumerator friendDelete(string recordId)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "frienddelete.php";
        string send_data = "frienddelete;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + recordId;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        { 
        }
        // The friend holder's pending-delete data is cleared whether or not a reply came back.
        gfc.class_fd.clearWaitingForDelData();
        finish = true;
    }


    /// <summary>
    /// Gets the carvan map.
    /// </summary>
    /// <returns>The carvan map.</returns>
    public IEnumerator getCarvanMap()
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "merchant.php";
        string send_data = "merchant;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            // The raw reply is passed, because getCarvanCommon extracts "data" itself.
            getCarvanCommon(res);
        }
        finish = true;
    }

    /// <summary>
    /// Gets the carvan common.
    /// </summary>
    /// <param name="res">Res.</param>
    public void getCarvanCommon(string res)
    {
        // Takes a full reply rather than its "data" section. merchantstart, merchantcancel,
        // merchantconfirm and getCarvanMap pass res straight in.
        string tempdata = SplitUtility.GetStringFrom(res, "data");
        if (SplitUtility.isTagExist(tempdata, "merchanting_team"))
        {
            string merch_team_list = SplitUtility.GetStringFrom(tempdata, "merchanting_team");
            if (!merch_team_list.Equals(string.Empty) && SplitUtility.isTagExist(merch_team_list, "merchanting"))
            {
                string[] eachmerchTeam = SplitUtility.SplitStringByDefaultSymbol(merch_team_list);
                if (eachmerchTeam.Length > 0)
                {
                    // The team detail list is replaced only when at least one "merchanting" entry
                    // arrived. An empty section keeps the old teams.
                    gfc.class_cd.clearCaravanTeamDetailList();
                    for (int count = 0; count < eachmerchTeam.Length; count++)
                    {
                        string[] ml = SplitUtility.GetStringListFrom(eachmerchTeam[count], "merchanting");
                        // Each team entry needs twelve fields, indexes 0 to 11, passed in order.
                        CaravanTeamDetailVar cd = new CaravanTeamDetailVar(ml[0],
                                                                           ml[1],
                                                                           ml[2],
                                                                           ml[3],
                                                                           ml[4],
                                                                           ml[5],
                                                                           ml[6],
                                                                           ml[7],
                                                                           ml[8],
                                                                           ml[9],
                                                                           ml[10],
                                                                           ml[11]
                        );
                        gfc.class_cd.addCaravanTeamDetailList(cd);
                    }
                }
            }
        }

        //===MerchantList===
        if (SplitUtility.isTagExist(tempdata, "merchants"))
        {
            string merchant_list = SplitUtility.GetStringFrom(tempdata, "merchants");
            if (!merchant_list.Equals(string.Empty) && SplitUtility.isTagExist(merchant_list, "merchant"))
            {
                string[] eachmerch = SplitUtility.SplitStringByDefaultSymbol(merchant_list);
                if (eachmerch.Length > 0)
                {
                    // The merchant list is likewise replaced only when new entries exist.
                    gfc.class_car.clearmerchant();
                    for (int count = 0; count < eachmerch.Length; count++)
                    {
                        string[] ml = SplitUtility.GetStringListFrom(eachmerch[count], "merchant");
                        // Each merchant entry needs eight fields, indexes 0 to 7.
                        CaravanRecord cr = new CaravanRecord(ml[0],
                                                                   ml[1],
                                                                   ml[2],
                                                                   ml[3],
                                                                   ml[4],
                                                                   ml[5],
                                                                   ml[6],
                                                                   ml[7]
                        );
                        gfc.class_car.addmerchant(cr);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gets the carvan detail.
    /// </summary>
    /// <returns>The carvan detail.</returns>
    public IEnumerator getCarvanDetail()
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "merchantteam.php";
        string send_data = "merchantteam;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            // The parsing below repeats getCarvanCommon's two sections, so the field layouts in
            // both places must change together.
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            //===MerchantTeam===
            if (SplitUtility.isTagExist(tempdata, "merchanting_team"))
            {
                string merch_team_list = SplitUtility.GetStringFrom(tempdata, "merchanting_team");
                if (!merch_team_list.Equals(string.Empty) && SplitUtility.isTagExist(merch_team_list, "merchanting"))
                {
                    string[] eachmerchTeam = SplitUtility.SplitStringByDefaultSymbol(merch_team_list);
                    if (eachmerchTeam.Length > 0)
                    {
                        gfc.class_cd.clearCaravanTeamDetailList();
                        for (int count = 0; count < eachmerchTeam.Length; count++)
                        {
                            string[] ml = SplitUtility.GetStringListFrom(eachmerchTeam[count], "merchanting");
                            CaravanTeamDetailVar cd = new CaravanTeamDetailVar(ml[0], 
                                                                               ml[1],
                                                                                ml[2],
                                                                                ml[3],
                                                                                ml[4],
                                                                                ml[5],
                                                                                ml[6],
                                                                                ml[7],
                                                                                ml[8],
                                                                                ml[9],
                                                                                ml[10],
                                                                                ml[11]
                            );
                            gfc.class_cd.addCaravanTeamDetailList(cd);
                        }
                    }
                }
            }

            //===MerchantList===
            if (SplitUtility.isTagExist(tempdata, "merchants"))
            {
                string merchant_list = SplitUtility.GetStringFrom(tempdata, "merchants");
                if (!merchant_list.Equals(string.Empty) && SplitUtility.isTagExist(merchant_list, "merchant"))
                {
                    string[] eachmerch = SplitUtility.SplitStringByDefaultSymbol(merchant_list);
                    if (eachmerch.Length > 0)
                    {
                        gfc.class_car.clearmerchant();
                        for (int count = 0; count < eachmerch.Length; count++)
                        {
                            string[] ml = SplitUtility.GetStringListFrom(eachmerch[count], "merchant");
                            CaravanRecord cr = new CaravanRecord(ml[0],
                                                                 ml[1],
                                                                 ml[2],
                                                                 ml[3],
                                                                 ml[4],
                                                                 ml[5],
                                                                 ml[6],
                                                                 ml[7]
                                                                );
                            gfc.class_car.addmerchant(cr);
                        }
                    }
                }
            }
        }
        finish = true;
    }

    /// <summary>
    /// Merchants the start.
    /// </summary>
    /// <returns>The start.</returns>
    /// <param name="MerchantUuid">Merchant uuid.</param>
    /// <param name="TeamNum">Team number.</param>
    /// <param name="PetUuid">Pet uuid.</param>
    public IEnumerator merchantstart(string MerchantUuid,string TeamNum,string PetUuid)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "merchantstart.php";
        // The three arguments follow the credentials in the order merchant, team, pet.
        string send_data = "merchantstart;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + MerchantUuid + ";" + TeamNum + ";" + PetUuid;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            // The reply carries the refreshed team and merchant lists, which are parsed the same
            // way as in getCarvanMap.
            getCarvanCommon(res);
        }
        finish = true;
    }

    /// <summary>
    /// Merchants the cancel.
    /// </summary>
    /// <returns>The cancel.</returns>
    /// <param name="TeamNum">Team number.</param>
    public IEnumerator merchantcancel(string TeamNum)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "merchantcancel.php";
        string send_data = "merchantcancel;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + TeamNum;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            // Cancelling returns the same caravan sections, which are refreshed here.
            getCarvanCommon(res);
        }
        finish = true;
    }

    /// <summary>
    /// Merchants the confirm.
    /// </summary>
    /// <returns>The confirm.</returns>
    /// <param name="TeamNum">Team number.</param>
    public IEnumerator merchantconfirm(string TeamNum)
    {
        // Clears the shared flag for this request.
        finish = false;
        Debug.Log("merchantconfirm run");
        string url = Master.URL + "merchantconfirm.php";
        string send_data = "merchantconfirm;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + TeamNum;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            //===CountNotification===
            string[] count_info = SplitUtility.GetStringListFrom(tempdata, "count_notification");
            // Read without checking for the tag, and indexed up to 3. It is passed as 0, 1, 3, 2,
            // in the same order component_playerDataSplit uses for these counts.
            DataMaster.PlayerData.updateNotificationCount(count_info[0], count_info[1], 
                                                          count_info[3], 
                                                          count_info[2]);

            // The top bar is redrawn after a collect, so the pay-out comes with the player data.
            if (SplitUtility.isTagExist(tempdata, "basic"))
            {
                component_playerDataSplit(SplitUtility.GetStringFrom(tempdata, "basic"));
            }

            //=== show text
            if (SplitUtility.isTagExist(tempdata, "success_text"))
            {
                string st = SplitUtility.GetStringFrom(tempdata, "success_text");
                // The result text goes to the caravan popup controller through returnShow.
                gfc.mpues.returnShow = st;
            }

            // Parses the caravan lists from res again, since getCarvanCommon does its own "data"
            // lookup.
            getCarvanCommon(res);
        }
        finish = true;
    }

    /// <summary>
    /// Gets the rank list.
    /// </summary>
    /// <returns>The rank list.</returns>
    public IEnumerator rankList()
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "rank.php";
        string send_data = "rank;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            //===戰力排行===
            if (SplitUtility.isTagExist(tempdata, "battle_r"))
            {
                // Each ranking section has an optional "info" header and an optional "rs" list of
                // "r" records. The same shape is used for battle power, money and challenge.
                string bp_ranking_data = SplitUtility.GetStringFrom(tempdata, "battle_r");

                //top_n
                if (SplitUtility.isTagExist(bp_ranking_data, "info"))
                {
                    string[] top_n_info = SplitUtility.GetStringListFrom(bp_ranking_data, "info");
                    // The header needs four fields, indexes 0 to 3.
                    gfc.class_rank.setBattlePowerRankingInfo(new RankInfo(top_n_info[0], top_n_info[1], top_n_info[2], top_n_info[3]));
                }

                //me_and_before_1_person_and_after_5_persons
                if (SplitUtility.isTagExist(bp_ranking_data, "rs"))
                {
                    string me_and_before_1_person_and_after_5_persons = SplitUtility.GetStringFrom(bp_ranking_data, "rs");
                    string[] rankList = SplitUtility.SplitStringByDefaultSymbol(me_and_before_1_person_and_after_5_persons);
                    if (rankList.Length > 0)
                    {
                        // The ranking is replaced only when at least one record arrived.
                        gfc.class_rank.clearBattlePowerRanking();
                        for (int count = 0; count < rankList.Length; count++)
                        {
                            string[] bpr = SplitUtility.GetStringListFrom(rankList[count], "r");
                            // Battle power and money records take six fields each.
                            gfc.class_rank.addBattlePowerRanking(new BattlePowerRankRecord(bpr[0], bpr[1], bpr[2], bpr[3], bpr[4], bpr[5]));
                        }
                    }
                }
            }

            //===賺幣排行===
            if (SplitUtility.isTagExist(tempdata, "money_r"))
            {
                string bp_ranking_data = SplitUtility.GetStringFrom(tempdata, "money_r");

                //top_n
                if (SplitUtility.isTagExist(bp_ranking_data, "info"))
                {
                    string[] top_n_info = SplitUtility.GetStringListFrom(bp_ranking_data, "info");
                    gfc.class_rank.setMoneyRankingInfo(new RankInfo(top_n_info[0], top_n_info[1], top_n_info[2], top_n_info[3]));
                }

                //me_and_before_1_person_and_after_5_persons
                if (SplitUtility.isTagExist(bp_ranking_data, "rs"))
                {
                    string me_and_before_1_person_and_after_5_persons = SplitUtility.GetStringFrom(bp_ranking_data, "rs");
                    string[] rankList = SplitUtility.SplitStringByDefaultSymbol(me_and_before_1_person_and_after_5_persons);
                    if (rankList.Length > 0)
                    {
                        gfc.class_rank.clearMoneyRanking();
                        for (int count = 0; count < rankList.Length; count++)
                        {
                            string[] bpr = SplitUtility.GetStringListFrom(rankList[count], "r");
                            gfc.class_rank.addMoneyRanking(new MoneyRankRecord(bpr[0], bpr[1], bpr[2], bpr[3], bpr[4], bpr[5]));
                        }
                    }
                }
            }

            //===挑戰排行===
            if (SplitUtility.isTagExist(tempdata, "challenge_r"))
            {
                string challengeData = SplitUtility.GetStringFrom(tempdata, "challenge_r");

                //top_n
                if (SplitUtility.isTagExist(challengeData, "info"))
                {
                    string[] top_n_info = SplitUtility.GetStringListFrom(challengeData, "info");
                    gfc.class_rank.setChallengeRankingInfo(new RankInfo(top_n_info[0], top_n_info[1], top_n_info[2], top_n_info[3]));
                }

                //me_and_before_1_person_and_after_5_persons
                if (SplitUtility.isTagExist(challengeData, "rs"))
                {
                    string me_and_before_1_person_and_after_5_persons = SplitUtility.GetStringFrom(challengeData, "rs");
                    string[] rankList = SplitUtility.SplitStringByDefaultSymbol(me_and_before_1_person_and_after_5_persons);
                    if (rankList.Length > 0)
                    {
                        gfc.class_rank.clearChallengeRanking();
                        for (int count = 0; count < rankList.Length; count++)
                        {
                            string[] bpr = SplitUtility.GetStringListFrom(rankList[count], "r");
                            // Challenge records take nine fields, indexes 0 to 8.
                            gfc.class_rank.addChallengeRanking(new ChallengeRankRecord(bpr[0], bpr[1], bpr[2], bpr[3], bpr[4], bpr[5], bpr[6], bpr[7], bpr[8]));
                        }
                    }
                }
            }
        }

        finish = true;
    }

    /// <summary>
    /// Missions the list.
    /// </summary>
    /// <returns>The list.</returns>
    public IEnumerator missionList()
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "stage.php";
        string send_data = "stage;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            // Looks for the tags "category0", "category1" and "category2" in turn.
            for (int categoryCount = 0; categoryCount < 3; categoryCount++)
            {
                if (SplitUtility.isTagExist(tempdata, "category" + categoryCount))
                {
                    // A new MissionStageList is appended for each category tag found.
                    // getMissionList(categoryCount) then addresses it by category number, which
                    // lines up only when every lower-numbered category was also present and the
                    // holder started empty.
                    gfc.class_mission.addMissionList(new MissionStageList());

                    string[] category = SplitUtility.GetStringListFrom(tempdata, "category" + categoryCount);
                    if (category.Length > 0)
                    {
                        gfc.class_mission.getMissionList(categoryCount).clearPicNameList();
                        for (int count = 0; count < category.Length; count++)
                        {
                            // Each field of the category is one picture name, added in order.
                            gfc.class_mission.getMissionList(categoryCount).addPicNameList(category [count]);
                        }
                    }
                }
            }
        }
        finish = true;
    }

    /// <summary>
    /// Gets the stage.
    /// </summary>
    /// <returns>The stage.</returns>
    /// <param name="inputstage">Inputstage.</param>
    public IEnumerator getStage(string inputstage)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "stagemap.php";
        string send_data = "stagemap;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + inputstage;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data"); 

            //===Ticket
            if (SplitUtility.isTagExist(tempdata, "ticket"))
            {
                // The raid ticket count is updated only when the tag is present.
                gfc.class_map.setCurrRaidTicketQuan(SplitUtility.GetStringFrom(tempdata, "ticket"));
            }    

            //===map===
            if (SplitUtility.isTagExist(tempdata, "map"))
            {
                string[] map = SplitUtility.GetStringListFrom(tempdata, "map");

                // Existing stages are cleared only inside the "map" branch. Stages are added below
                // even without a "map" tag.
                gfc.class_map.clearMapStage();
                gfc.class_map.init(map[0], map[1], map[2]);
            }

            //===stages===
            string tempstages = SplitUtility.GetStringFrom(tempdata, "stages");
            // The stages section is read without a tag check. Stages are parsed only if at least
            // one "stage" tag is inside.
            if (SplitUtility.isTagExist(tempstages, "stage"))
            {
                string[] stage = SplitUtility.SplitStringByDefaultSymbol(tempstages);
                if(stage.Length > 0)
                {
                    for (int count = 0; count < stage.Length; count++)
                    {
                        if (SplitUtility.isTagExist(stage[count], "info"))
                        {
                            string[] info = SplitUtility.GetStringListFrom(stage[count], "info");

                            // Stages without an "info" tag are skipped entirely. Info needs six
                            // fields.
                            Stage tmps = new Stage(info[0], info[1], info[2], info[3], info[4], info[5]);

                            if (SplitUtility.isTagExist(stage[count], "drop"))
                            {
                                string[] drops = SplitUtility.GetStringListFrom(stage[count], "drop");

                                // Drop fields come in pairs, and an odd count or no fields adds
                                // nothing. For example, four fields give two records, built from
                                // fields 0 and 1 and from fields 2 and 3.
                                if (drops.Length > 0 && drops.Length % 2 == 0)
                                {
                                    for (int dropCount = 0; dropCount < drops.Length; dropCount += 2)
                                    {
                                        tmps.addExpectedDropItem(new ExpectedDropItemRecord(drops[dropCount], drops[dropCount + 1]));
                                    }
                                }
                            }

                            // Always adds exactly three entries, for d0, d1 and d2, so a
                            // difficulty's position in the list equals its number even when some
                            // are missing.
                            for (int diffCount = 0; diffCount < 3; diffCount++)
                            {
                                if (SplitUtility.isTagExist(stage[count], "d" + diffCount))
                                {
                                    //d0 == easy diff.
                                    //d1 == normal diff.
                                    //d2 == hard diff.
                                    string[] diff = SplitUtility.GetStringListFrom(stage[count], "d" + diffCount);
                                    // Fields 1 and 2 must parse as integers, and fields 3 and 4 go
                                    // through StringUtility.StringToBool. A non-numeric value
                                    // throws and stops the coroutine.
                                    tmps.addDiffList(
											new StageEachDiffcultyDetail(
												diff[0],
                                                int.Parse(diff[1]),
                                                int.Parse(diff[2]),
                                                StringUtility.StringToBool(diff[3]),
                                                StringUtility.StringToBool(diff[4])
                                            )
                                        );
                                }
                                else
                                {
                                    // A null entry keeps the slot for a difficulty the stage does
                                    // not have.
                                    tmps.addDiffList(null);
                                }
                            }
                            // Stages are added in the order they appear in the reply.
                            gfc.class_map.addMapStage(tmps);
                        }
                    }
                }
            }
        }
        finish = true;
    }

    /// <summary>
    /// Gets the pet detail.
    /// </summary>
    /// <returns>The pet detail.</returns>
    public IEnumerator getPetDetail()
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "petdata.php";
        string send_data = "petdata;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            //===PetData===
            if (SplitUtility.isTagExist(tempdata, "is_pet"))
            {
                // The whole "data" section is split by the default symbol here, not an inner
                // wrapper, after checking that at least one "is_pet" tag exists.
                string[] IsPet = SplitUtility.SplitStringByDefaultSymbol(tempdata);
                // All pet details are cleared before the split results are added back.
                gfc.class_pd.clearPetDetail();
                for (int i = 0; i < IsPet.Length; i++)
                {
                    if (!IsPet[i].Equals(string.Empty))
                    {
                        //sub string of PetData
                        string[] pd = SplitUtility.GetStringListFrom(IsPet[i], "pet_data");

                        //sub string of EquipData
                        string EquipData = SplitUtility.GetStringFrom(IsPet[i], "equip_data");

                        //sub string of each Equip
                        string[] equip = SplitUtility.SplitString(EquipData, "{|~#}");

                        //設定玩家目前穿戴的裝備
                        string[] eq = new string[4]{"0","0","0","0"};
                        // Up to four equip slots are filled in order. Unfilled slots keep "0", and
                        // a fifth equip would run past the array.
                        for (int j = 0; j < equip.Length; j++)
                        {
                            eq[j] = SplitUtility.GetStringFrom(equip[j], "equip");
                        }

                        string[] SkillData = SplitUtility.GetStringListFrom(IsPet[i], "skill_data");
                        string[] FinalData = SplitUtility.GetStringListFrom(IsPet[i], "final_data");
                        string[] SellData = SplitUtility.GetStringListFrom(IsPet[i], "sell_data");

                        // Builds the record from the pieces, then attaches the passive skills
                        // parsed from the same entry string.
                        PetRecord pr = applyPetRecord(pd, eq, SkillData, FinalData, SellData);
                        applyPetPassiveSkill(pr, IsPet[i]);
                        gfc.class_pd.addPetDetail(pr);
                    }
                }
            }
        }
        finish = true;
    }

    /// <summary>
    /// Maps the parsed field lists onto PetRecord's positional constructor. pd needs indexes 0 to
    /// 25, with 24 and 25 placed after eq, SkillData needs 2 entries, FinalData needs 7, and
    /// SellData is passed whole. getPetDetail, getPetAllDetail and getAtlas share it.
    /// </summary>
    private PetRecord applyPetRecord(string[] pd, string[] eq, string[] SkillData, string[] FinalData, string[] SellData){
        return new PetRecord(pd[0], pd[1], pd[2], 
            pd[3], pd[4], pd[5], 
            pd[6], pd[7], pd[8],
            pd[9], pd[10], pd[11],
            pd[12], pd[13], pd[14],
            pd[15], pd[16], pd[17],
            pd[18], pd[19], pd[20],
            pd[21], pd[22], pd[23],
            eq, pd[24], SkillData[0], SkillData[1], FinalData[0], FinalData[1], FinalData[2], 
            FinalData[3], FinalData[4], FinalData[5], FinalData[6], pd[25], SellData);
    }

    /// <summary>
    /// Reads "passive_skill_data" from one pet entry, splits it with the explicit separator string
    /// here, and adds one PetPassiveSkill per piece. Each piece needs five "passive_data" fields.
    /// </summary>
    private void applyPetPassiveSkill(PetRecord pr, string petstr){
        string PassiveSkillData = SplitUtility.GetStringFrom(petstr, "passive_skill_data");
        string[] PassiveSkill = SplitUtility.SplitString(PassiveSkillData, "{|#~}");
        for (int j = 0; j < PassiveSkill.Length; j++)
        {
            string[] ps = SplitUtility.GetStringListFrom(PassiveSkill[j], "passive_data");
            pr.addPetSkill(new PetPassiveSkill(ps[0], ps[1], ps[2], ps[3], ps[4]));
        }
    }

    /// <summary>
    /// Gets all pet detail.
    /// </summary>
    /// <returns>The all pet detail.</returns>
    public IEnumerator getPetAllDetail()
    {
        // Clears the shared flag for this request.
        finish = false;

        // One request fetches pets, equipment and teams together. Each section is parsed only if
        // its tag is present, replacing what getPetDetail, getEQDetail and getTeamDetail load on
        // their own.
        string url = Master.URL + "alldata.php";
        string send_data = "alldata;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            //===PetData===
            if (SplitUtility.isTagExist(tempdata, "AllPetData"))
            {
                string AllPetData = SplitUtility.GetStringFrom(tempdata, "AllPetData");

                //===PetData===
                if (SplitUtility.isTagExist(AllPetData, "is_pet"))
                {
                    // The pet entries here come from the "AllPetData" section rather than the
                    // whole "data" text, unlike in getPetDetail.
                    string[] IsPet = SplitUtility.SplitStringByDefaultSymbol(AllPetData);
                    gfc.class_pd.clearPetDetail();
                    for (int i = 0; i < IsPet.Length; i++)
                    {
                        if (!IsPet[i].Equals(string.Empty))
                        {
                            //sub string of PetData
                            string[] pd = SplitUtility.GetStringListFrom(IsPet[i], "pet_data");

                            //sub string of EquipData
                            string EquipData = SplitUtility.GetStringFrom(IsPet[i], "equip_data");

                            //sub string of each Equip
                            string[] equip = SplitUtility.SplitString(EquipData, "{|~#}");

                            //設定玩家目前穿戴的裝備
                            string[] eq = new string[4] { "0", "0", "0", "0" };
                            for (int j = 0; j < equip.Length; j++)
                            {
                                eq[j] = SplitUtility.GetStringFrom(equip[j], "equip");
                            }

                            string[] SkillData = SplitUtility.GetStringListFrom(IsPet[i], "skill_data");
                            string[] FinalData = SplitUtility.GetStringListFrom(IsPet[i], "final_data");
                            string[] SellData = SplitUtility.GetStringListFrom(IsPet[i], "sell_data");

                            PetRecord pr = applyPetRecord(pd, eq, SkillData, FinalData, SellData);
                            applyPetPassiveSkill(pr, IsPet[i]);
                            gfc.class_pd.addPetDetail(pr);
                        }
                    }
                }
            }

            //===EquipData===
            if (SplitUtility.isTagExist(tempdata, "AllEquipData"))
            {
                string AllEquipData = SplitUtility.GetStringFrom(tempdata, "AllEquipData");

                if (SplitUtility.isTagExist(AllEquipData, "equip_data"))
                {
                    string EquipData = SplitUtility.GetStringFrom(AllEquipData, "equip_data");
                    Debug.Log(EquipData);
                    string[] equip = SplitUtility.SplitStringByDefaultSymbol(EquipData);
                    gfc.class_ed.clearEQData();
                    for (int i = 0; i < equip.Length; i++)
                    {
                        if (!equip[i].Equals(string.Empty))
                        {
                            //sub string of equip
                            string[] eq = SplitUtility.GetStringListFrom(equip[i], "equip");

                            // Field 3 is the type key used for the per-type bucket below.
                            string EQType = eq[3];

                            // Each equipment entry needs seventeen fields, indexes 0 to 16, passed
                            // in order.
                            EquipmentRecord eqd = new EquipmentRecord(
                                eq[0], eq[1], eq[2], 
                                eq[3], eq[4],
                                eq[5], eq[6], 
                                eq[7], eq[8],
                                eq[9], eq[10], 
                                eq[11], eq[12],
                                eq[13], eq[14], 
                                eq[15], eq[16]
                            );

                            // Each record is stored twice, in its type bucket and in the full
                            // list. Both were reset by clearEQData.
                            gfc.class_ed.addTypeEQData(EQType, eqd);
                            gfc.class_ed.addEQData(eqd);
                        }
                    }
                }
            }

            //===TeamData===
            if (SplitUtility.isTagExist(tempdata, "all_team"))
            {
                string allTeamData = SplitUtility.GetStringFrom(tempdata, "all_team");
                // Empty split results are skipped by the check below.
                string[] Team = SplitUtility.SplitStringByDefaultSymbol(allTeamData);
                gfc.class_td.clearTeamDetail();
                for (int i = 0; i < Team.Length; i++)
                {
                    if (!Team[i].Equals(string.Empty))
                    {
                        //sub string of TeamDetail
                        string TeamDetail = SplitUtility.GetStringFrom(Team[i], "team");

                        //sub string of TeamData
                        string[] td = SplitUtility.GetStringListFrom(TeamDetail, "team_data");

                        //sub string of TeamPet
                        string tp = SplitUtility.GetStringFrom(TeamDetail, "team_pet");

                        //sub string of each Pet
                        string[] tpd = SplitUtility.SplitString(tp, "{|~#}");

                        //設定玩家目前隊伍
                        string[] tpdetail = new string[6] { "0", "0", "0", "0", "0", "0" };
                        // Up to six pet slots per team are filled in order. Unfilled slots stay
                        // "0", and a seventh pet would run past the array.
                        for (int j = 0; j < tpd.Length; j++)
                        {
                            tpdetail[j] = SplitUtility.GetStringFrom(tpd[j], "pet");
                        }

                        // team_data needs three fields, indexes 0 to 2.
                        TeamDataRecord tdr = new TeamDataRecord(td[0], td[1], td[2], tpdetail);
                        gfc.class_td.addTeamDetail(tdr);
                    }
                }
            }
        }
        finish = true;
    }

    /// <summary>
    /// Gets the EQ detail.
    /// </summary>
    /// <returns>The EQ detail.</returns>
    public IEnumerator getEQDetail()
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "equipdata.php";
        string send_data = "equipdata;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            //===EquipData===
            if (SplitUtility.isTagExist(tempdata, "equip_data"))
            {
                string EquipData = SplitUtility.GetStringFrom(tempdata, "equip_data");
                // Same equipment layout and storage as the AllEquipData branch of getPetAllDetail.
                string[] equip = SplitUtility.SplitStringByDefaultSymbol(EquipData);
                gfc.class_ed.clearEQData();
                for (int i = 0; i < equip.Length; i++)
                {
                    if (!equip[i].Equals(string.Empty))
                    {
                        //sub string of equip
                        string[] eq = SplitUtility.GetStringListFrom(equip[i], "equip");

                        string EQType = eq[3];

                        EquipmentRecord eqd = new EquipmentRecord(
                            eq[0], eq[1], eq[2], 
                            eq[3], eq[4],
                            eq[5], eq[6], 
                            eq[7], eq[8],
                            eq[9], eq[10], 
                            eq[11], eq[12],
                            eq[13], eq[14], 
                            eq[15], eq[16]
                        );

                        gfc.class_ed.addTypeEQData(EQType, eqd);
                        gfc.class_ed.addEQData(eqd);
                    }
                }
            }
        }
        finish = true;
    }

    /// <summary>
    /// Gets the team detail.
    /// </summary>
    /// <returns>The team detail.</returns>
    public IEnumerator getTeamDetail()
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "teamdata.php";
        string send_data = "teamdata;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string DelDataTag = SplitUtility.GetStringFrom(res, "data");

            //===TeamData===
            if (SplitUtility.isTagExist(DelDataTag, "all_team"))
            {
                // Team parsing matches the all_team branch of getPetAllDetail.
                string tempdata = SplitUtility.GetStringFrom(DelDataTag, "all_team");
                string[] Team = SplitUtility.SplitStringByDefaultSymbol(tempdata);
                gfc.class_td.clearTeamDetail();
                for (int i = 0; i < Team.Length; i++)
                {
                    if (!Team[i].Equals(string.Empty))
                    {
                        //sub string of TeamDetail
                        string TeamDetail = SplitUtility.GetStringFrom(Team[i], "team");

                        //sub string of TeamData
                        string[] td = SplitUtility.GetStringListFrom(TeamDetail, "team_data");

                        //sub string of TeamPet
                        string tp = SplitUtility.GetStringFrom(TeamDetail, "team_pet");

                        //sub string of each Pet
                        string[] tpd = SplitUtility.SplitString(tp, "{|~#}");

                        //設定玩家目前隊伍
                        string[] tpdetail = new string[6] { "0", "0", "0", "0", "0", "0" };
                        for (int j = 0; j < tpd.Length; j++)
                        {
                            tpdetail[j] = SplitUtility.GetStringFrom(tpd[j], "pet");
                        }

                        TeamDataRecord tdr = new TeamDataRecord(td[0], td[1], td[2], tpdetail);
                        gfc.class_td.addTeamDetail(tdr);
                    }
                }
            }
        }
        finish = true;
    }

    /// <summary>
    /// Gets the draw detail.
    /// </summary>
    /// <returns>The draw detail.</returns>
    /// <param name="DrawPoolUuid">Draw pool uuid.</param>
    /// <param name="Times">Times.</param>
    public IEnumerator getDrawDetail(string DrawPoolUuid, string Times)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "drawsystem.php";
        string send_data = "drawsystem;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + DrawPoolUuid + ";" + Times;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            // Times is a choice code, not a count. "1" records 1 draw, "2" records 5 and "3"
            // records 10. Other numbers leave DataMaster.DrawTimes unchanged, and non-numeric text
            // throws.
            switch (int.Parse(Times))
            {
                case 1:
                    DataMaster.DrawTimes = 1; break;
                case 2:
                    DataMaster.DrawTimes = 5; break;
                case 3:
                    DataMaster.DrawTimes = 10; break;
            }
            // The whole raw reply is kept unparsed for whatever reads DataMaster.DrawData next.
            DataMaster.DrawData = res;
        }
        finish = true;
    }

    /// <summary>
    /// Gets the re new team.
    /// </summary>
    /// <returns>The re new team.</returns>
    /// <param name="TeamMemberUuid">Team member uuid.</param>
    public IEnumerator getReNewTeam(string[] TeamMemberUuid)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "teamupdate.php";
        // The parentheses make this integer addition. For example, WhichTeam 0 sends "1"; without
        // them the string would gain "0" then "1".
        string send_data = "teamupdate;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + (gfc.mputs.WhichTeam + 1);
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        for (int count = 0; count < TeamMemberUuid.Length; count++)
        {
            // Each member uuid is encrypted separately and sent as repeated "member[]" fields, in
            // array order.
            form.AddField("member[]", SecurityUtility.encrypt(TeamMemberUuid[count]));
        }

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
        }
        finish = true;
    }

    /// <summary>
    /// Gets the re new EQ.
    /// </summary>
    /// <returns>The re new EQ.</returns>
    /// <param name="EQPos">EQ position.</param>
    /// <param name="EQID">EQID.</param>
    /// <param name="Uuid">Uuid.</param>
    public IEnumerator getReNewEQ(string EQPos, string EQID, string Uuid)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "petequip.php";
        // Arguments are sent in the order pet uuid, slot position, equipment id, which differs
        // from the parameter order.
        string send_data = "petequip;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + Uuid + ";" + EQPos + ";" + EQID;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));
        if (res != null)
        {
        }
        finish = true;
    }

    /// <summary>
    /// Battles the info.
    /// </summary>
    /// <returns>The info.</returns>
    /// <param name="mode">Mode.</param>
    /// <param name="extravalue">Extravalue.</param>
    public IEnumerator battleInfo(string mode, string extravalue, string difficult)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "battle.php";
        // mode, extravalue and difficult follow the credentials in that order.
        string send_data = "battle;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + mode + ";" + extravalue + ";" + difficult;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
			// The full raw reply, wrapper included, is stored unparsed.
			DataMaster.BattleStrData = res;
        }

        finish = true;
    }

    /// <summary>
    /// Gets the pet upgrade.
    /// </summary>
    /// <returns>The pet upgrade.</returns>
    /// <param name="Petuuid">Petuuid.</param>
    /// <param name="Feed_type">Feed type.</param>
    /// <param name="Feed_value">Feed value.</param>
    public IEnumerator getPetUpgrade(string Petuuid, string[] Feed_type, string[] Feed_value)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "petupgrade.php";
        string send_data = "petupgrade;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + Petuuid;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        // Feed types and feed values go out as two separate repeated fields, each in its own array
        // order.
        for (int count = 0; count < Feed_type.Length; count++)
        {
            form.AddField("feed_type[]", SecurityUtility.encrypt(Feed_type[count]));
        }
        for (int count = 0; count < Feed_value.Length; count++)
        {
            form.AddField("feed_value[]", SecurityUtility.encrypt(Feed_value[count]));
        }

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
        }
        finish = true;
    }

    /// <summary>
    /// Gets the EQ upgrade state.
    /// </summary>
    /// <returns>The EQ upgrade state.</returns>
    /// <param name="EQUuid">EQ uuid.</param>
    public IEnumerator getEQUpgradeState(string EQUuid)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "equipupgradeneeds.php";
        Debug.Log("EQUuid" + EQUuid);
        string send_data = "equipupgradeneeds;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + EQUuid;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string DelDataTag = SplitUtility.GetStringFrom(res, "data");
            if (SplitUtility.isTagExist(DelDataTag, "equip"))
            {
                // The upgrade popup controller's EQData is overwritten only when an "equip" tag
                // exists. Otherwise its earlier array stays.
                gfc.mpuequgs.EQData = SplitUtility.GetStringListFrom(DelDataTag, "equip");
            }

            // The evolve item list is cleared even when the reply has no "evolve_data", so a
            // missing section means no items.
            gfc.class_eqei.clearEQData();
            if (SplitUtility.isTagExist(DelDataTag, "evolve_data"))
            {
                string evolvedata = SplitUtility.GetStringFrom(DelDataTag, "evolve_data");

                string[] eachEvolve = SplitUtility.SplitStringByDefaultSymbol(evolvedata);
                for (int i = 0; i < eachEvolve.Length; i++)
                {
                    //sub string of EquipItemData
                    string[] itemdetail = SplitUtility.GetStringListFrom(eachEvolve[i], "item");

                    // Each evolve item needs three fields, indexes 0 to 2.
                    EQEvolveItemRecord id = new EQEvolveItemRecord(
                        itemdetail[0], 
                        itemdetail[1], 
                        itemdetail[2]);

                    gfc.class_eqei.addEQData(id);
                }
            }
        }
        finish = true;
    }

    /// <summary>
    /// Gets the EQ upgrade.
    /// </summary>
    /// <returns>The EQ upgrade.</returns>
    /// <param name="EQUuid">EQ uuid.</param>
    public IEnumerator getEQUpgrade(string EQUuid)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "equipupgrade.php";
        string send_data = "equipupgrade;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + EQUuid;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
        }
        finish = true;
    }

    /// <summary>
    /// Gets the EQ evolve.
    /// </summary>
    /// <returns>The EQ evolve.</returns>
    /// <param name="EQUuid">EQ uuid.</param>
    public IEnumerator getEQEvolve(string EQUuid)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "equipevolve.php";
        string send_data = "equipevolve;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + EQUuid;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
        }
        finish = true;
    }

    /// <summary>
    /// Gets the atlas.
    /// </summary>
    /// <returns>The atlas.</returns>
    public IEnumerator getAtlas()
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "atlas.php";
        string send_data = "atlas;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            // The atlas is cleared once a reply exists, before any tag is checked.
            gfc.class_atlas.clearAtlasDetail();
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            //===PetData===
            if (SplitUtility.isTagExist(tempdata, "is_pet"))
            {
                // Like getPetDetail, this splits the whole "data" text. It also clears class_pd,
                // although the records built here go to the atlas.
                string[] IsPet = SplitUtility.SplitStringByDefaultSymbol(tempdata);
                gfc.class_pd.clearPetDetail();
                for (int i = 0; i < IsPet.Length; i++)
                {
                    if (!IsPet[i].Equals(string.Empty))
                    {
                        //sub string of PetData
                        string[] pd = SplitUtility.GetStringListFrom(IsPet[i], "pet_data");

                        //設定玩家目前穿戴的裝備
                        string[] eq = new string[4] { "0", "0", "0", "0" };

                        string[] SkillData = SplitUtility.GetStringListFrom(IsPet[i], "skill_data");
                        // The atlas takes its stat list from "max_data" where other pet requests
                        // use "final_data". The equipment stays at four "0" slots.
                        string[] FinalData = SplitUtility.GetStringListFrom(IsPet[i], "max_data");
                        string[] SellData = SplitUtility.GetStringListFrom(IsPet[i], "sell_data");
                        // Field 12 is copied over field 10 before the record is built, so
                        // PetRecord sees the same value in both positions.
                        pd[10] = pd[12];
                        PetRecord pr = applyPetRecord(pd, eq, SkillData, FinalData, SellData);
                        applyPetPassiveSkill(pr, IsPet[i]);
                        // Field 0 is one-based. For example, pet "1" goes to atlas slot 0. The
                        // same record is also appended to the atlas detail list.
                        gfc.class_atlas.setPetRecordArray(int.Parse(pd[0]) - 1, pr);
                        gfc.class_atlas.addAtlasDetail(pr);
                    }
                }
            }
        }
        finish = true;
    }

    /// <summary>
    /// Uses the battle skip.
    /// </summary>
    /// <returns>The battle skip.</returns>
    /// <param name="storyNum">Story number.</param>
    /// <param name="difficult">Difficult.</param>
    /// <param name="skipCount">Skip count.</param>
    public IEnumerator useBattleSkip(string storyNum, string difficult, int skipCount)
    {
        Debug.Log("storyNum: "+storyNum + " /difficult: " + difficult + " /skipCount: " + skipCount);
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "battleskip.php";
        // skipCount is converted to its decimal text when concatenated.
        string send_data = "battleskip;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + storyNum + ";" + difficult + ";" + skipCount;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            // The whole "data" section goes to the raid popup controller's raiddata field, before
            // "basic" is parsed out of it.
            gfc.mpurgs.raiddata = tempdata;

            if (SplitUtility.isTagExist(tempdata, "basic"))
            {
                string basic = SplitUtility.GetStringFrom(tempdata, "basic");
                component_playerDataSplit(basic);
            }
        }
        finish = true;
    }

    /// <summary>
    /// Achieves the got gift.
    /// </summary>
    /// <returns>The got gift.</returns>
    /// <param name="uuid">UUID.</param>
    public IEnumerator achieveGotGift(string uuid)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "achievementrewardget.php";
        string send_data = "achievementrewardget;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + uuid;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");
            // Achievements are rebuilt first. success_text is then read without a tag check, so it
            // overwrites returnShow on every reply.
            component_playerAchievement(tempdata);
            string st = SplitUtility.GetStringFrom(tempdata, "success_text");
            gfc.mpuachieve.returnShow = st;
            //===user===
            component_playerDataSplit(tempdata);
        }
        finish = true;
    }

    /// <summary>
    /// Achieves the name change.
    /// </summary>
    /// <returns>The name change.</returns>
    /// <param name="uuid">UUID.</param>
    public IEnumerator achieveNameChange(string uuid)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "achievementset.php";
        // uuid is appended as the fourth field.
        string send_data = "achievementset;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + uuid;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
        }
        finish = true;

    }
    /// <summary>
    /// Gets the pet evolve needs item.
    /// </summary>
    /// <returns>The pet evolve needs item.</returns>
    /// <param name="PetUuid">Pet uuid.</param>
    public IEnumerator getPetEvolveNeedsItem(string PetUuid)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "petevolveneedsitem.php";
        string send_data = "petevolveneedsitem;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + PetUuid;
				WWWForm form = new WWWForm();
				form.AddField ("action", SecurityUtility.encrypt (send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
            string DelDataTag = SplitUtility.GetStringFrom(res, "data");

            // The evolve list is cleared before the tag check, so a reply without "evolve_data"
            // leaves it empty.
            gfc.class_pei.clearPetData();
				if(SplitUtility.isTagExist(DelDataTag, "evolve_data"))
				{
					string evolvedata = SplitUtility.GetStringFrom(DelDataTag, "evolve_data");

				    string[] eachEvolve = SplitUtility.SplitStringByDefaultSymbol(evolvedata);
				    for (int i = 0; i < eachEvolve.Length; i++)
				    {
						if (!eachEvolve[i].Equals(string.Empty))
						{
							string EcolceDetail = SplitUtility.GetStringFrom(eachEvolve[i], "evolve");

							//sub string of PetData
							string[] pdAll = SplitUtility.GetStringListFrom(EcolceDetail, "pet_data");
							//sub string of skilldata
							string[] SkillData = SplitUtility.GetStringListFrom(EcolceDetail, "skill_data");


                            // Only selected pet_data fields are used: 1, 5 and 7 are skipped, and
                            // indexes up to 21 must exist. The two skill fields are appended last.
                            PetDataRecord pdr = new PetDataRecord(
                                pdAll[0],
                                pdAll[2],
                                pdAll[3],
    							pdAll[4],
    							pdAll[6],
                                pdAll[8],
                                pdAll[9],
    							pdAll[10],
    							pdAll[11], pdAll[12],
    							pdAll[13], pdAll[14],
    							pdAll[15], pdAll[16],
    							pdAll[17], pdAll[18],
    							pdAll[19], pdAll[20],
    							pdAll[21],
    							SkillData[0], SkillData[1]
							);

							// Passive skills use the explicit separator string given here, and
							// each needs five "passive_data" fields.
							string PassiveSkillData = SplitUtility.GetStringFrom(EcolceDetail, "passive_skill_data");
							string[] PassiveSkill = SplitUtility.SplitString(PassiveSkillData, "{|#~}");
							for (int k = 0; k < PassiveSkill.Length; k++)
							{
							    string[] ps = SplitUtility.GetStringListFrom(PassiveSkill[k], "passive_data");
							    pdr.addPetSkill(new PetEvolvePassiveSkill(ps[0],
							                                              ps[1],
							                                              ps[2],
    										                              ps[3],
    									                                  ps[4]
                                    ));
							}

							//sub string of ItemNeeds
							string ItemNeeds = SplitUtility.GetStringFrom(eachEvolve[i], "item_needs");

							//sub string of each_item
							string[] itd = SplitUtility.SplitString(ItemNeeds, "{#|~}");

							// The item needs come from the outer entry, not the "evolve" wrapper,
							// and are split by their own explicit separator. Each item needs three
							// fields.
							for (int j = 0; j < itd.Length; j++)
							{
								string[] itemdetail = SplitUtility.GetStringListFrom(itd[j], "item");
								EvolveItemRecord eir = new EvolveItemRecord(
									itemdetail[0], itemdetail[1], itemdetail[2]
								);
								pdr.addEvolveItem(eir);
                            }

                            // One PetDataRecord is added per non-empty entry, with its skills and
                            // required items attached.
                            gfc.class_pei.addPetData(pdr);
						}
				    }
				}
        }
        finish = true;
    }

    /// <summary>
    /// Gets the pet evolve.
    /// </summary>
    /// <returns>The pet evolve.</returns>
    /// <param name="PetUuid">Pet uuid.</param>
    /// <param name="EvolvePetID">Evolve pet I.</param>
    public IEnumerator getPetEvolve(string PetUuid, string EvolvePetID)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "petevolve.php";
        // Arguments follow the credentials in the order pet uuid, target evolve pet id.
        string send_data = "petevolve;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + PetUuid + ";" + EvolvePetID;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
        }
        finish = true;
    }

    /// <summary>
    /// Gets the soomla buy item result.
    /// </summary>
    /// <returns>The soomla buy item result.</returns>
    /// <param name="text">Text.</param>
    public IEnumerator getSoomlaBuyItemResult(string text)
    {
        diu.fuck += "===fuck5===\n";
        finish = false;

        string url = Master.URL + "setpurchase.php";
        // The text argument is appended unchanged as the fourth field.
        string send_data = "setpurchase;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + text;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        diu.fuck += "===fuck6===\n";

        if (res != null)
        {
            diu.fuck += "===fuck7===\n";

            string tempdata = SplitUtility.GetStringFrom(res, "data");
            if (SplitUtility.isTagExist(tempdata, "basic"))
            {
                string basic = SplitUtility.GetStringFrom(tempdata, "basic");
                // The purchase reply's "basic" section refreshes player data, as in
                // shopBuyInGameItem.
                component_playerDataSplit(basic);
            }
            if (SplitUtility.isTagExist(tempdata, "success_text"))
            {
                string st = SplitUtility.GetStringFrom(tempdata, "success_text");
                // The result text goes to the same shop popup controller field that in-game
                // purchases use.
                gfc.mpushops.returnShow = st;
            }
        }
        finish = true;
    }

    /// <summary>
    /// Pvps the list.
    /// </summary>
    /// <returns>The list.</returns>
    public IEnumerator pvpList()
    {
        finish = false;

        string url = Master.URL + "pvp.php";
        string send_data = "pvp;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        string res = string.Empty;
        yield return null;

        if (res != null)
        {
            string tempdata = SplitUtility.GetStringFrom(res, "data");

            component_pvp(tempdata);
        }
        finish = true;
    }

    /// <summary>
    /// Gets the sell pet.
    /// </summary>
    /// <returns>The sell pet.</returns>
    /// <param name="Uuid">Uuid.</param>
    public IEnumerator getSellPet(string[] type, string[]Uuid)
    {
        // Clears the shared flag for this request.
        finish = false;

        string url = Master.URL + "sellthings.php";
        string send_data = "sellthings;" + DataMaster.ID + ";" + DataMaster.KEY;
        WWWForm form = new WWWForm();
        form.AddField("action", SecurityUtility.encrypt(send_data));

        // Types and uuids go out as two separate repeated fields, each in its own array order, so
        // matching entries must share positions in both arrays.
        for (int count = 0; count < type.Length; count++)
        {
            form.AddField("sell_type[]", SecurityUtility.encrypt(type[count]));
        }
        for (int count = 0; count < Uuid.Length; count++)
        {
            form.AddField("sell_uuid[]", SecurityUtility.encrypt(Uuid[count]));
        }

        string res = string.Empty;
        yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (value) => res = value));

        if (res != null)
        {
        }
        finish = true;
    }
}
