/*
 * Wraps each server request in a coroutine that shows a panel, waits for the request to end, then
 * reacts to the state string the request left behind. The routines share one shape: a showPanel
 * call with only the third flag set, a yield on a request coroutine from gfc.req_interface, a
 * getFinish check, and a switch on ErrorControlManager.getErrorState(). "404" and "error" lead to
 * a showPanel call with only the first flag set, and "alert" to one with only the second flag set.
 * The other states drive feature updates on the panel objects reached through gfc. All shared
 * state sits behind gfc, which Start fills by lookup, so the routines depend on Start having run.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Derives from MonoBehaviour so StartCoroutine is available. Routines started here run on this
/// component and stop if the component or its GameObject is disabled or destroyed, which can leave
/// a request's follow-up steps unrun.
/// </summary>
public class MainPageIEnumAction : MonoBehaviour
{

    /// <summary>
    /// Every routine reaches the request interface and the page, panel and data objects through
    /// this one reference. It is public, so Unity serializes it, but Start overwrites whatever the
    /// Inspector assigned.
    /// </summary>
    public MainPageUseMainFlow gfc;                 // -------# local var : game flow control

    //----------------------------------------------------- initialize
    // Use this for initialization
    void Start()
    {
        // Finds the GameObject named GameFlowControl when Start runs. If no such object exists,
        // Find returns null and the GetComponent call throws, leaving gfc unset. Any routine
        // started before Start has run reads whatever gfc held at that moment.
        gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
    }

    //----------------------------------------------------- get api
    // wait to get player info and set login message
    public IEnumerator WaitToGetPlayerInfo()
    {
        // This third-flag-only call comes before the request. It opens every routine in this
        // class. The switch below makes a second showPanel call only for "404", "error" and
        // "alert", so "success", "pass" and "ok" add no panel call here.
        gfc.phm.showPanel(false, false, true, false, "");
        // yield return on StartCoroutine suspends this routine until loginInfo has fully finished.
        // Without the yield, the checks below would read the state before the request completed.
        yield return StartCoroutine(gfc.req_interface.loginInfo());
        // When getFinish reports false, the routine ends here. No state is handled, and the
        // third-flag call above stays the last showPanel call this routine made.
        if (gfc.req_interface.getFinish())
        {
            // The match is an exact, case-sensitive string compare. A state not listed, such as
            // "OK" or an empty string, goes to default, which does nothing.
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                // Only "ok" refreshes local data in this routine. It counts new mail, updates
                // mpubds with true, then calls gfc.updatePanel(). Unlike
                // WaitToGetPlayerInfoRefresh, it never checks for the caravan page.
                case "ok":

                    // update some client side needed data
                    gfc.mpumls.countNumberOfNewMail();

                    // update panel exceed door
                    gfc.mpubds.updatePanel(true);

                    // switch state to check time out
                    gfc.updatePanel();

                    // C# forbids falling from one case into the next, so goto default is needed to
                    // leave this case. Because default only breaks, this acts exactly like a
                    // break. The same pattern recurs in the routines below.
                    goto default;
                default:
                    break;
            }
        }
    }

    // wait to get player info and set login message
    // special for logo refresh button only
    public IEnumerator WaitToGetPlayerInfoRefresh()
    {
        // Sends the same loginInfo request with the same state handling as WaitToGetPlayerInfo.
        // The two differ only in the "ok" branch: this one may restart the caravan request and
        // does not call gfc.updatePanel().
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.loginInfo());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                case "ok":

                    // go to get caraven state if caravan main page is active
                    if (gfc.phm.checkIsTargetPage(7))
                    {
                        // needUpdate is set before the nested routine starts. It is therefore
                        // already true when WaitToGetCaravanTeamState later calls
                        // mpues.updatePanel.
                        gfc.mpues.needUpdate = true;
                        // Started without yield return, so this routine goes straight on to the
                        // mail count and mpubds update while the caravan request runs. The nested
                        // routine belongs to gfc.ienum_action but is started on this component, so
                        // it stops with this component.
                        StartCoroutine(gfc.ienum_action.WaitToGetCaravanTeamState());
                    }

                    // update some client side needed data
                    gfc.mpumls.countNumberOfNewMail();

                    // update panel exceed door
                    gfc.mpubds.updatePanel(true);
                    goto default;
                default:
                    break;
            }
        }
    }

    // wait to get shop data set up
    public IEnumerator WaitToGetShopData(int _pass_category)
    {
        // _pass_category is captured when the coroutine is created and reaches
        // mpushops.updatePanel unchanged, only on "ok". For example, WaitToGetShopData(3) ends
        // with mpushops.updatePanel(3). On every other state the category is unused.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.shopData());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                case "ok":

                    // update the shop, pouch, and battle item state
                    gfc.mpushops.updatePanel(_pass_category);
                    goto default;
                default:
                    break;
            }
        }
    }


    // wait to get item list
    public IEnumerator WaitToGetItemList(int _pass_category)
    {
        // Same opening as the other routines, but this one handles the state differently right
        // after the request.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.itemListData());
        // The state is read straight after itemListData returns, with no getFinish check, so it is
        // handled whether or not the request reports finished. There is no default case, so an
        // unlisted state does nothing.
        switch (ErrorControlManager.getErrorState())
        {
            case "404":
                gfc.phm.showPanel(true, false, false, false, "");
                break;
            case "error":
                gfc.phm.showPanel(true, false, false, false, "");
                break;
            case "alert":
                gfc.phm.showPanel(false, true, false, false, "");
                break;
            case "success":
                break;
            case "pass":
                break;
            case "ok":
                // The category passed in is forwarded unchanged. Here "ok" uses a plain break
                // rather than goto default; the effect is the same.
                gfc.mpuils.updatePanel(_pass_category);
                break;
        }
    }

    // wait to purchase in game item 
    public IEnumerator WaitToPurchaseInGameItem(string itemId)
    {
        // itemId goes to shopBuyInGameItem as given. Nothing here checks it for null or empty
        // before sending.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.shopBuyInGameItem(itemId));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    // "success" gets the same second-flag call with an empty string as "alert".
                    // Only "ok" passes message text, taken from mpushops.
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    // mpubds is updated with true before the panel call. mpushops.returnShow is
                    // read after that update, at the moment showPanel is called.
                    gfc.mpubds.updatePanel(true);
                    gfc.phm.showPanel(false, true, false, false, gfc.mpushops.returnShow);
                    goto default;
                default:
                    break;
            }
        }
    }

    // wait to get draw pool msg
    public IEnumerator WaitToGetPoolData(int _pass_category, bool _pass_need_go_deep, int _pass_pool, string _pass_prev_uuid)
    {
        // poolData takes no arguments, so none of the four parameters reach the request. They are
        // captured by the coroutine and passed unchanged, in the same order, to
        // mpudraws.updatePanel on "ok".
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.poolData());

        // A false getFinish skips mpudraws.updatePanel entirely. The draw panel then keeps
        // whatever it showed before this routine started.
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                case "ok":
                    gfc.mpudraws.updatePanel(_pass_category, _pass_need_go_deep, _pass_pool, _pass_prev_uuid);
                    goto default;
                default:
                    break;
            }
        }
    }

    // wait to mail send actually
    public IEnumerator WaitToMailWriteSend(string receiver_id, string mail_title, string mail_content)
    {
        // The receiver id, title and content are passed to mailSend as given. Nothing here checks
        // them for null or empty.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.mailSend(receiver_id, mail_title, mail_content));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    // On "success" the steps run in this order: a second-flag panel call, clearing
                    // the three write-panel inputs with empty strings, then navigation. Only
                    // "success" counts as a sent mail; "ok" does nothing in this routine.
                    gfc.phm.showPanel(false, true, false, false, "");
                    gfc.mpumls.MailWritePanelInput("", "", "");
                    // friendWriteMailMode picks the destination. When true, it is cleared first
                    // and the routine goes to gotoPage(10, false). Otherwise it goes to
                    // gotoPage(4, true). Clearing the flag means the next send returns to page 4
                    // unless the flag is set again. Both paths re-enable the base buttons with
                    // BaseButtonToggle(true).
                    if (gfc.mpumls.friendWriteMailMode)
                    {
                        gfc.mpumls.friendWriteMailMode = false;
                        gfc.phm.gotoPage(10, false);
                        gfc.BaseButtonToggle(true);
                    }
                    else
                    {
                        gfc.phm.gotoPage(4, true);
                        gfc.BaseButtonToggle(true);
                    }
                    break;
                case "pass":
                    break;
                case "ok":
                    break;
            }
        }
    }

    // wait to mail delete
    public IEnumerator WaitToMailDelete(bool del_all_mail, int[] records = null)
    {
        // records defaults to null. The same del_all_mail and records values go to mailDel and, on
        // "success", to updateLocalDatabase, so the local change mirrors exactly what was sent.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.mailDel(del_all_mail, records));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, false, true, false, "");
                    // forceDel is set before updateLocalDatabase runs, so that call sees it as
                    // true. The third-flag panel call is repeated just before the local update.
                    gfc.mpumls.forceDel = true;
                    gfc.mpumls.updateLocalDatabase(del_all_mail, records);
                    break;
                case "pass":
                    break;
                case "ok":
                    break;
            }
        }
    }


    // wait to get gift box
    public IEnumerator WaitToGetGiftBox()
    {
        // On "ok", mpugbs.updatePanel gets the constant 2. WaitToTakeGift passes the same value
        // after its request.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.giftBox());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                case "ok":
                    gfc.mpugbs.updatePanel(2);
                    goto default;
                default:
                    break;
            }
        }
    }


    // wait to take gift
    public IEnumerator WaitToTakeGift(string TakeState, int[] records = null)
    {
        // TakeState and records (null by default) go only to TakeGift. Unlike WaitToMailDelete, no
        // local record is changed here; the gift box panel is rebuilt on "ok" instead.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.TakeGift(TakeState, records));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    
                    break;
                case "pass":
                    break;
                case "ok":
                    // On "ok" the third-flag call is repeated before mpugbs.updatePanel(2)
                    // rebuilds the gift box panel. "success" takes no action in this routine.
                    gfc.phm.showPanel(false, false, true, false, "");
                    gfc.mpugbs.updatePanel(2);
                    goto default;
                default:
                    break;
            }
        }
    }


    // wait to get rank list
    public IEnumerator WaitToGetRankList(int _pass_category)
    {
        // The category is captured at call time and passed unchanged to mpurs.updatePanel on "ok";
        // rankList itself takes no argument.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.rankList());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                case "ok":
                    gfc.mpurs.updatePanel(_pass_category);
                    goto default;
                default:
                    break;
            }
        }
    }

    // wait to get friend list
    public IEnumerator WaitToGetFriendList()
    {
        // On "ok", mpufls.updatePanel gets 0. WaitToFriendAccept and WaitToFriendDelete pass the
        // same value when they rebuild the list.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.friendList());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                case "ok":
                    gfc.mpufls.updatePanel(0);
                    goto default;
                default:
                    break;
            }
        }
    }

    // wait to send friend request by show id
    public IEnumerator WaitToFriendRequest(string showid)
    {
        // showid is sent as given. On "success" the waiting-action tag "after_fd_request" is set,
        // and only then does showPanel run, so the tag is already in place for that call.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.friendRequest(showid));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.setWhichAlertActionIsWaiting("after_fd_request");
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    break;
            }
        }
    }

    // wait to send friend accept by record id
    public IEnumerator WaitToFriendAccept(int index, string recordId)
    {
        // Only recordId is sent to the server, and only index is used locally on "success". The
        // caller must pass a pair that refers to the same friend entry, and index must still point
        // at it when the request ends.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.friendAccept(recordId));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, false, true, false, "");
                    // The local record is changed first, setScrollViewStayPos runs next, and
                    // updatePanel(0) runs last. This order means the list is rebuilt from data
                    // that already reflects the accept.
                    gfc.class_fd.changeFriendListRecordStatusAsFd(index);
                    gfc.mpufls.setScrollViewStayPos();
                    gfc.mpufls.updatePanel(0);
                    break;
                case "pass":
                    break;
                case "ok":
                    break;
            }
        }
    }

    // wait to send friend delete by record id
    public IEnumerator WaitToFriendDelete(int index, string recordId)
    {
        // Same shape as WaitToFriendAccept, but "success" removes the local record at index
        // instead of changing its status. The removal happens only after the request completes, so
        // index must still be valid then.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.friendDelete(recordId));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, false, true, false, "");
                    // The removal runs before setScrollViewStayPos and updatePanel(0), so the
                    // rebuilt list no longer contains the deleted record.
                    gfc.class_fd.removeFriendListRecord(index);
                    gfc.mpufls.setScrollViewStayPos();
                    gfc.mpufls.updatePanel(0);
                    break;
                case "pass":
                    break;
                case "ok":
                    break;
            }
        }
    }

    // wait to get caravan map
    public IEnumerator WaitToGetCaravanMap()
    {
        // getCarvanMap takes no arguments. On "ok" the third-flag call is repeated, then
        // mpues.updatePanel() runs, then Cancel is cleared.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.getCarvanMap());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                case "ok":
                    gfc.phm.showPanel(false, false, true, false, "");

                    // update the map panel
                    gfc.mpues.updatePanel();
                    // Cancel is cleared only after updatePanel has run, so updatePanel still sees
                    // the value Cancel held before this request.
                    gfc.mpues.Cancel = false;
                    goto default;
                default:
                    break;
            }
        }
    }

    // wait to get caravan team state
    public IEnumerator WaitToGetCaravanTeamState()
    {
        // Sends the same getCarvanMap request and runs the same state handling as
        // WaitToGetCaravanMap, including clearing Cancel on "ok". WaitToGetPlayerInfoRefresh
        // starts this routine after setting mpues.needUpdate.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.getCarvanMap());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                case "ok":
                    gfc.phm.showPanel(false, false, true, false, "");

                    // update the map panel
                    gfc.mpues.updatePanel();
                    gfc.mpues.Cancel = false;
                    goto default;
                default:
                    break;
            }
        }
    }

    // wait to start caravan
    public IEnumerator WaitToCaravanStart(string uuid, string teamNum, string petuuid)
    {
        // uuid, teamNum and petuuid are forwarded to merchantstart in that order. "success" takes
        // only the second-flag call; the caravan panel is refreshed only on "ok".
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.merchantstart(uuid,teamNum,petuuid));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":

                    // needUpdate is set before updatePanel, so that call runs with it true. Cancel
                    // is not touched here, unlike in the map routines.
                    gfc.mpues.needUpdate = true;
                    gfc.mpues.updatePanel();
                    goto default;
                default:
                    break;

            }
        }
    }

    // wait to cancel caravan
    public IEnumerator WaitToCaravanCancel(string teamNum)
    {
        // Mirrors WaitToCaravanStart but sends only teamNum to merchantcancel. The "ok" branch
        // sets needUpdate and refreshes the caravan panel the same way.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.merchantcancel(teamNum));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":

                    gfc.mpues.needUpdate = true;
                    gfc.mpues.updatePanel();
                    goto default;
                default:
                    break;

            }
        }
    }

    // wait to confirm caravan
    public IEnumerator WaitToCaravanConfirm(string teamNum)
    {
        // teamNum goes to merchantconfirm. On "ok", mpubds is updated, then the caravan panel,
        // then a second-flag call carries the caravan panel's message string.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.merchantconfirm(teamNum));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":

                    // update panel exceed door
                    gfc.mpubds.updatePanel(true);

                    gfc.mpues.needUpdate = true;
                    gfc.mpues.updatePanel();

                    // mpues.returnShow is read after both updates. Any value set during
                    // mpues.updatePanel is therefore the one passed to showPanel.
                    gfc.phm.showPanel(false, true, false, false, gfc.mpues.returnShow);
                    goto default;
                default:
                    break;

            }
        }
    }
    // wait to get mission list
    public IEnumerator WaitToGetMissionList(int _pass_category, string request_next_click_text = null)
    {
        // request_next_click_text defaults to null and is passed, with the category, to
        // mpumissionls.updatePanel only on "ok". The third-flag call is repeated just before that
        // update.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.missionList());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                case "ok":
                    gfc.phm.showPanel(false, false, true, false, "");

                    // update the mission list panel
                    gfc.mpumissionls.updatePanel(_pass_category, request_next_click_text);

                    goto default;
                default:
                    break;

            }
        }
    }

    // wait to get stage detail
    public IEnumerator WaitToGetStageDetails(string inputstage)
    {
        // inputstage goes to getStage. mpumissionms.updatePanel takes no arguments, so the stage
        // shown depends on what the request stored, not on inputstage directly.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.getStage(inputstage));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                case "ok":
                    gfc.phm.showPanel(false, false, true, false, "");

                    // update the stage panel
                    gfc.mpumissionms.updatePanel();

                    goto default;
                default:
                    break;

            }
        }
    }

    // wait to get pet detail
    public IEnumerator WaitToPetALLData()
    {
        // Parameterless overload. It sends getPetAllDetail and, on "ok", always opens mpuhs. The
        // overload taking WhichSide can instead refresh mputs.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.getPetAllDetail());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    // Here "success" only shows the alert. The inn opens on "ok".
                    gfc.phm.showPanel(false, true, false, false, "");

                    break;
                case "pass":
                    break;
                case "ok":

                    gfc.mpuhs.OpenPanel();

                    goto default;
                default:
                    break;

            }
        }
    }

    // wait to get pet detail
    public IEnumerator WaitToPetData()
    {
        // Requests getPetDetail. "success" takes only the second-flag call, and "ok" refreshes
        // mputs with updatePanel(), the same call WaitToTeamList makes.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.getPetDetail());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, true, false, false, "");

                    break;
                case "pass":
                    break;
                case "ok":

                    gfc.mputs.updatePanel();

                    goto default;
                default:
                    break;

            }
        }
    }

    // wait to get eq detail
    public IEnumerator WaitToEQData()
    {
        // Also started, without yield, by WaitToEQUpgrade and WaitToEQEvolve after their
        // "success". Its "ok" branch decides which equipment or team view to refresh.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.getEQDetail());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    // On "ok" there are three outcomes. If mpuls.needUpdate is true,
                    // mpuls.updatePanel() runs. If it is false and the current page is not
                    // EquipLevelUp, WaitToTeamList starts. If it is false and the page is
                    // EquipLevelUp, mpuequgs.updateData() runs.
                    if (!gfc.mpuls.needUpdate) {
                        if (!gfc.phm.checkIsTargetPage((int)GamePageEnum.indexElem.EquipLevelUp))
                        {
                            // Started rather than yielded on, so this routine ends at once.
                            // WaitToTeamList sends its own request and makes its own showPanel
                            // calls.
                            StartCoroutine(WaitToTeamList());
                        }
                        else {
                            gfc.mpuequgs.updateData();
                        }
                    }
                    else
                    { 
                        gfc.mpuls.updatePanel();

                    }
                    goto default;
                default:
                    break;

            }
        }
    }

    // wait to get team detail
    public IEnumerator WaitToTeamList()
    {
        // getTeamDetail takes no arguments. On "ok" it refreshes mputs with updatePanel(), the
        // same call WaitToPetData makes on "ok".
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.getTeamDetail());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    gfc.mputs.updatePanel();
                    goto default;
                default:
                    break;

            }
        }
    }

    // wait to draw
    public IEnumerator WaitToDraw(string DrawPoolUuid, string Times)
    {
        // DrawPoolUuid and Times go to getDrawDetail as strings. The only difference from
        // WaitToFirstDraw is the false passed to goToSummonPage on "ok".
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.getDrawDetail(DrawPoolUuid, Times));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    gfc.mpudraws.goToSummonPage(false);
                    goto default;
                default:
                    break;

            }
        }
    }

    // wait to first draw
    public IEnumerator WaitToFirstDraw(string DrawPoolUuid, string Times = "1")
    {
        // Times defaults to "1", so WaitToFirstDraw(uuid) sends "1". On "ok", goToSummonPage
        // receives true instead of false.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.getDrawDetail(DrawPoolUuid, Times));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    gfc.mpudraws.goToSummonPage(true);
                    goto default;
                default:
                    break;

            }
        }
    }

    // wait team renew ok 
    public IEnumerator WaitRenewTeam(string[] teammember)
    {
        // The teammember array is passed to getReNewTeam as given. On "success" the tag
        // "after_team_renew" is set before the second-flag call; "ok" does nothing.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.getReNewTeam(teammember));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.setWhichAlertActionIsWaiting("after_team_renew");
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    break;
            }
        }
    }

    // wait eq renew ok
    public IEnumerator WaitRenewEQ(int EQPos, string EQID, string Uuid)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // EQPos is converted with ToString before sending, so a position of 3 is sent as "3". EQID
        // and Uuid pass through unchanged.
        yield return StartCoroutine(gfc.req_interface.getReNewEQ(EQPos.ToString(), EQID, Uuid));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    // The tag is set before showPanel, as in the other renew and upgrade routines,
                    // so it is already recorded for that call.
                    gfc.phm.setWhichAlertActionIsWaiting("after_eq_renew");
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    break;
            }
        }
    }

    // wait get battle
    public IEnumerator WaitToGetBattleInfo(string mode, string value, string difficult)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // mode, value and difficult all go to battleInfo. mode is also passed to goToBattlePage on
        // "ok", so the page chosen matches the mode requested.
        yield return StartCoroutine(gfc.req_interface.battleInfo(mode,value,difficult));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    // "success" repeats the third-flag call and makes no other change. Only "ok"
                    // moves to the battle page.
                    gfc.phm.showPanel(false, false, true, false, "");
                    break;
                case "pass":
                    break;
                case "ok":

                    gfc.mpumissionds.goToBattlePage(mode);



                    goto default;
                default:
                    break;
            }
        }
    }

    // wait to change user name
    public IEnumerator WaitToChangeName(string value)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // value is sent to changeUserName and, on "success", stored locally through setName.
        yield return StartCoroutine(gfc.req_interface.changeUserName(value));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    // Only "success" applies the change. The local name is set to value, the exact
                    // string that was sent, and mpubds is then updated with false.
                    gfc.phm.showPanel(false, false, true, false, "");

                    Debug.Log("CHANGE NAME success");
                    DataMaster.PlayerData.setName(value);
                    gfc.mpubds.updatePanel(false);
                    goto default;
                case "pass":
                    // "pass" and "ok" only write a log line. Neither changes the local name nor
                    // the panels.
                    Debug.Log("CHANGE NAME PASS");
                    break;
                case "ok":
                    Debug.Log("CHANGE NAME OK");
                    break;
                default:
                    
                    break;
            }
        }
    }



    // wait to pet upgrade
    public IEnumerator WaitToPetUpgrade(string Petuuid, string[] pettype, string[] Feed_value)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // Petuuid, pettype and Feed_value go to getPetUpgrade as given. Nothing here checks that
        // the two arrays have the same length.
        yield return StartCoroutine(gfc.req_interface.getPetUpgrade(Petuuid,pettype,Feed_value));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    // The tag "after_pet_upgrade" is set before the second-flag call. "ok" takes
                    // no action for this request.
                    gfc.phm.setWhichAlertActionIsWaiting("after_pet_upgrade");
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    break;
            }
        }
    }


    // wait to get eq upgrade state
    public IEnumerator WaitToEQUpgradeState(string EQUuid)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // EQUuid is sent to getEQUpgradeState. "success" takes no action; only "ok" fills the
        // equipment upgrade page.
        yield return StartCoroutine(gfc.req_interface.getEQUpgradeState(EQUuid));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                case "ok":

                    // All four flags are false and the string is empty. assignDataToPage then runs
                    // without a following panel call.
                    gfc.phm.showPanel(false, false, false, false, "");
                    gfc.mpuequgs.assignDataToPage();
                    goto default;
                default:
                    break;
            }
        }
    }


    // wait to eq upgrade
    public IEnumerator WaitToEQUpgrade(string EQUuid)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // EQUuid goes to getEQUpgrade. The money change on "success" comes from local data, not
        // from anything shown returned by the request.
        yield return StartCoroutine(gfc.req_interface.getEQUpgrade(EQUuid));

        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    // The cost comes from EQData[0], parsed as an int and negated, so "500"
                    // subtracts 500 silver. int.Parse throws on null, non-numeric or out-of-range
                    // text. That exception ends this routine before the panel updates.
                    DataMaster.PlayerData.addMoneySilver(-int.Parse(gfc.mpuequgs.EQData[0]));
                    gfc.mpubds.updatePanel(false);

                    // StartCoroutine runs WaitToEQData up to its first yield before returning,
                    // which includes its third-flag showPanel call. The second-flag call on the
                    // next line therefore comes after it.
                    StartCoroutine(WaitToEQData());
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    break;
            }
        }
    }


    // wait to eq evolve
    public IEnumerator WaitToEQEvolve(string EQUuid)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // Same shape as WaitToEQUpgrade, but "success" changes no money. It only restarts
        // WaitToEQData and then makes the second-flag call, in that order.
        yield return StartCoroutine(gfc.req_interface.getEQEvolve(EQUuid));

        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    StartCoroutine(WaitToEQData());
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    break;
            }
        }
    }



    // wait to get pet eqvolve needed item
    public IEnumerator WaitToPetEvolveNeedsItem(string PetUuid)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // PetUuid goes to getPetEvolveNeedsItem. The reply decides whether the evolve view opens.
        yield return StartCoroutine(gfc.req_interface.getPetEvolveNeedsItem(PetUuid));

        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    // Here "alert" also returns to the team page and clears EvolveOn before the
                    // second-flag call. In the other routines "alert" only makes that panel call.
                    gfc.phm.gotoPage((int)PAGE_CONTROL_TAG.PAGE_TEAM,true);
                    gfc.mpuls.EvolveOn = false;
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":

                    // needUpdate and EvolveOn are both set to true before updateData, so that call
                    // sees them true.
                    gfc.mpuls.needUpdate = true;
                    gfc.mpuls.EvolveOn = true;
                    gfc.mpuls.updateData();

                    goto default;
                default:
                    break;

            }
        }
    }


    // wait to pet eq volve
    public IEnumerator WaitToPetEvolve(string PetUuid, string EvolveID)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // PetUuid and EvolveID go to getPetEvolve. On "success" the tag "after_pet_evolve" is set
        // before the second-flag call; "ok" does nothing.
        yield return StartCoroutine(gfc.req_interface.getPetEvolve(PetUuid,EvolveID));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.setWhichAlertActionIsWaiting("after_pet_evolve");
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    break;
            }
        }
    }


    // wait to get atlas
    public IEnumerator WaitToGetAtlas()
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // "success" repeats the third-flag call only. "ok" rebuilds the atlas panel with
        // updatePanel(0).
        yield return StartCoroutine(gfc.req_interface.getAtlas());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, false, true, false, "");
                    break;
                case "pass":
                    break;
                case "ok":

                    gfc.mpuatlass.updatePanel(0);
                    goto default;
                default:
                    break;
            }
        }
    }


    // wait to use item
    public IEnumerator WaitToUseItem(string itemId)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // itemId is sent to itemUse. On "ok", mpuils.handleServerReturn() handles the result;
        // "success" only repeats the third-flag call.
        yield return StartCoroutine(gfc.req_interface.itemUse(itemId));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, false, true, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    gfc.mpuils.handleServerReturn();
                    goto default;
                default:
                    break;

            }
        }
    }

    // wait to use battle skip
    public IEnumerator WaitToUseBattleSkip(string storyNum, string difficult, int diff_in_int, int skipCount)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // storyNum, difficult and skipCount are sent. diff_in_int is never sent and is used only
        // in reduceEveryDayPassLimit, so the caller must keep it in step with difficult.
        yield return StartCoroutine(gfc.req_interface.useBattleSkip(storyNum, difficult,skipCount));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, false, true, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    // init runs before reduceEveryDayPassLimit, which receives the same storyNum
                    // and skipCount that were sent. Then all four flags are cleared with an empty
                    // string.
                    gfc.mpurgs.init();
                    gfc.mpurgs.reduceEveryDayPassLimit(storyNum, diff_in_int, skipCount);
                    gfc.phm.showPanel(false, false, false, false, "");

                    goto default;
                default:
                    break;

            }
        }
    }

    // wait to got achieve
    public IEnumerator WaitToGotAchieveGift(string id)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // id is sent to achieveGotGift. Only "ok" records the tag, updates mpubds with true, and
        // shows a message.
        yield return StartCoroutine(gfc.req_interface.achieveGotGift(id));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, false, true, false, "");
                    break;
                case "pass":
                    break;
                case "ok":

                    // The tag is set first and mpubds is updated next. mpuachieve.returnShow is
                    // read last, when showPanel is called.
                    gfc.phm.setWhichAlertActionIsWaiting("after_got_achieve_gift");
                    gfc.mpubds.updatePanel(true);
                    gfc.phm.showPanel(false, true, false, false, gfc.mpuachieve.returnShow);


                    goto default;
                default:
                    break;

            }
        }
    }

    // wait to got achieve name change
    public IEnumerator WaitToAchieveNameChange(string id)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // id is sent to achieveNameChange. Only "success" changes local state; "ok" does nothing
        // here.
        yield return StartCoroutine(gfc.req_interface.achieveNameChange(id));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    

                    // The local achieve name changes only on "success". The tag set next is the
                    // same "after_got_achieve_gift" that WaitToGotAchieveGift sets on "ok".
                    gfc.mpuachieve.AchieveTempChangePlayerClassAchieveName(id);

                    gfc.phm.setWhichAlertActionIsWaiting("after_got_achieve_gift");
                    gfc.mpubds.updatePanel(false);
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    break;
            }
        }
    }

    // wait to purchase gold by using soomla
    public IEnumerator WaitToPurchaseGoldByUsingSoomla(string text)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // text is passed unchanged to getSoomlaBuyItemResult. On "ok", mpubds updates and the
        // message string comes from mpushops.returnShow, as in WaitToPurchaseInGameItem.
        yield return StartCoroutine(gfc.req_interface.getSoomlaBuyItemResult(text));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":

                    // update panel door money
                    gfc.mpubds.updatePanel(true);
                    gfc.phm.showPanel(false, true, false, false, gfc.mpushops.returnShow);
                    goto default;
                default:
                    break;

            }
        }
    }

    // wait to get pvp list
    public IEnumerator WaitToGetPvpList()
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // pvpList takes no arguments. On "ok", mpupvps.updatePanel() rebuilds the list; "success"
        // and "pass" do nothing.
        yield return StartCoroutine(gfc.req_interface.pvpList());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                case "ok":
                    gfc.mpupvps.updatePanel();
                    goto default;
                default:
                    break;
            }
        }
    }


    // wait to get battle back data
    public IEnumerator WaitToGetBattleBackData(string input_stage)
    {
        gfc.phm.showPanel(false, false, true, false, "");
        // input_stage goes to getBattleBackData. Only the failure and "alert" states make a
        // further showPanel call; every other state ends the routine with no action.
        yield return StartCoroutine(gfc.req_interface.getBattleBackData(input_stage));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    break;
                case "pass":
                    break;
                case "ok":
                    break;
                default:
                    break;

            }
        }
    }



    // wait to get pet detail
    public IEnumerator WaitToPetALLData(bool WhichSide)
    {
        // Overload with the same request as the parameterless WaitToPetALLData. On "ok", true
        // calls mputs.updatePanel() and false calls mpuhs.OpenPanel(), which is what the
        // parameterless version always does.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.getPetAllDetail());
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    // "success" makes the second-flag call here, as in the parameterless overload.
                    // Neither panel update runs.
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    if (WhichSide)
                        gfc.mputs.updatePanel();
                    else
                        gfc.mpuhs.OpenPanel();

                    goto default;
                default:
                    break;
            }
        }
    }

    // wait to sell pet and eq
    public IEnumerator WaitToSell(string[] Type, string[] Uuid)
    {
        // Type and Uuid are sent as two arrays to getSellPet. Nothing here checks that they have
        // the same length.
        gfc.phm.showPanel(false, false, true, false, "");
        yield return StartCoroutine(gfc.req_interface.getSellPet(Type, Uuid));
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "error":
                    gfc.phm.showPanel(true, false, false, false, "");
                    break;
                case "alert":
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "success":
                    // Silver is added from mpuhs.WhatGet[0] as it reads now, after the request.
                    // mpubds.updatePanel(true) and mpuhs.updateData() run only after the credit.
                    DataMaster.PlayerData.addMoneySilver(gfc.mpuhs.WhatGet[0]);
                    gfc.mpubds.updatePanel(true);
                    gfc.mpuhs.updateData();
                    gfc.phm.showPanel(false, true, false, false, "");
                    break;
                case "pass":
                    break;
                case "ok":
                    // "ok" makes only the second-flag call, with no change to silver or to any
                    // panel data.
                    gfc.phm.showPanel(false, true, false, false, "");

                    goto default;
                default:
                    break;
            }
        }
    }

}
