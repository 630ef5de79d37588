/*
 * Builds the system settings page as a list of localized menu entries and runs the matching action
 * when an entry is pressed. Start fetches the labels, and getSetting picks one of three lists
 * according to the CN and Xiaomi flags. updatePanel clears the records and regenerates them from
 * that list, with applyDataToRecord labelling each record by index. applyActionToBtn maps a
 * pressed index to a request method, so its index table must stay in step with the order of the
 * chosen list. The sound and music entries carry an on/off suffix that their toggles rewrite in
 * place.
 */
using System.Collections;
using UnityEngine;
public class MainPageUseSystemShow : MonoBehaviour {
    public MainPageUseMainFlow gfc;
    public GameObject recordSeed;
    public GameObject targetPanel;
    public Vector2 ScrollViewOriginalPos;
    public int recordSeedHeight = 125;
    public int fadeAvailableQuan = 8; // 解鎖數量限制
    private string[] FieldNames;
    private string[] cn_FieldNames;
    private string[] cn_FieldNames_Xiaomi;
    private string[] zh_FieldNames;
    void Start () {
        gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
        targetPanel = gfc.SystemPanel;
        ScrollViewOriginalPos = targetPanel.transform.Find("Scroll View").localPosition;
        // Labels are read once here, so they follow the language set at Start. The zh and cn lists
        // hold the same eight entries. The Xiaomi list has seven and drops account linking, which
        // moves quit to index 6.
        zh_FieldNames = new string[8] {
            LanguageSetting.getString("main_page_system_announce"),
            LanguageSetting.getString("main_page_system_achievement"),
            LanguageSetting.getString("main_page_system_atlas"),
            LanguageSetting.getString("main_page_system_sound"),
            LanguageSetting.getString("main_page_system_music"),
            LanguageSetting.getString("main_page_system_info"),
            LanguageSetting.getString("main_page_system_ac_linking"),
            LanguageSetting.getString("main_page_system_quit")
        };
        cn_FieldNames = new string[8] {
            LanguageSetting.getString("main_page_system_announce"),
            LanguageSetting.getString("main_page_system_achievement"),
            LanguageSetting.getString("main_page_system_atlas"),
            LanguageSetting.getString("main_page_system_sound"),
            LanguageSetting.getString("main_page_system_music"),
            LanguageSetting.getString("main_page_system_info"),
            LanguageSetting.getString("main_page_system_ac_linking"),
            LanguageSetting.getString("main_page_system_quit")
        };
        cn_FieldNames_Xiaomi = new string[7] {
            LanguageSetting.getString("main_page_system_announce"),
            LanguageSetting.getString("main_page_system_achievement"),
            LanguageSetting.getString("main_page_system_atlas"),
            LanguageSetting.getString("main_page_system_sound"),
            LanguageSetting.getString("main_page_system_music"),
            LanguageSetting.getString("main_page_system_info"),
            LanguageSetting.getString("main_page_system_quit")
        };

        // Must run after the arrays are built, because it only copies a reference to one of them.
        getSetting();
    }
    private void getSetting() {
        // CN builds use the Xiaomi list when that flag is set and the full cn list otherwise; all
        // other builds use the zh list.
        if (Master.IS_CN_VERSION) {
            if (Master.IS_XIAOMI_VERSION) {
                FieldNames = cn_FieldNames_Xiaomi;
            }
            else {
                FieldNames = cn_FieldNames;
            }
        }
        else {
            FieldNames = zh_FieldNames;
        }
    }
    public void updatePanel() {
        updatePanelProcess();
    }
    private void updatePanelProcess() {
        // 若須更新則將Record Panel淡入出、目標類別所有物品更新，淡入和隱藏的時間軸有重
        gfc.phm.showPanel(false, false, true, false, string.Empty);
        StartCoroutine(delRecord());
        // RecordGenerator receives FieldNames.Length as the record count and calls
        // applyDataToRecord with each index. StartCoroutine has already run delRecord up to its
        // first yield, so the old records are queued for destruction first.
        if(FieldNames.Length > 0) {
            StartCoroutine(gfc.phm.RecordGenerator(recordSeed, targetPanel, ScrollViewOriginalPos, FieldNames.Length, applyDataToRecord, true, fadeAvailableQuan, "bottom", recordSeedHeight, false, true, 1, 200));
        }

        gfc.phm.showPanel(false, false, false, false, string.Empty);
        gfc.phm.gotoPage((int)PAGE_CONTROL_TAG.PAGE_SYSTEM, true); // 使用頁面控制模組來指向目標頁
    }
    private void applyDataToRecord(int count, GameObject tmp) {
        // 聲音和音樂比較特別
        if(FieldNames[count].Equals(LanguageSetting.getString("main_page_system_sound"))) {
            textChangeWhenSoundSettingChange(tmp, LanguageSetting.getString("main_page_system_sound"), SoundSetting.getSEEnable());
        }
        else if(FieldNames[count].Equals(LanguageSetting.getString("main_page_system_music"))) {
            textChangeWhenSoundSettingChange(tmp, LanguageSetting.getString("main_page_system_music"), SoundSetting.getBGMEnable());
        }
        else {
            tmp.transform.Find("Label").GetComponent<UILabel>().text = FieldNames[count];
        }
    }
    public IEnumerator delRecord() {
        Transform target = targetPanel.transform.Find("Scroll View/Grid");
        // Destroy takes effect at the end of the frame, so childCount stays fixed and every index
        // is visited.
        for(int child = 0; child < target.childCount; child++) {
            Destroy(target.GetChild(child).gameObject);
        }

        yield return null;
    }
    /// <summary>
    /// count is the record index. Outside CN builds, indexes 0 to 7 follow the zh list. In CN
    /// builds, index 6 opens transfer for the full list but quits for the Xiaomi list, whose
    /// seventh entry is quit. Other indexes do nothing.
    /// </summary>
    public void applyActionToBtn(GameObject tmp, int count) {
        if (!Master.IS_CN_VERSION) {
            switch(count) {
                case 0: requestNotice();        break;
                case 1: requestAchievement();   break;
                case 2: requestAtlas();         break;
                case 3: requestSound(tmp);      break;
                case 4: requestMusic(tmp);      break;
                case 5: requestInfo();          break;
                case 6: requestTransfer();      break;
                case 7: requestQuit();          break;
                default: break;
            }
        } 
        else { 
            switch(count) {
                case 0: requestNotice();        break;
                case 1: requestAchievement();   break;
                case 2: requestAtlas();         break;
                case 3: requestSound(tmp);      break;
                case 4: requestMusic(tmp);      break;
                case 5: requestInfo();          break;
                case 6: if (!Master.IS_XIAOMI_VERSION) { requestTransfer(); } else { requestQuit(); } break;
                case 7: requestQuit();          break;
                default: break;
            }
        }
    }
    private void textChangeWhenSoundSettingChange(GameObject tmp, string text, bool compare) {
        // compare is checked against _SoundSetting.ON, so an enabled sound reads as the sound text
        // followed by the localized on string in parentheses.
        tmp.transform.Find("Label").GetComponent<UILabel>().text = text + '(' +
                ((compare == _SoundSetting.ON) ? (LanguageSetting.getString("main_page_system_toggle_on")) : (LanguageSetting.getString("main_page_system_toggle_off"))) + ')';
    }
    // 公告
    private void requestNotice() {
        gfc.mpuas.init(false);
    }
    // 成就
    private void requestAchievement() {
        gfc.mpuachieve.updatePanel((int)_AchievementSetting.CAT_PLAYER/*只傳玩家相關*/);
    }
    // 圖鑑
    private void requestAtlas() {
        gfc.mpuatlass.updateData();
    }
    // 音效
    private void requestSound(GameObject tmp) {
        // Flips the sound-effect flag, saves all settings, rewrites this record's label from the
        // new value, then applies it to NGUI sounds, so the label matches what was saved.
        SoundSetting.setSEEnable(!(SoundSetting.getSEEnable()));
        Debug.Log("[SE]" + SoundSetting.getSEEnable());
        SaveAndLoadUtility.SaveAll(string.Empty);
        textChangeWhenSoundSettingChange(tmp,
            LanguageSetting.getString("main_page_system_sound"), SoundSetting.getSEEnable());
        SoundSetting.handleNGUISound();
    }
    // 音樂
    private void requestMusic(GameObject tmp) {
        // Follows the same order as requestSound, but for background music, applied through
        // handleBgm.
        SoundSetting.setBGMEnable(!(SoundSetting.getBGMEnable()));
        Debug.Log("[BGM]" + SoundSetting.getBGMEnable());
        SaveAndLoadUtility.SaveAll(string.Empty);
        textChangeWhenSoundSettingChange(tmp,
            LanguageSetting.getString("main_page_system_music"), SoundSetting.getBGMEnable());
        SoundSetting.handleBgm();
    }
    private void requestInfo() {
        gfc.mpuinfos.updatePanel();
    }
    private void requestLinkFacebook() {
        gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("FUNC_NOT_OPEN"));
    }
    private void requestTransfer() {
        gfc.mputds.init();
    }
    private void requestQuit() {
        // The quit itself is left to the confirm dialog's pending action, registered here as
        // quit_game before the dialog opens.
        gfc.phm.setWhichConfirmActionIsWaiting("quit_game");
        gfc.phm.showPanel(false, false, false, true, LanguageSetting.getString("main_sys_quit_btn_ask_confirm"));
    }
}
