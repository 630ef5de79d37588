/*
 * Shows a modal panel with the player's ID and transfer code and closes it on request. init resets
 * the panel's position and tweens, shows it, fades in the shared middle fade panel, sets the block
 * panel, then fills the localized labels. finish reverses those steps. canControl gates finish: it
 * is false after init until unlock_click sets it.
 */
using UnityEngine;

public class MainPageUseTransferDataShow : MonoBehaviour {
    private MainPageUseMainFlow gfc;
    public GameObject targetPanel;
    private Vector3 panelOriginalPos;
    public bool canControl;
    void Start() {
        // Reads MainPageUseMainFlow from this same GameObject rather than looking it up by name.
        gfc = this.GetComponent<MainPageUseMainFlow>();
        targetPanel = gfc.TransferPanel;
        // Stored once so init can put the panel back at its starting position each time it opens.
        panelOriginalPos = targetPanel.transform.localPosition;
    }
    public void init() {
        canControl = false;
        targetPanel.transform.localPosition = panelOriginalPos;
        resetAnim();

        targetPanel.SetActive(true); // 面板顯示
        gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "in"); // 將推播的面板漸入
        gfc.setBlockPanel(true);

        custom();
    }
    private void custom() {
        targetPanel.transform.Find("FadeUsePanel/TitleLabel").GetComponent<UILabel>().text
        = LanguageSetting.getString("main_page_transfer_data_panel_title_text");
        targetPanel.transform.Find("FadeUsePanel/DescLabel").GetComponent<UILabel>().text
        = LanguageSetting.getString("main_page_transfer_data_panel_desc_text");
        targetPanel.transform.Find("FadeUsePanel/CancelButton/Label").GetComponent<UILabel>().text
        = LanguageSetting.getString("main_page_transfer_data_panel_cancel_btn_text");
        targetPanel.transform.Find("FadeUsePanel/Remark/RemarkLabel").GetComponent<UILabel>().text
        = LanguageSetting.getString("main_page_transfer_data_panel_remark_text");
        targetPanel.transform.Find("FadeUsePanel/TransferCode/ID/Label").GetComponent<UILabel>().text
        = DataMaster.ID;
        targetPanel.transform.Find("FadeUsePanel/TransferCode/PW/Label").GetComponent<UILabel>().text
        = DataMaster.PlayerData.getTransferCode();
    }
    private void resetAnim() {
        // 將推播的面板比例放大、顯示
        targetPanel.GetComponent<TweenScale>().ResetToBeginning();
        targetPanel.GetComponent<TweenScale>().PlayForward();
        targetPanel.GetComponent<TweenAlpha>().ResetToBeginning();
        targetPanel.GetComponent<TweenAlpha>().PlayForward();
        // 將內容面板顯示
        targetPanel.transform.Find("FadeUsePanel").GetComponent<TweenAlpha>().ResetToBeginning();
        targetPanel.transform.Find("FadeUsePanel").GetComponent<TweenAlpha>().PlayForward();
    }
    public void unlock_click() {
        canControl = true;
    }
    public void finish() {
        // Closing needs both canControl and checkNoSituation to be true. Clearing canControl first
        // makes further calls do nothing until unlock_click runs again.
        if(canControl == true && gfc.phm.checkNoSituation() == true) {
            canControl = false; // 避免重複選擇
            gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "out"); // 將面板漸出
            targetPanel.SetActive(false);
            gfc.setBlockPanel(false);
        }
    }
}
