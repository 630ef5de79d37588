/*
 * Fills the shop page with one record per item of the selected category, and turns a purchase into
 * either a confirm dialog or a platform payment call. updateData starts the shared flow's
 * shop-data coroutine. updatePanel stores the category and rebuilds the list: delRecord clears the
 * old records, then RecordGenerator calls applyDataToRecord once for each item index. The category
 * field is shared state, because applyDataToRecord and findOutWhatItemIsClicked both read the item
 * list of whichever category was last set. A purchase therefore looks up its item id only in the
 * category currently shown.
 */
using System.Collections;
using UnityEngine;
public class MainPageUseShopShow : MonoBehaviour {
    public MainPageUseMainFlow gfc;
    public GameObject recordSeed;
    public GameObject targetPanel;
    public Vector2 ScrollViewOriginalPos;
    public int recordSeedHeight = 170;
    public int fadeAvailableQuan = 5; // 解鎖數量限制
    public int category;
    static System.Collections.Generic.Dictionary<string, int> nf;
    public string tmpItemId = "0";
    public string returnShow;
    void Start () {
        gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
        targetPanel = gfc.ShopPanel;
        ScrollViewOriginalPos = targetPanel.transform.Find("Scroll View").localPosition;
        // -1 selects no category. updatePanel must run before applyDataToRecord or a purchase,
        // since both read the item list of this category.
        category = -1; // CAT_NOT_SELECT
    }
    public void updateData(int _pass_requseted_category = (int)Shop.CATEGORY_TAG.CAT_RECOMMEND) { // 預設傳入__推薦商品
        StartCoroutine(gfc.ienum_action.WaitToGetShopData(_pass_requseted_category));
    }
    // 依據類別來更新物品清單
    public void updatePanel(int _category = (int)Shop.CATEGORY_TAG.CAT_RECOMMEND) { // 預設傳入__推薦商品
        // The previous category is kept only for the test below. Both branches of that test yield
        // true, so every call rebuilds the list, even when the same category is asked for again.
        int _last_category = category;
        category = _category;

        bool needUpdate = (((_last_category != category)) ? true : true);
        updatePanelProcess(needUpdate);
    }
    private void updatePanelProcess(bool needUpdate) {
        if(needUpdate) {
            // 若須更新則將Record Panel淡入出、目標類別所有物品更新，淡入和隱藏的時間軸有重
            gfc.phm.showPanel(false, false, true, false, string.Empty);
            // StartCoroutine runs delRecord up to its first yield at once, so every old record is
            // already queued for destruction before RecordGenerator starts adding new ones.
            StartCoroutine(delRecord());
            
            // With items, the empty alert is cleared and RecordGenerator builds one record per
            // item, calling applyDataToRecord with each index. With no items, only the alert text
            // is shown.
            if(gfc.class_shop.getCategoryList(category).getItemListLength() > 0) {
                emptyRecordAlert(false);
                StartCoroutine(gfc.phm.RecordGenerator(recordSeed, targetPanel, ScrollViewOriginalPos, gfc.class_shop.getCategoryList(category).getItemListLength(), applyDataToRecord, true, fadeAvailableQuan, "right", recordSeedHeight, false, true, 1, 200));
            }
            else {
                emptyRecordAlert(true);
            }
        }

        // Runs after either branch, so the shop page is brought up whether or not a rebuild
        // happened.
        gfc.phm.showPanel(false, false, false, false, string.Empty);
        gfc.phm.gotoPage((int)PAGE_CONTROL_TAG.PAGE_SHOP, true); // 使用頁面控制模組來指向目標頁
    }
    private void applyDataToRecord(int count, GameObject tmp) {
        // count is the record's index in the current category's item list. The item id is appended
        // to the record name, so a record named R for item 12 becomes R_12.
        ShopItem tmp_ItemDetail = gfc.class_shop.getCategoryList(category).getItemList(count);
        tmp.name = (tmp.name + "_" + tmp_ItemDetail.getId());

        changeDataField(tmp,
                        tmp_ItemDetail.getItemName(),
                        tmp_ItemDetail.getItemDesc(),
                        tmp_ItemDetail.getNeedVip(),
                        tmp_ItemDetail.getNeedCoin(true),
                        tmp_ItemDetail.getNeedIngot(true),
                        tmp_ItemDetail.getNeedRealMoney(true),
                        tmp_ItemDetail.getNeedRealMoneyTypeName(),
                        tmp_ItemDetail.getDisplayIcon(),
                        tmp_ItemDetail.getDisplayQuan(true),
                        tmp_ItemDetail.getEndDate());
    }
    private void changeDataField(GameObject tmp, string _ItemName, string _DisplayDesc, string _NeedVip,
                                                string _NeedCoin, string _NeedIngot,
                                                string _NeedRealMoney, string _NeedRealMoneyTypeName,
                                                string _DisplayIcon, string _DisplayQuan, string _EndDate) {
        tmp.transform.Find("DisplayDesc").GetComponent<UILabel>().text = _DisplayDesc;
        tmp.transform.Find("DisplayName").GetComponent<UILabel>().text = _ItemName;
        // A real-money price of "0" marks an in-game currency item. The ingot price (sprite
        // money_1) is shown only when coin is "0" and ingot is not; every other case shows the
        // coin price with money_2. For example, coin "0" with ingot "30" gives money_1 and 30,
        // while coin "0" with ingot "0" gives money_2 and 0.
        if(_NeedRealMoney.Equals("0")) { // 視為非現金品項
            string tmp_sprite_name = string.Empty, tmp_label_text = string.Empty;
            if(_NeedCoin.Equals("0") && !_NeedIngot.Equals("0")) {
                tmp_sprite_name = "money_1";
                tmp_label_text = _NeedIngot;
            }
            else {
                tmp_sprite_name = "money_2";
                tmp_label_text = _NeedCoin;
            }

            tmp.transform.Find("DisplayCostType").GetComponent<UISprite>().spriteName = tmp_sprite_name;
            tmp.transform.Find("DisplayCostLabel").GetComponent<UILabel>().text = tmp_label_text;
        }
        else { // 視為現金品項
            // Cash items hide the currency sprite and show the price as the type name, a space and
            // the amount. The label is widened and moved, and the quantity label is restyled, to
            // fit the longer text.
            tmp.transform.Find("DisplayCostType").GetComponent<UISprite>().enabled = false;

            tmp.transform.Find("DisplayCostLabel").GetComponent<UILabel>().text =
                _NeedRealMoneyTypeName + " " + _NeedRealMoney;
            tmp.transform.Find("DisplayCostLabel").GetComponent<UILabel>().width = 240;
            tmp.transform.Find("DisplayCostLabel").localPosition = new Vector3(-163, 47.04f, 0.0f);
            tmp.transform.Find("DisplayQuanLabel").GetComponent<UILabel>().fontSize = 26;
            tmp.transform.Find("DisplayQuanLabel").GetComponent<UILabel>().color = new Color(0, 1, 0);
        }
        // A VIP value of "0" leaves the label empty; any other value shows the localized
        // VIP-required text.
        tmp.transform.Find("DisplayVipRequired").GetComponent<UILabel>().text =
            ((_NeedVip.Equals("0")) ? (string.Empty) : ((LanguageSetting.getString("main_page_shop_vip_req_item"))));
        // Only quantities other than "0" and "1" are printed, so "5" shows 5 while a single item
        // shows nothing.
        tmp.transform.Find("DisplayQuanLabel").GetComponent<UILabel>().text =
            (((_DisplayQuan.Equals("0") || _DisplayQuan.Equals("1")) ? (string.Empty) : (_DisplayQuan)));
        // The icon loads asynchronously into the record's texture, and delRecord destroys that
        // texture when the record is removed.
        StartCoroutine(LoadWWWUtility.loadImg(_DisplayIcon, tmp.transform.Find("DisplayTexture").GetComponent<UITexture>()));
    }
    /// <summary>
    /// Destroy defers removal to the end of the frame, so childCount and the child indices stay
    /// fixed during the loop. Each record's loaded texture is destroyed and unlinked first, because
    /// it is a separate object that destroying the record does not remove.
    /// </summary>
    public IEnumerator delRecord() {
        Transform target = targetPanel.transform.Find("Scroll View/Grid");
        for(int child = 0; child < target.childCount; child++) {
            Destroy(target.GetChild(child).Find("DisplayTexture").GetComponent<UITexture>().mainTexture);
            target.GetChild(child).Find("DisplayTexture").GetComponent<UITexture>().mainTexture = null;
            Destroy(target.GetChild(child).gameObject);
        }

        yield return null;
    }
    private void emptyRecordAlert(bool enable) {
        // The VIP category has its own empty message. In both cases the text is cleared when
        // enable is false, and the scroll bar is hidden (alpha 0) only while the alert shows.
        if(category != (int)Shop.CATEGORY_TAG.CAT_VIP) { // 不是[限定VIP]類別
            targetPanel.transform.Find("EmptyAlertLabel").GetComponent<UILabel>().text =
                ((enable == true) ? (LanguageSetting.getString("main_page_shop_no_record")) : (string.Empty));
        }
        else { // 是[限定VIP]類別
            targetPanel.transform.Find("EmptyAlertLabel").GetComponent<UILabel>().text =
                ((enable == true) ? (LanguageSetting.getString("main_page_shop_vip_limited")) : (string.Empty));
        }
        targetPanel.transform.Find("Scroll View").GetComponent<UIScrollView>().verticalScrollBar.alpha =
            ((enable == true) ? 0 : 1);
    }
    public void process_buyItem(string itemid) {
        Debug.Log("itemid: " + itemid);
        tmpItemId = itemid;
        // Item ids 24 to 29 go to a platform payment SDK instead of the confirm dialog. Exactly
        // one of the Xiaomi and Soomla flags must be set, and its SDK object must exist; otherwise
        // the cannot-get-player-data message is shown.
        switch(itemid) {
            case "24":
            case "25":
            case "26":
            case "27":
            case "28":
            case "29":
                if(Master.IS_XIAOMI_VERSION && !Master.IS_SOOMLA_VERSION) {
                    if(GameObject.Find("SDK_Xiaomi") != null) {
                        // The product index is the id minus 24, so item "24" buys index 0 and "29"
                        // buys index 5.
                        GameObject.Find("SDK_Xiaomi").GetComponent<CN_Sdk_Xiaomi>().XiaoMi_Purchase(int.Parse(itemid) - 24);
                    }
                    else {
                        gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_shop_cant_get_player_data"));
                    }
                }
                else if(!Master.IS_XIAOMI_VERSION && Master.IS_SOOMLA_VERSION) {
                    if(GameObject.Find("SDK_Soomla") != null) {
                    }
                    else {
                        gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_shop_cant_get_player_data"));
                    }
                }
                else {
                    gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_shop_cant_get_player_data"));
                }
                break;
            default:
                // Registers shop_asking_confirm as the action waiting on the confirm dialog opened
                // below.
                gfc.phm.setWhichConfirmActionIsWaiting("shop_asking_confirm");
                // 找出要購買哪一項物品及其價格
                string[] item_strings = findOutWhatItemIsClicked(itemid);
                // The price comes from item_strings: an ingot price of "0" shows the coin price
                // with MONEY_2, and otherwise the ingot price with MONEY_1. Each [00ff00]…[-] pair
                // is NGUI color markup that tints the price and the item name green.
                gfc.phm.showPanel(
                    false, false, false, true, LanguageSetting.getString("main_page_shop_ask_buy_confirm_begin") +
                                                '[' + "00ff00" + ']' + ((item_strings[1].Equals("0")) ? (item_strings[2] + LanguageSetting.getString("MONEY_2")) : (item_strings[1] + LanguageSetting.getString("MONEY_1"))) + '[' + '-' + ']' + '\n' +
                                                LanguageSetting.getString("main_page_shop_ask_buy_confirm_middle") + '[' + "00ff00" + ']' + item_strings[0] + '[' + '-' + ']' + '?');
                break;
        }
    }
    // 找出要購買哪一項物品及其價格
    private string[] findOutWhatItemIsClicked(string itemid) {
        // Index 0 holds the name, 1 the ingot price and 2 the coin price. Only the current
        // category is searched and the first matching id wins; with no match, all three entries
        // stay null.
        string[] item_strings = new string[3];
        for(int count = 0; count < gfc.class_shop.getCategoryList(category).getItemListLength(); count++) {
            if(itemid.Equals(gfc.class_shop.getCategoryList(category).getItemList(count).getId())) {
                item_strings[0] = gfc.class_shop.getCategoryList(category).getItemList(count).getItemName();
                item_strings[1] = gfc.class_shop.getCategoryList(category).getItemList(count).getNeedIngot(true);
                item_strings[2] = gfc.class_shop.getCategoryList(category).getItemList(count).getNeedCoin(true);
                break;
            }
        }

        return item_strings;
    }
}
