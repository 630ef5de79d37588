/*
 * Holds the game's on-screen text as a shared key-to-string table and answers lookups from it. Two
 * builders, langZH and langCN, each return a new Hashtable with the same keys: the first is
 * written mostly in traditional characters, the second in simplified ones. getSetting picks one of
 * them from Master.IS_CN_VERSION and stores it in the static lang field, and getString reads
 * whatever table lang holds. The constructor also assigns lang, always to the langZH table, so
 * whichever of the two ran last decides the language. lang starts as null, so one of them must run
 * before any getString call.
 */
using System;
using System.Collections;

/// <summary>
/// Every member is static, so an instance holds no state of its own. Creating one only resets the
/// shared table.
/// </summary>
public class LanguageSetting
{
	/// <summary>
	/// The current table, shared by all callers and null until assigned. It is replaced as a whole
	/// and never edited in place, so a reference a caller kept to an earlier table still shows that
	/// table's strings after a switch.
	/// </summary>
	public static Hashtable lang;

	/// <summary>
	/// An instance constructor that writes the static field: each new LanguageSetting rebuilds
	/// langZH and overwrites lang without reading the Master flag. Constructing one after
	/// getSetting has chosen langCN switches the text back to the langZH table.
	/// </summary>
	public LanguageSetting()
	{
		lang = langZH();
	}
	
	/// <summary>
	/// IS_CN_VERSION false selects langZH and true selects langCN. Each call builds a new table
	/// from scratch with every Add in the chosen builder, so calling it repeatedly rebuilds the
	/// whole table each time rather than reusing one.
	/// </summary>
	public static void getSetting()
	{
		// The negated test puts the langZH branch first. Swapping the branches without removing
		// the negation would swap the languages.
		if(!Master.IS_CN_VERSION)
		{
			lang = langZH();
		}
		else
		{
			lang = langCN();
		}
	}

	/// <summary>
	/// Returns the text for key, or string.Empty when the current table lacks that key, so an
	/// unknown key never throws. It needs lang to be assigned and key to be non-null, because
	/// Hashtable.Contains throws ArgumentNullException for a null key. Matching is exact and
	/// case-sensitive, so "main_page_pet_title_changeeq" misses the "Main_Page_Pet_Title_ChangeEQ"
	/// entry and yields empty text.
	/// </summary>
	public static string getString(string key)
	{
		// Looks the key up twice, once to test and once to read. A null stored value would make
		// ToString throw, but every Add in both builders passes a string literal.
		if(lang.Contains(key))
			return lang[key].ToString();
		else
			return string.Empty;
	}
	
/// <summary>
/// Builds the traditional-character table. Hashtable.Add throws ArgumentException on a repeated
/// key, so a duplicate added here makes the build fail on first use instead of overwriting the
/// earlier entry. Every key added here also needs an Add in langCN, or getString returns empty text
/// for it in that version.
/// </summary>
public static Hashtable langZH()
{
	// A new table on every call; nothing is cached between calls.
	Hashtable settings = new Hashtable();
	
	{
		// The element suffix is a bare number from 1 to 6 with no padding, so element 4 is
		// requested as ELEMENT_4.
		settings.Add("ELEMENT_1", "金");
		settings.Add("ELEMENT_2", "木");
		settings.Add("ELEMENT_3", "水");
		settings.Add("ELEMENT_4", "火");
		settings.Add("ELEMENT_5", "土");
		settings.Add("ELEMENT_6", "無");
			
		// Equipment category labels keyed 1 to 3, unpadded like the element keys.
		settings.Add("EQUIPMENT_1", "武器");
		settings.Add("EQUIPMENT_2", "裝備");
		settings.Add("EQUIPMENT_3", "飾物");
		
		// Rarity keys use two-digit suffixes from 01 to 12. Rarity 3 must be requested as
		// PET_RARE_03; PET_RARE_3 finds nothing and returns empty text. Suffixes 11 and 12 map to
		// two-character numerals, so these labels are not all the same width.
		settings.Add("PET_RARE_01", "一");
		settings.Add("PET_RARE_02", "二");
		settings.Add("PET_RARE_03", "三");
		settings.Add("PET_RARE_04", "四");
		settings.Add("PET_RARE_05", "五");
		settings.Add("PET_RARE_06", "六");
		settings.Add("PET_RARE_07", "七");
		settings.Add("PET_RARE_08", "八");
		settings.Add("PET_RARE_09", "九");
		settings.Add("PET_RARE_10", "十");
		settings.Add("PET_RARE_11", "十一");
		settings.Add("PET_RARE_12", "十二");
		
		// Time unit words and position words kept as separate pieces. For example, "2" followed by
		// DATE_HOUR and TEXT_BEFORE reads 2小時前. TEXT_LAST_ONLINE ends with a colon and a space so
		// a value can follow it directly.
		settings.Add("DATE_YEAR", "年");
		settings.Add("DATE_MONTH", "月");
		settings.Add("DATE_DAY", "日");
		settings.Add("DATE_HOUR", "小時");
		settings.Add("DATE_MINUTE", "分鐘");
		settings.Add("DATE_SECOND", "秒");
		settings.Add("TEXT_BEFORE", "前");
		settings.Add("TEXT_AFTER", "後");
		settings.Add("TEXT_LAST_ONLINE", "最後上線: ");
		
		// Two status words for a player's presence; they carry no punctuation or padding.
		settings.Add("STATUS_ONLINE", "在線上");
		settings.Add("STATUS_OFFLINE", "離線");
		
		settings.Add("FUNC_NOT_OPEN","快將開放");
		
		// Labels for the two currencies, numbered 1 and 2.
		settings.Add("MONEY_1", "金元寶");
		settings.Add("MONEY_2", "銀幣");
		
		
		/**
		 * 1. Login Section
		 */
		settings.Add("error_cant_connent", "無法連結伺服器");
		// Login and update messages. Keys such as login_reg_ladel and
		// login_update_vaildating_label must be requested exactly as spelled here, since lookup is
		// an exact match.
		settings.Add("error_no_master", "無法讀取玩家資料");
		settings.Add("login_update_updateing_label", "更新資料中…");
		settings.Add("login_update_vaildating_label", "資料對比中…");
		settings.Add("login_reg_ladel", "少俠，您的名字是：");
		settings.Add("login_inheritance_title_text", "承繼帳號");
		settings.Add("login_inheritance_submit_btn_text", "承繼");
		settings.Add("login_inheritance_back_btn_text", "返回");
		settings.Add("login_inheritance_input_incorrect_text", "輸入有誤");
		settings.Add("login_inheritance_success", "承繼成功");
		// Long confirmation sentences keep their full-width punctuation inside the value. Only the
		// key is used for lookup, so rewording the text needs no change elsewhere as long as the
		// key stays the same.
		settings.Add("login_inheritance_ask_confirm_text", "您同意，一旦成功承繼，其他手機將會無法繼續使用該帳號！另外會覆蓋現存於手機的帳號！您是否確定繼續?");
		settings.Add("login_inheritance_select_labeldesc", "請謹記，一旦使用了承繼功能，其他手機將會無法繼續使用此帳號！另外承繼過來的帳號會覆蓋手機現有的帳號！");
		// The run of spaces in the middle of this value is part of the stored text and comes back
		// unchanged from getString. Trimming or shortening it changes what the caller receives.
		settings.Add("login_inheritance_select_selection1", "使用      帳號來繼承");
		settings.Add("login_inheritance_select_selection2", "輸入帳號及承繼碼來繼承");
		
		// login_update_gettingfile and login_update_connecting hold the same text. Keys must be
		// unique, but values may repeat freely.
		settings.Add("login_update_gettingfile", "讀取資料中…");
		settings.Add("login_update_connecting", "讀取資料中…");
		settings.Add("login_update_404", "伺服器沒有回應，請重試");
		settings.Add("login_update_comparing", "對比及更新資料中");
		settings.Add("login_update_404_specific", "檔案可能暫時無法下載，請重試");
		settings.Add("login_update_finish", "完成");
		// A generic empty-input message; this class performs no input check itself and only
		// supplies the wording.
		settings.Add("login_input_null", "輸入不能為空");
		settings.Add("login_reg_success", "註冊成功");
		
		settings.Add("login_accept_title", "使用條款");
		settings.Add("login_accept_agree", "同意");
		settings.Add("login_accept_disagree", "不同意");
		
		// The question ends with a full-width question mark, whereas several other prompts here
		// end with an ASCII one. The table keeps each exactly as written.
		settings.Add("login_dlc_no_wifi_asking", "檢測到您當前WIFI還未打開或連接，是否繼續下載？");
		
		
		/**
		 * 2. Fellow Section
		 */
		
		#region 郵件部份

		/**
		 *  2.1 Write Mail Panel
		 */
		settings.Add("mail_write_reply_title_header", "回");
		// Mail form messages. The ID message refers to a nine-digit number, but nothing in this
		// class checks any length.
		settings.Add("mail_write_reply_send_check_is_null", "請輸入所有欄位");
		settings.Add("mail_write_reply_send_check_sendfield_isnt_int", "請輸入收件人的9位數字ID");
		settings.Add("mail_write_reply_send_check_send_to_self_alert", "發訊息給自己真的有用嗎?");
		
		
		/**
		 *  2.2 Mail Panel
		 */
		settings.Add("mail_del_all_confirm_ask_confirm", "您是否確定要刪除全部信息?");
		settings.Add("mail_del_all_no_record", "您沒有信息可刪除");
		settings.Add("mail_retrieve_no_record", "您現時並沒有郵件");
		#endregion
		
		#region 禮物部份
		/**
		 *  2.3 GiftBox Panel
		 */
		settings.Add("giftbox_del_all_confirm_ask_confirm", "您是否確定要領取禮物?");
		settings.Add("giftbox_del_all_no_record", "您已領取禮物或此禮物盒現時並沒有禮物可領取");
		settings.Add("giftbox_retrieve_no_record", "您已領取禮物或此禮物盒現時並沒有禮物");
		settings.Add("giftbox_day_after_will_del", "刪除");
		settings.Add("giftbox_unlimit_box", "無期限儲存");
		
		#endregion
		
		#region 好友部份
		/**
		 *  2.4 Friend Panel
		 */
		settings.Add("friend_del_fd_ask_confirm_before", "您確定要刪除");
		settings.Add("friend_del_fd_ask_confirm_after", "嗎?");
		
		// The friend ID prompt repeats the nine-digit wording of the mail entry. The two are
		// separate keys, so editing one leaves the other as it is.
		settings.Add("friend_input_default_word", "請輸入玩家9位數字ID");
		settings.Add("friend_your_id_title", "您的ID:");
		settings.Add("friend_retrieve_no_record", "您沒有好友");
		settings.Add("friend_del_recordid_error", "刪除要求錯誤");
		settings.Add("friend_waiting_for_accept", "待對方接受");
		
		#endregion
		 
		/**
		 * 3. Draw Section
		 */
		settings.Add("draw_retrieve_no_record", "敬請期待");
		settings.Add("draw_type1_name", "武將");
		settings.Add("draw_type2_name", "裝備");
		settings.Add("draw_type3_name", "綜合");
		
		// Single-character suffixes: draw_type1_name followed by draw_type_string reads 武將類.
		settings.Add("draw_type_string", "類");
		settings.Add("draw_end_to_string", "止");
		
		/**
		 * 4. Rank Panel Section
		 */
		settings.Add("rank_retrieve_no_record", "此排行榜尚未開放");
		// A begin/end pair around a board name. With main_page_tag_rank_power between them the
		// pieces read 您在戰力榜的排名:. The outside-ranking entry supplies the word for having no rank.
		settings.Add("rank_show_player_cur_rank_begin", "您在");
		settings.Add("rank_show_player_cur_rank_end", "的排名:");
		settings.Add("rank_show_player_cur_rank_is_outside_ranking", "無");
		
		// Both labels end in a colon with no trailing space, unlike the base alert labels further
		// down, which end with ": ".
		settings.Add("rank_challenge_desc1_battle_power", "戰力:");
		settings.Add("rank_challenge_desc2_score", "積分:");
		
		/**
		 * 5. Battle Section
		 */
		
		#region BattleBuff Mouse Text
		settings.Add("battle_buff_01", "攻擊強化");
		settings.Add("battle_buff_02", "攻擊弱化");
		settings.Add("battle_buff_03", "攻擊強化");
		settings.Add("battle_buff_04", "攻擊弱化");
		settings.Add("battle_buff_05", "防禦強化");
		settings.Add("battle_buff_06", "防禦弱化");
		settings.Add("battle_buff_07", "防禦強化");
		settings.Add("battle_buff_08", "防禦弱化");
		settings.Add("battle_buff_09", "敏捷");
		settings.Add("battle_buff_10", "緩速");
		settings.Add("battle_buff_11", "再生");
		settings.Add("battle_buff_12", "中毒");
		settings.Add("battle_buff_13", "封印");
		settings.Add("battle_buff_14", "混亂");
		settings.Add("battle_buff_15", "會心");
		settings.Add("battle_buff_16", "散心");
		#endregion
		
		#region BattleWinPanel
		// Labels for the battle win panel's gain line and its three buttons.
		settings.Add("battle_win_gain_text", "玩家獲得");
		settings.Add("battle_win_share_btn", "分享");
		settings.Add("battle_win_replay_btn", "重播");
		settings.Add("battle_win_ok_btn", "確定");
		#endregion 

		#region BattleUI
		
		settings.Add("battle_btn_spd_up_text", "加速");
		// The VIP level number is written into the literal itself, and the same literal appears in
		// langCN. Changing the level means editing both tables.
		settings.Add("battle_btn_spd_up_require_text", "加速功能需要VIP 5才能使用");
		// Shown while battle data loads; the trailing dots are three ASCII periods, not the single
		// ellipsis character used in the login messages.
		settings.Add("battle_data_retrieving", "穿越時空中...");
		#endregion
		
		#region BattleTutor
		// Tutorial tips numbered 1 to 4 with a separate numbered prefix, tutor1, that names the
		// tutorial.
		settings.Add("battle_tutor1_tips_1", "這兒是戰場，在一邊看著吧");
		settings.Add("battle_tutor1_tips_2", "戰鬥基本上是自動進行的");
		settings.Add("battle_tutor1_tips_3", "除了一般攻擊外，每個武將都有自己的技能，不過能否使用要看時機");
		settings.Add("battle_tutor1_tips_4", "除了造成傷害，也有些技能是可以強化己方或者弱化對方！");
		#endregion
		
		/**
		 * 6. Summon Panel
		 */
		settings.Add("summon_wait_for_click", "輕按開始召喚");
		settings.Add("summon_SkipAll", "全部略過");
		settings.Add("summon_Ok", "確定");
		
		/**
		 * 9. Main Page Section
		 */
		
		#region Left Bottom Corner Button Tag
		settings.Add("main_page_tag_all_mail", "全部信息");
		settings.Add("main_page_tag_write_mail", "寫信息");
		settings.Add("main_page_tag_gift_box_unlimit", "無限期");
		settings.Add("main_page_tag_gift_box_limit", "有限期");
		settings.Add("main_page_tag_fd_list", "好友名單");
		settings.Add("main_page_tag_suggest_fd", "推薦好友");
		settings.Add("main_page_tag_draw_hero", "武將");
		settings.Add("main_page_tag_draw_eq", "裝備");
		settings.Add("main_page_tag_draw_combine", "綜合");
		settings.Add("main_page_tag_rank_power", "戰力榜");
		settings.Add("main_page_tag_rank_money", "財富榜");
		settings.Add("main_page_tag_rank_challenge", "挑戰榜");
		settings.Add("main_page_tag_back", "返回");
		#endregion
		 
		#region Item Panel
		// Item panel messages. Each use_ entry names the place where an item kind has to be used
		// instead; use_quan_0_alert is the catch-all message for a missing item or an error.
		settings.Add("main_page_item_panel_no_record", "您沒有任何物品");
		settings.Add("main_page_item_panel_tag_consume_item", "消耗品");
		settings.Add("main_page_item_panel_tag_resource_item", "素材");
		settings.Add("main_page_item_panel_use_resource", "此物品類別為素材，不能在此使用");
		
		settings.Add("main_page_item_panel_use_trainner", "請在陣容內使用練武兵");
		settings.Add("main_page_item_panel_use_key", "請在相應的寶箱使用鑰匙類物品");
		settings.Add("main_page_item_panel_use_stageraid", "請在關卡版面使用掃蕩券");
		settings.Add("main_page_item_panel_use_see_through", "天眼通");
		settings.Add("main_page_item_panel_use_quan_0_alert", "找不到物品或出錯了");
		
		#endregion
		
		#region Mission Panel
		settings.Add("main_page_mission_list_tag_main_mission", "主線");
		settings.Add("main_page_mission_list_tag_special_mission", "特別");
		settings.Add("main_page_mission_list_tag_activity_mission", "活動");
		settings.Add("main_page_mission_list_no_record", "敬請期待");
		
		// A full explanatory paragraph stored as one value with no line breaks, so wrapping is
		// left to whatever displays it.
		settings.Add("main_page_mission_map_star_counting_desc_text", "主線關卡每關可以拿到三星，同一章中累積滿指定數目的星數均自動獲得到一次性獎勵。");
		settings.Add("main_page_mission_map_no_pointer_text", "您已完成此任務的全部關卡或現時並沒有新的關卡");
		
		// Detail labels that precede a number. The first ends with ": " and the next two with ":"
		// only, so the gap before the inserted value differs between them.
		settings.Add("main_page_mission_desc_detail_today_can_pass_count", "今天可通關次數: ");
		settings.Add("main_page_mission_desc_detail_ap_req", "體力需求:");
		settings.Add("main_page_mission_desc_detail_bp_req", "精力需求:");
		settings.Add("main_page_mission_desc_difficulty_passed", "已通關");
		settings.Add("main_page_mission_desc_difficulty_is_new", "新的挑戰關卡");
		settings.Add("main_page_mission_desc_difficulty_no_raid", "此關卡不設掃蕩");
		settings.Add("main_page_mission_desc_difficulty_raid_not_open", "需通關後才可使用掃蕩");
		
		
		// A message for a difficulty that a chapter does not have, stored beside the pass and raid
		// status messages.
		settings.Add("main_page_mission_desc_difficulty_no_this_diff", "此章節沒有此難度");
		
		// A single word placed before a raid ticket count.
		settings.Add("main_page_mission_desc_raid_ticket_have_text", "擁有");
		settings.Add("main_page_mission_desc_difficulty_asking_buy_stamina", "體力或精力不足，您需要到商城購買嗎?");
		settings.Add("main_page_mission_desc_no_pass_limit_left", "此節的今天可通關次數已達上限，請明天再戰吧");
		
		settings.Add("main_page_mission_desc_no_raid_ticket", "掃蕩劵不足");
		
		settings.Add("main_page_mission_desc_request_error", "要求關卡錯誤");
		
		settings.Add("main_page_mission_desc_detail_back_btn", "返回");
		#endregion 
		
		#region PVP Panel
		settings.Add("main_page_pvp_page_title_text", "群雄對戰");
		settings.Add("main_page_pvp_page_no_record", "暫時沒有紀錄");
		settings.Add("main_page_pvp_page_your_score_text", "您的积分");
		settings.Add("main_page_pvp_page_your_rank_text", "您的排行");
		settings.Add("main_page_pvp_page_no_text", "-");
		
		#endregion 
		
		//System ...
		settings.Add("main_page_system_announce", "公告");
		settings.Add("main_page_system_atlas", "圖鑒");
		settings.Add("main_page_system_sound", "音效");
		settings.Add("main_page_system_music", "音樂");
		settings.Add("main_page_system_info", "說明");
		settings.Add("main_page_system_change_name", "更改名字");
		settings.Add("main_page_system_facebook_connect", "平台連結");
		settings.Add("main_page_system_ac_linking", "帳號承繼");
		settings.Add("main_page_system_quit", "離開遊戲");
		settings.Add("main_page_system_item", "物品列表");
		settings.Add("main_page_system_achievement", "成就");
		settings.Add("main_page_system_toggle_on", "開");
		settings.Add("main_page_system_toggle_off", "關");
		
		// The change-name prompt uses the same wording as login_reg_ladel, but under its own key.
		settings.Add("main_page_system_change_name_title_text", "更改名字");
		settings.Add("main_page_system_change_name_reject", "更改名字需要VIP等級1或以上");
		settings.Add("main_page_system_change_name_ask_title_text", "少俠，您的名字是：");
		settings.Add("main_page_system_change_name_ok_btn_text", "更改");
		settings.Add("main_page_system_change_name_cancel_btn_text", "返回");
		
		
		settings.Add("main_page_transfer_data_panel_title_text", "承繼資料");
		// The value carries bracketed hex colour tags closed by [-] and literal \n line breaks.
		// The table stores them verbatim, and getString passes them through for the caller's label
		// to interpret.
		settings.Add("main_page_transfer_data_panel_desc_text", "[ff0000]此系統謹限於Apple行動裝置上使用[-]\n[000000]請您記下以下兩組號碼，並在另一部\nApple行動裝置於登入畫面按[ff0000]承繼帳號[-]\n及後填上該兩組號碼:[-]");
		settings.Add("main_page_transfer_data_panel_remark_text", "※請謹記，一旦使用了承繼功能，其他手機將會無法繼續使用此帳號!另外承繼過來的帳號會覆蓋手機現有的帳號!");
		// The cancel button of the transfer panel uses its own wording instead of reusing a shared
		// button key.
		settings.Add("main_page_transfer_data_panel_cancel_btn_text", "朕知道了");
		
		//Shop
		settings.Add("main_page_shop_ask_buy_confirm_begin", "您是否確定使用");
		settings.Add("main_page_shop_ask_buy_confirm_middle", "購買");
		settings.Add("main_page_shop_vip_req_item", "需要VIP");

		// VIP panel labels. The previous and next buttons and the current and next level words are
		// four separate keys.
		settings.Add("main_page_vip_title_text", "VIP特權");
		settings.Add("main_page_vip_curr_vip_lv_text", "當前");
		settings.Add("main_page_vip_next_vip_lv_text", "下級");
		settings.Add("main_page_vip_display_prev_vip_lv_btn_text", "上一級");
		settings.Add("main_page_vip_display_next_vip_lv_btn_text", "下一級");
		settings.Add("main_page_vip_go_to_shop_btn_text", "前往商城");
		settings.Add("main_page_vip_got_gift_btn_text", "領取禮包");
		settings.Add("main_page_shop_cant_get_player_data", "未能讀取玩家資料，請稍後再試");
		

		settings.Add("main_page_shop_no_record", "敬請期待");
		settings.Add("main_page_shop_vip_limited", "升級VIP以得到VIP專享資格");
		
		//main_page_base_exp_alerts
		settings.Add("main_page_base_exp_alerts_show", "目前經驗值: ");
		settings.Add("main_page_base_sp_alerts_show", "目前體力: ");	
		settings.Add("main_page_base_bp_alerts_show", "目前精力: ");
		
		//vip
		settings.Add("main_page_vip_process_bar_desc_curr_status", "升級VIP需要再累積消費滿");
		settings.Add("main_page_vip_process_bar_desc_max_status", "VIP等級已達上限");
		settings.Add("main_page_vip_lv_max_text", "-");
		
		//achievement
		settings.Add("main_page_achievement_no_record", "敬請期待");
		settings.Add("main_page_achievement_tag_not_finish", "未取得");
		settings.Add("main_page_achievement_tag_finished", "已取得");
		settings.Add("main_page_achievement_get_gift", "領取獎勵");
		settings.Add("main_page_achievement_use_this_neckname", "使用稱號");
		settings.Add("main_page_achievement_unuse_this_neckname", "解除称号");
		
		//Atlas Panel
		settings.Add("main_page_atlas_no_record", "敬請期待");
		settings.Add("main_page_atlas_tag_full_pet", "全圖鑒");
		settings.Add("main_page_atlas_tag_owned_pet", "已擁有");
		
		//PetDetailPanel
		settings.Add("main_page_pet_detail_panel_passive_skill_show_req_lv_begin", "此天賦需");
		settings.Add("main_page_pet_detail_panel_passive_skill_show_req_lv_end", "級開啟");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_1", "弱");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_2", "中");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_3", "強");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_4", "超");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_5", "極");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_6", "專");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_7", "專II");
		// Panel titles whose keys start with capital letters. Requests must match that case
		// exactly.
		settings.Add("Main_Page_Pet_Title_ChangeEQ", "更換裝備");
		settings.Add("Main_Page_Pet_Title_ChangePet", "更換武將");
		settings.Add("Main_Page_Pet_Title_Upgrade", "選擇素材");
		settings.Add("Main_Page_Pet_Title_AddPet", "選擇武將");
		settings.Add("Main_Page_Pet_Title_Evolve", "進化突破");

		settings.Add("Main_Page_Pet_NoEQ", "您並沒有該類裝備");
		settings.Add("main_page_pet_detail_panel_passive_skill_show_no_skill", "此角色無此技能");
		
		// Team planning messages, including the message for confirming with no one placed in the
		// team.
		settings.Add("main_page_plan_team_ok_btn_clicked_no_char_inserted", "隊伍中必須有角色");
		settings.Add("main_page_plan_team_title_text", "佈陣");
		settings.Add("main_page_plan_team_confirm_btn_text", "確定");
		
		#region Caravan Panel
		// Caravan status words and button labels.
		settings.Add("caravan_status_start", "行商中");
		settings.Add("caravan_status_success", "行商成功");
		settings.Add("caravan_status_fail", "行商失敗");
		settings.Add("caravan_status_free", "待機中");
		settings.Add("caravan_timeleft", "剩餘");
		settings.Add("caravan_arrive", "已到達");
		settings.Add("caravan_btnlabel_cancel", "取消");
		settings.Add("caravan_btnlabel_ok", "確定");
		settings.Add("caravan_btnlabel_go", "出發");
		// These pet type keys start at 0, unlike most numbered groups here, which start at 1.
		settings.Add("petdetail_pettype_0", "近戰");
		settings.Add("petdetail_pettype_1", "遠攻");
		//String table
		settings.Add("ListPetData", "已在隊伍之中");
		settings.Add("main_page_pet_detail_show_hero_no_skill", "此武將並無技能");
		settings.Add("ListUpgradeData_CantUseTeam", "不能使用隊伍中的角色");
		settings.Add("ListUpgradeData_Youself", "不能使用自己");
		settings.Add("ListUpgradeData_LockChamp", "不能使用鎖定中的角色");
		#endregion
		
		// The quit confirmation is the only key with the main_sys prefix; the system menu entries
		// use main_page_system.
		settings.Add("main_sys_quit_btn_ask_confirm", "您是否確定要離開遊戲?");
		
		// Labels for equipment that has or has not evolved.
		settings.Add("EQListEvolve", "進化");
		settings.Add("EQListNotEvolve", "未進化");
		
		// Payment outcome messages, grouped by key prefix. Both prefixes share the same table, and
		// the text differs between them for the cancel case.
		settings.Add("soomla_payment_cancel", "購買取消");
		settings.Add("xiaomi_payment_success", "付款成功，請等待發貨");
		settings.Add("xiaomi_payment_cancel", "取消購買");
		settings.Add("xiaomi_payment_processing", "操作正在執行");
		settings.Add("xiaomi_payment_fail", "購買失敗");

		#region EconDetailPanel
		// Caravan detail labels, each ending in a colon.
		settings.Add("EconDetail_LocationLabel", "目的地:");
		settings.Add("EconDetail_RemainTimeLabel", "所需時間:");
		settings.Add("EconDetail_ItemLabel", "所得物品:");
		settings.Add("EconDetail_SucussRateLabel", "成功率:");
		settings.Add("EconDetail_Caravan_StartBtn", "出發");
		settings.Add("EconDetail_Caravan_detail_back_btn", "返回");
		#endregion
		#region TeamPanel
		settings.Add("TeamPanel_TitleLabel", "武將信息:");
		// Two rows of three stat labels separated by \n, with runs of spaces holding the column
		// gaps. The numbers are not part of the text.
		settings.Add("TeamPanel_StatusLabel", "等級:              物攻:               物防:\n生命:              法攻:               法防:");
		settings.Add("TeamPanel_Upgrade_Btn", "升級");
		settings.Add("TeamPanel_Detail_Btn", "更換武將");
		settings.Add("TeamPanel_Evolve_Btn", "進化");
		// Equipment type labels. TeamPanel_type_wear repeats the text of EQUIPMENT_2.
		settings.Add("TeamPanel_type_weapon", "武器");
		settings.Add("TeamPanel_type_wear", "裝備");
		settings.Add("TeamPanel_type_accessory", "飾品");
		settings.Add("TeamPanel_type_riding", "騎乘");
		#endregion
		#region PetDetailPanel
		settings.Add("PetDetailPanel_PetDetail_TopBar", "武將資料");
		// The column spacing in this layout differs from the langCN version of the same key, so
		// each table's padding has to be adjusted on its own when aligning columns.
		settings.Add("PetDetailPanel_PetState", "生命:   \n物攻:               魔攻:\n物防:               魔防:\n速度:               爆擊:");
		settings.Add("PetDetailPanel_PetDetail_PetStateBlock", "狀態");
		settings.Add("PetDetailPanel_PetDetail_ActiveSkillBlock", "技能");
		settings.Add("PetDetailPanel_PetDetail_PassiveSkillBlock", "天賦");
		settings.Add("PetDetailPanel_LVTypeLabel", "等級:       類型:");
		#endregion
		#region UpgradePanel
		// Four rows of stat labels, spaced into two columns with the same space-run technique.
		settings.Add("UpgradePanel_StateLabel", "等級:               體力:           \n物攻:               魔攻:\n物防:               魔防:\n速度:               爆擊:");
		settings.Add("UpgradePanel_ConfirmBtn", "確定");
		#endregion
		#region ListPanel
		settings.Add("ListPanel_PetData_ChangePet_btn", "選擇");
		// List entry layouts. The equipment layout has an extra fourth row, 進化:, that the pet
		// layout lacks.
		settings.Add("ListPanel_PetData_DataText", "生命:             物攻:         \n魔攻:             物防:         \n魔防:             速度:");
		settings.Add("ListPanel_EQData_DataText", "生命:             物攻:         \n魔攻:             物防:         \n魔防:             爆擊:\n進化:");
		settings.Add("ListPanel_EQData_ChangeEQ_btn", "更換");
		settings.Add("ListPanel_EQData_UpgradeEQ_btn", "強化");
		settings.Add("ListPanel_EQData_EvolveEQ_btn", "進化");
		settings.Add("ListPanel_EQData_DropEQ_btn", "卸下");
		settings.Add("ListPanel_EvloveData_DataText", "生命:             物攻:         \n魔攻:             物防:         \n魔防:             爆擊:");
		settings.Add("ListPanel_EvloveData_EvolveEQ_btn", "進化");
		#endregion
		#region EQUpgradePanel
		// The first row holds a single label, and the remaining three rows hold two columns each.
		settings.Add("EQUpgradePanel_StateLabel", "等級:\n體力:                               魔攻:           \n物攻:                               魔防:\n物防:                               爆擊:");
		settings.Add("EQUpgradePanel_ConfirmBtn", "確定");
		// The space run between 您需要 and 銀兩升級 stays in the returned text.
		settings.Add("EQUpgradePanel_Cost_text", "您需要                          銀兩升級");
		// An empty value. getString returns string.Empty for this key either way, so whether the
		// entry exists cannot be seen from the result.
		settings.Add("EQUpgradePanel_Evolve_text", "");
		// Completion message for fully upgraded equipment.
		settings.Add("EQUpgradePanel_Complete_text", "此武器已強化完成");
		#endregion
		#region PetEvolvePanel
		settings.Add("PetEvolvePanel_DataState", "體力:                              魔攻:\n物攻:                              魔防:\n物防:                              爆擊:");
		#endregion
		
		
		//main_page_raid_got_panel
		settings.Add("main_page_raid_got_panel_title", "掃蕩結果");
		settings.Add("main_page_raid_got_panel_got_text", "獲得");
		settings.Add("main_page_raid_got_panel_close_btn_text", "關閉");
		
		//summon_panel
		settings.Add("SummonPanel_PetData_DataText", "生命:                    物攻:         \n魔攻:                    物防:         \n魔防:                    速度:");
		settings.Add("SummonPanel_EQData_DataText", "生命:                    物攻:         \n魔攻:                    物防:         \n魔防:                    爆擊:");
		
		
		// Info panel back button and default title.
		settings.Add("info_panel_back_to_prev_page", "返回");
		settings.Add("info_panel_default_title_text", "說明");
		
		
		#region HotelPanel
		// Hotel panel title and three button labels, numbered 1 to 3.
		settings.Add("Hotel_title", "驛館");
		settings.Add("Hotel_Btn1", "查看武將");
		settings.Add("Hotel_Btn2", "割席斷緣");
		settings.Add("Hotel_Btn3", "練武場");
		
		settings.Add("Hotel_dont_have_add_exp_trainer", "您並沒有任何練武兵");
		#endregion
		
		#region SellUsePanel
		// Messages for giving up heroes in exchange for items, including the cases of selecting
		// every hero, selecting none, or selecting a team member.
		settings.Add("SellUse_NextStep", "下一步");
		settings.Add("SellUse_Ask", "您確定要跟這些武將絕緣嗎?\n按下確定後武將將會消失而且沒法還原!");
		settings.Add("SellUse_Get", "跟這些武將絕緣後您將會得到");
		settings.Add("SellUse_BlockSellAll", "您不能跟所有武將絕緣");
		settings.Add("SellUse_SellZero", "您還未選擇武將");
		settings.Add("SellUse_SelectTeam", "您不能选择阵容中的队员");
		// A counter word placed after a quantity.
		settings.Add("SellUse_Much", "個");
		// Indexes 0 to 16, unpadded, so index 6 is SellUse_6. Index 0 is the silver coin, and 1 to
		// 5 follow the same element order as ELEMENT_1 to ELEMENT_5. Indexes 6 to 10 and 11 to 15
		// repeat that order with a different second character, and 16 stands alone.
		settings.Add("SellUse_0", "銀幣");
		settings.Add("SellUse_1", "金之魂");
		settings.Add("SellUse_2", "木之魂");
		settings.Add("SellUse_3", "水之魂");
		settings.Add("SellUse_4", "火之魂");
		settings.Add("SellUse_5", "土之魂");
		settings.Add("SellUse_6", "金麟之魂");
		settings.Add("SellUse_7", "木麟之魂");
		settings.Add("SellUse_8", "水麟之魂");
		settings.Add("SellUse_9", "火麟之魂");
		settings.Add("SellUse_10", "土麟之魂");
		settings.Add("SellUse_11", "金龍之魂");
		settings.Add("SellUse_12", "木龍之魂");
		settings.Add("SellUse_13", "水龍之魂");
		settings.Add("SellUse_14", "火龍之魂");
		settings.Add("SellUse_15", "土龍之魂");
		settings.Add("SellUse_16", "亢龍之魂");
		#endregion
	}
	
	// The caller gets the filled table. getString only reads the table stored in lang, so a copy
	// returned to anyone else is never seen by lookups.
	return settings;
}
	
		
/// <summary>
/// Builds the simplified-character counterpart of langZH with the same keys, and the same
/// duplicate-key rule applies. The order of Adds differs slightly, with the PetEvolvePanel and
/// EQUpgradePanel groups swapped, but a Hashtable ignores insertion order, so lookups are
/// unaffected.
/// </summary>
public static Hashtable langCN()
{
	// Built independently of the langZH table, so editing one builder never changes the other's
	// entries.
	Hashtable settings = new Hashtable();
	
	{
		// Element keys mirror langZH. Only ELEMENT_6 differs in character form here.
		settings.Add("ELEMENT_1", "金");
		settings.Add("ELEMENT_2", "木");
		settings.Add("ELEMENT_3", "水");
		settings.Add("ELEMENT_4", "火");
		settings.Add("ELEMENT_5", "土");
		settings.Add("ELEMENT_6", "无");
			
		settings.Add("EQUIPMENT_1", "武器");
		settings.Add("EQUIPMENT_2", "装备");
		settings.Add("EQUIPMENT_3", "饰物");
		
		// The rarity numerals are the same in both tables, but they are still added separately to
		// each.
		settings.Add("PET_RARE_01", "一");
		settings.Add("PET_RARE_02", "二");
		settings.Add("PET_RARE_03", "三");
		settings.Add("PET_RARE_04", "四");
		settings.Add("PET_RARE_05", "五");
		settings.Add("PET_RARE_06", "六");
		settings.Add("PET_RARE_07", "七");
		settings.Add("PET_RARE_08", "八");
		settings.Add("PET_RARE_09", "九");
		settings.Add("PET_RARE_10", "十");
		settings.Add("PET_RARE_11", "十一");
		settings.Add("PET_RARE_12", "十二");
		
		// Unit words in simplified form; the keys match langZH exactly, so callers need no change
		// when the table is swapped.
		settings.Add("DATE_YEAR", "年");
		settings.Add("DATE_MONTH", "月");
		settings.Add("DATE_DAY", "日");
		settings.Add("DATE_HOUR", "小时");
		settings.Add("DATE_MINUTE", "分钟");
		settings.Add("DATE_SECOND", "秒");
		settings.Add("TEXT_BEFORE", "前");
		settings.Add("TEXT_AFTER", "后");
		settings.Add("TEXT_LAST_ONLINE", "最后上线: ");
		
		settings.Add("STATUS_ONLINE", "在线上");
		settings.Add("STATUS_OFFLINE", "离线");
		
		settings.Add("FUNC_NOT_OPEN","快将开放");
		
		settings.Add("MONEY_1", "金元宝");
		settings.Add("MONEY_2", "银币");
		
		
		/**
		 * 1. Login Section
		 */
		settings.Add("error_cant_connent", "无法连结伺服器");
		// The login messages follow langZH one for one. A key present in only one table returns
		// empty text in the other.
		settings.Add("error_no_master", "无法读取玩家资料");
		settings.Add("login_update_updateing_label", "更新资料中…");
		settings.Add("login_update_vaildating_label", "资料对比中…");
		settings.Add("login_reg_ladel", "少侠，您的名字是：");
		settings.Add("login_inheritance_title_text", "承继帐号");
		settings.Add("login_inheritance_submit_btn_text", "承继");
		settings.Add("login_inheritance_back_btn_text", "返回");
		settings.Add("login_inheritance_input_incorrect_text", "输入有误");
		settings.Add("login_inheritance_success", "承继成功");
		settings.Add("login_inheritance_ask_confirm_text", "您同意，一旦成功承继，其他手机将会无法继续使用该帐号！另外会覆盖现存于手机的帐号！您是否确定继续?");
		settings.Add("login_inheritance_select_labeldesc", "请谨记，一旦使用了承继功能，其他手机将会无法继续使用此帐号！另外承继过来的帐号会覆盖手机现有的帐号！");
		// The space run inside the value matches the one in langZH and is returned unchanged.
		settings.Add("login_inheritance_select_selection1", "使用      帐号来继承");
		settings.Add("login_inheritance_select_selection2", "输入帐号及承继码来继承");
		
		settings.Add("login_update_gettingfile", "读取资料中…");
		// Identical text under two keys, as in langZH.
		settings.Add("login_update_connecting", "读取资料中…");
		settings.Add("login_update_404", "伺服器没有回应，请重试");
		settings.Add("login_update_comparing", "对比及更新资料中");
		settings.Add("login_update_404_specific", "档案可能暂时无法下载，请重试");
		settings.Add("login_update_finish", "完成");
		settings.Add("login_input_null", "输入不能为空");
		settings.Add("login_reg_success", "注册成功");
		
		settings.Add("login_accept_title", "使用条款");
		settings.Add("login_accept_agree", "同意");
		settings.Add("login_accept_disagree", "不同意");
		
		settings.Add("login_dlc_no_wifi_asking", "检测到您当前WIFI还未打开或连接，是否继续下载？");
		
		/**
		 * 2. Fellow Section
		 */
		
		#region 郵件部份

		/**
		 *  2.1 Write Mail Panel
		 */
		settings.Add("mail_write_reply_title_header", "回");
		// Mail validation messages in simplified form.
		settings.Add("mail_write_reply_send_check_is_null", "请输入所有栏位");
		settings.Add("mail_write_reply_send_check_sendfield_isnt_int", "请输入收件人的9位数字ID");
		settings.Add("mail_write_reply_send_check_send_to_self_alert", "发讯息给自己真的有用吗?");
		
		
		/**
		 *  2.2 Mail Panel
		 */
		settings.Add("mail_del_all_confirm_ask_confirm", "您是否确定要删除全部信息?");
		settings.Add("mail_del_all_no_record", "您没有信息可删除");
		settings.Add("mail_retrieve_no_record", "您现时并没有邮件");
		#endregion
		
		#region 禮物部份
		/**
		 *  2.3 GiftBox Panel
		 */
		settings.Add("giftbox_del_all_confirm_ask_confirm", "您是否确定要领取礼物?");
		settings.Add("giftbox_del_all_no_record", "您已领取礼物或此礼物盒现时并没有礼物可领取");
		settings.Add("giftbox_retrieve_no_record", "您已领取礼物或此礼物盒现时并没有礼物");
		settings.Add("giftbox_day_after_will_del", "删除");
		settings.Add("giftbox_unlimit_box", "无期限储存");
		
		#endregion
		
		#region 好友部份
		/**
		 *  2.4 Friend Panel
		 */
		settings.Add("friend_del_fd_ask_confirm_before", "您确定要删除");
		settings.Add("friend_del_fd_ask_confirm_after", "吗?");
		
		settings.Add("friend_input_default_word", "请输入玩家9位数字ID");
		settings.Add("friend_your_id_title", "您的ID:");
		settings.Add("friend_retrieve_no_record", "您没有好友");
		settings.Add("friend_del_recordid_error", "删除要求错误");
		settings.Add("friend_waiting_for_accept", "待对方接受");
		
		#endregion
		 
		/**
		 * 3. Draw Section
		 */
		settings.Add("draw_retrieve_no_record", "敬请期待");
		settings.Add("draw_type1_name", "武将");
		settings.Add("draw_type2_name", "装备");
		settings.Add("draw_type3_name", "综合");
		
		// With draw_type1_name first, the suffix gives 武将类.
		settings.Add("draw_type_string", "类");
		settings.Add("draw_end_to_string", "止");
		
		/**
		 * 4. Rank Panel Section
		 */
		settings.Add("rank_retrieve_no_record", "此排行榜尚未开放");
		// Pieces around a board name: 您在战力榜的排名: when main_page_tag_rank_power is placed between
		// them.
		settings.Add("rank_show_player_cur_rank_begin", "您在");
		settings.Add("rank_show_player_cur_rank_end", "的排名:");
		settings.Add("rank_show_player_cur_rank_is_outside_ranking", "无");
		
		settings.Add("rank_challenge_desc1_battle_power", "战力:");
		settings.Add("rank_challenge_desc2_score", "积分:");
		
		/**
		 * 5. Battle Section
		 */
		
		#region BattleBuff Mouse Text
		settings.Add("battle_buff_01", "攻击强化");
		settings.Add("battle_buff_02", "攻击弱化");
		settings.Add("battle_buff_03", "攻击强化");
		settings.Add("battle_buff_04", "攻击弱化");
		settings.Add("battle_buff_05", "防御强化");
		settings.Add("battle_buff_06", "防御弱化");
		settings.Add("battle_buff_07", "防御强化");
		settings.Add("battle_buff_08", "防御弱化");
		settings.Add("battle_buff_09", "敏捷");
		settings.Add("battle_buff_10", "缓速");
		settings.Add("battle_buff_11", "再生");
		settings.Add("battle_buff_12", "中毒");
		settings.Add("battle_buff_13", "封印");
		settings.Add("battle_buff_14", "混乱");
		settings.Add("battle_buff_15", "会心");
		settings.Add("battle_buff_16", "散心");
		#endregion
		
		#region BattleWinPanel
		settings.Add("battle_win_gain_text", "玩家获得");
		settings.Add("battle_win_share_btn", "分享");
		settings.Add("battle_win_replay_btn", "重播");
		settings.Add("battle_win_ok_btn", "确定");
		#endregion 

		#region BattleUI
		
		settings.Add("battle_btn_spd_up_text", "加速");
		// The VIP level in this literal must be kept in step with the langZH entry by hand.
		settings.Add("battle_btn_spd_up_require_text", "加速功能需要VIP 5才能使用");
		settings.Add("battle_data_retrieving", "穿越时空中...");
		#endregion
		
		#region BattleTutor
		settings.Add("battle_tutor1_tips_1", "这儿是战场，在一边看着吧");
		settings.Add("battle_tutor1_tips_2", "战斗基本上是自动进行的");
		settings.Add("battle_tutor1_tips_3", "除了一般攻击外，每个武将都有自己的技能，不过能否使用要看时机");
		settings.Add("battle_tutor1_tips_4", "除了造成伤害，也有些技能是可以强化己方或者弱化对方！");
		#endregion
		
		/**
		 * 6. Summon Panel
		 */
		settings.Add("summon_wait_for_click", "轻按开始召唤");
		settings.Add("summon_SkipAll", "全部略过");
		settings.Add("summon_Ok", "确定");
		
		/**
		 * 9. Main Page Section
		 */
		
		#region Left Bottom Corner Button Tag
		settings.Add("main_page_tag_all_mail", "全部信息");
		settings.Add("main_page_tag_write_mail", "写信息");
		settings.Add("main_page_tag_gift_box_unlimit", "无限期");
		settings.Add("main_page_tag_gift_box_limit", "有限期");
		settings.Add("main_page_tag_fd_list", "好友名单");
		settings.Add("main_page_tag_suggest_fd", "推荐好友");
		settings.Add("main_page_tag_draw_hero", "武将");
		settings.Add("main_page_tag_draw_eq", "装备");
		settings.Add("main_page_tag_draw_combine", "综合");
		settings.Add("main_page_tag_rank_power", "战力榜");
		settings.Add("main_page_tag_rank_money", "财富榜");
		settings.Add("main_page_tag_rank_challenge", "挑战榜");
		settings.Add("main_page_tag_back", "返回");
		#endregion
		 
		#region Item Panel
		settings.Add("main_page_item_panel_no_record", "您没有任何物品");
		settings.Add("main_page_item_panel_tag_consume_item", "消耗品");
		settings.Add("main_page_item_panel_tag_resource_item", "素材");
		settings.Add("main_page_item_panel_use_resource", "此物品类别为素材，不能在此使用");
		
		settings.Add("main_page_item_panel_use_trainner", "请在阵容内使用练武兵");
		settings.Add("main_page_item_panel_use_key", "请在相应的宝箱使用钥匙类物品");
		settings.Add("main_page_item_panel_use_stageraid", "请在关卡版面使用扫荡券");
		settings.Add("main_page_item_panel_use_see_through", "天眼通");
		settings.Add("main_page_item_panel_use_quan_0_alert", "找不到物品或出错了");
		
		#endregion
		
		#region Mission Panel
		// Mission list tabs and the empty-list message, matching the langZH keys.
		settings.Add("main_page_mission_list_tag_main_mission", "主线");
		settings.Add("main_page_mission_list_tag_special_mission", "特别");
		settings.Add("main_page_mission_list_tag_activity_mission", "活动");
		settings.Add("main_page_mission_list_no_record", "敬请期待");
		
		settings.Add("main_page_mission_map_star_counting_desc_text", "主线关卡每关可以拿到三星，同一章中累积满指定数目的星数均自动获得到一次性奖励。");
		settings.Add("main_page_mission_map_no_pointer_text", "您已完成此任务的全部关卡或现时并没有新的关卡");
		
		// The same mix of ": " and ":" endings as in langZH, so inserted numbers sit identically
		// in both languages.
		settings.Add("main_page_mission_desc_detail_today_can_pass_count", "今天可通关次数: ");
		settings.Add("main_page_mission_desc_detail_ap_req", "体力需求:");
		settings.Add("main_page_mission_desc_detail_bp_req", "精力需求:");
		settings.Add("main_page_mission_desc_difficulty_passed", "已通关");
		settings.Add("main_page_mission_desc_difficulty_is_new", "新的挑战关卡");
		settings.Add("main_page_mission_desc_difficulty_no_raid", "此关卡不设扫荡");
		settings.Add("main_page_mission_desc_difficulty_raid_not_open", "需通关后才可使用扫荡");
		
		
		settings.Add("main_page_mission_desc_difficulty_no_this_diff", "此章节没有此难度");
		
		settings.Add("main_page_mission_desc_raid_ticket_have_text", "拥有");
		settings.Add("main_page_mission_desc_difficulty_asking_buy_stamina", "体力或精力不足，您需要到商城购买吗?");
		settings.Add("main_page_mission_desc_no_pass_limit_left", "此节的今天可通关次数已达上限，请明天再战吧");
		
		settings.Add("main_page_mission_desc_no_raid_ticket", "扫荡劵不足");
		
		settings.Add("main_page_mission_desc_request_error", "要求关卡错误");
		
		settings.Add("main_page_mission_desc_detail_back_btn", "返回");
		#endregion 
		
		#region PVP Panel
		settings.Add("main_page_pvp_page_title_text", "群雄对战");
		settings.Add("main_page_pvp_page_no_record", "暂时没有纪录");
		settings.Add("main_page_pvp_page_your_score_text", "您的积分");
		settings.Add("main_page_pvp_page_your_rank_text", "您的排行");
		// "-" as the placeholder value, as in langZH.
		settings.Add("main_page_pvp_page_no_text", "-");
		
		#endregion 
		
		//System ...
		settings.Add("main_page_system_announce", "公告");
		settings.Add("main_page_system_atlas", "图鉴");
		settings.Add("main_page_system_sound", "音效");
		settings.Add("main_page_system_music", "音乐");
		settings.Add("main_page_system_info", "说明");
		settings.Add("main_page_system_change_name", "更改名字");
		settings.Add("main_page_system_facebook_connect", "平台连结");
		settings.Add("main_page_system_ac_linking", "帐号承继");
		settings.Add("main_page_system_quit", "离开游戏");
		settings.Add("main_page_system_item", "物品列表");
		settings.Add("main_page_system_achievement", "成就");
		settings.Add("main_page_system_toggle_on", "开");
		settings.Add("main_page_system_toggle_off", "关");
		
		settings.Add("main_page_system_change_name_title_text", "更改名字");
		settings.Add("main_page_system_change_name_reject", "更改名字需要VIP等级1或以上");
		settings.Add("main_page_system_change_name_ask_title_text", "少侠，您的名字是：");
		settings.Add("main_page_system_change_name_ok_btn_text", "更改");
		settings.Add("main_page_system_change_name_cancel_btn_text", "返回");
		
		
		settings.Add("main_page_transfer_data_panel_title_text", "承继资料");
		// The same colour tags and \n breaks as the langZH value, stored verbatim.
		settings.Add("main_page_transfer_data_panel_desc_text", "[ff0000]此系统谨限于Apple行动装置上使用[-]\n[000000]请您记下以下两组号码，并在另一部\nApple行动装置于登入画面按[ff0000]承继帐号[-]\n及后填上该两组号码:[-]");
		settings.Add("main_page_transfer_data_panel_remark_text", "※请谨记，一旦使用了承继功能，其他手机将会无法继续使用此帐号!另外承继过来的帐号会覆盖手机现有的帐号!");
		settings.Add("main_page_transfer_data_panel_cancel_btn_text", "朕知道了");
		
		//Shop
		settings.Add("main_page_shop_ask_buy_confirm_begin", "您是否确定使用");
		settings.Add("main_page_shop_ask_buy_confirm_middle", "购买");
		settings.Add("main_page_shop_vip_req_item", "需要VIP");

		settings.Add("main_page_vip_title_text", "VIP特权");
		settings.Add("main_page_vip_curr_vip_lv_text", "当前");
		settings.Add("main_page_vip_next_vip_lv_text", "下级");
		settings.Add("main_page_vip_display_prev_vip_lv_btn_text", "上一级");
		settings.Add("main_page_vip_display_next_vip_lv_btn_text", "下一级");
		settings.Add("main_page_vip_go_to_shop_btn_text", "前往商城");
		settings.Add("main_page_vip_got_gift_btn_text", "领取礼包");
		settings.Add("main_page_shop_cant_get_player_data", "未能读取玩家资料，请稍后再试");
		

		settings.Add("main_page_shop_no_record", "敬请期待");
		settings.Add("main_page_shop_vip_limited", "升级VIP以得到VIP专享资格");
		
		//main_page_base_exp_alerts
		settings.Add("main_page_base_exp_alerts_show", "目前经验值: ");
		// The trailing tab after this literal is outside the string, so it does not change the
		// value.
		settings.Add("main_page_base_sp_alerts_show", "目前体力: ");	
		settings.Add("main_page_base_bp_alerts_show", "目前精力: ");
		
		//vip
		settings.Add("main_page_vip_process_bar_desc_curr_status", "升级VIP需要再累积消费满");
		settings.Add("main_page_vip_process_bar_desc_max_status", "VIP等级已达上限");
		settings.Add("main_page_vip_lv_max_text", "-");
		
		//achievement
		settings.Add("main_page_achievement_no_record", "敬请期待");
		settings.Add("main_page_achievement_tag_not_finish", "未取得");
		settings.Add("main_page_achievement_tag_finished", "已取得");
		settings.Add("main_page_achievement_get_gift", "领取奖励");
		settings.Add("main_page_achievement_use_this_neckname", "使用称号");
		settings.Add("main_page_achievement_unuse_this_neckname", "解除称号");
		
		//Atlas Panel
		settings.Add("main_page_atlas_no_record", "敬请期待");
		settings.Add("main_page_atlas_tag_full_pet", "全图鉴");
		settings.Add("main_page_atlas_tag_owned_pet", "已拥有");
		
		//PetDetailPanel
		settings.Add("main_page_pet_detail_panel_passive_skill_show_req_lv_begin", "此天赋需");
		settings.Add("main_page_pet_detail_panel_passive_skill_show_req_lv_end", "级开启");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_1", "弱");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_2", "中");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_3", "强");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_4", "超");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_5", "极");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_6", "专");
		settings.Add("main_page_pet_detail_panel_passive_skill_strength_type_7", "专II");
		settings.Add("Main_Page_Pet_Title_ChangeEQ", "更换装备");
		settings.Add("Main_Page_Pet_Title_ChangePet", "更换武将");
		settings.Add("Main_Page_Pet_Title_Upgrade", "选择素材");
		settings.Add("Main_Page_Pet_Title_AddPet", "选择武将");
		settings.Add("Main_Page_Pet_Title_Evolve", "进化突破");
		settings.Add("Main_Page_Pet_NoEQ", "您并没有该类装备");
		settings.Add("main_page_pet_detail_panel_passive_skill_show_no_skill", "此角色无此技能");
		
		settings.Add("main_page_plan_team_ok_btn_clicked_no_char_inserted", "队伍中必须有角色");
		settings.Add("main_page_plan_team_title_text", "布阵");
		settings.Add("main_page_plan_team_confirm_btn_text", "确定");
		
		#region Caravan Panel
		settings.Add("caravan_status_start", "行商中");
		settings.Add("caravan_status_success", "行商成功");
		settings.Add("caravan_status_fail", "行商失败");
		settings.Add("caravan_status_free", "待机中");
		settings.Add("caravan_timeleft", "剩余");
		settings.Add("caravan_arrive", "已到达");
		settings.Add("caravan_btnlabel_cancel", "取消");
		settings.Add("caravan_btnlabel_ok", "确定");
		settings.Add("caravan_btnlabel_go", "出发");
		// The pet type keys start at 0 here too.
		settings.Add("petdetail_pettype_0", "近战");
		settings.Add("petdetail_pettype_1", "远攻");
		//String table
		settings.Add("ListPetData", "已在队伍之中");
		settings.Add("main_page_pet_detail_show_hero_no_skill", "此武将并无技能");
		settings.Add("ListUpgradeData_CantUseTeam", "不能使用队伍中的角色");
		settings.Add("ListUpgradeData_Youself", "不能使用自己");
		settings.Add("ListUpgradeData_LockChamp", "不能使用锁定中的角色");
		#endregion
		
		settings.Add("main_sys_quit_btn_ask_confirm", "您是否确定要离开游戏?");
		
		settings.Add("EQListEvolve", "进化");
		settings.Add("EQListNotEvolve", "未进化");
		
		settings.Add("soomla_payment_cancel", "购买取消");
		settings.Add("xiaomi_payment_success", "付款成功，请等待发货");
		settings.Add("xiaomi_payment_cancel", "取消购买");
		settings.Add("xiaomi_payment_processing", "操作正在执行");
		settings.Add("xiaomi_payment_fail", "购买失败");

		#region EconDetailPanel
		settings.Add("EconDetail_LocationLabel", "目的地:");
		settings.Add("EconDetail_RemainTimeLabel", "所需时间:");
		settings.Add("EconDetail_ItemLabel", "所得物品:");
		settings.Add("EconDetail_SucussRateLabel", "成功率:");
		settings.Add("EconDetail_Caravan_StartBtn", "出发");
		settings.Add("EconDetail_Caravan_detail_back_btn", "返回");
		#endregion
		#region TeamPanel
		settings.Add("TeamPanel_TitleLabel", "武将信息:");
		// The same two-row, three-column layout as in langZH.
		settings.Add("TeamPanel_StatusLabel", "等级:              物攻:               物防:\n生命:              法攻:               法防:");
		settings.Add("TeamPanel_Upgrade_Btn", "升级");
		settings.Add("TeamPanel_Detail_Btn", "更换武将");
		settings.Add("TeamPanel_Evolve_Btn", "进化");
		settings.Add("TeamPanel_type_weapon", "武器");
		settings.Add("TeamPanel_type_wear", "装备");
		settings.Add("TeamPanel_type_accessory", "饰品");
		settings.Add("TeamPanel_type_riding", "骑乘");
		#endregion
		#region PetDetailPanel
		settings.Add("PetDetailPanel_PetDetail_TopBar", "武将资料");
		// The column gaps here are wider than in the langZH value of the same key. Keep that in
		// mind when aligning either version.
		settings.Add("PetDetailPanel_PetState", "生命:   \n物攻:                          魔攻:\n物防:                          魔防:\n速度:                          爆击:");
		settings.Add("PetDetailPanel_PetDetail_PetStateBlock", "状态");
		settings.Add("PetDetailPanel_PetDetail_ActiveSkillBlock", "技能");
		settings.Add("PetDetailPanel_PetDetail_PassiveSkillBlock", "天赋");
		settings.Add("PetDetailPanel_LVTypeLabel", "等级:              类型:");
		#endregion
		#region UpgradePanel
		// Widths in this layout also differ from the langZH version.
		settings.Add("UpgradePanel_StateLabel", "等级:                          体力:           \n物攻:                          魔攻:\n物防:                          魔防:\n速度:                          爆击:");
		settings.Add("UpgradePanel_ConfirmBtn", "确定");
		#endregion
		#region ListPanel
		settings.Add("ListPanel_PetData_ChangePet_btn", "选择");
		// The list layouts use column widths of their own that do not match the langZH entries.
		settings.Add("ListPanel_PetData_DataText", "生命:                       物攻:         \n魔攻:                       物防:         \n魔防:                       速度:");
		settings.Add("ListPanel_EQData_DataText", "生命:                     物攻:         \n魔攻:                     物防:         \n魔防:                     爆击:\n进化:");
		settings.Add("ListPanel_EQData_ChangeEQ_btn", "更换");
		settings.Add("ListPanel_EQData_UpgradeEQ_btn", "强化");
		settings.Add("ListPanel_EQData_EvolveEQ_btn", "进化");
		settings.Add("ListPanel_EQData_DropEQ_btn", "卸下");
		settings.Add("ListPanel_EvloveData_DataText", "生命:                       物攻:         \n魔攻:                       物防:         \n魔防:                       爆击:");
		settings.Add("ListPanel_EvloveData_EvolveEQ_btn", "进化");
		#endregion
		#region PetEvolvePanel
		// Placed before the EQUpgradePanel group here, the reverse of langZH; table order has no
		// effect on lookups.
		settings.Add("PetEvolvePanel_DataState", "体力:                              魔攻:\n物攻:                              魔防:\n物防:                              爆击:");
		#endregion
		#region EQUpgradePanel
		settings.Add("EQUpgradePanel_StateLabel", "等级:\n体力:                               魔攻:           \n物攻:                               魔防:\n物防:                               爆击:");
		settings.Add("EQUpgradePanel_ConfirmBtn", "确定");
		settings.Add("EQUpgradePanel_Cost_text", "您需要                          银两升级");
		// An empty value, as in langZH, so a lookup returns string.Empty either way.
		settings.Add("EQUpgradePanel_Evolve_text", "");
		settings.Add("EQUpgradePanel_Complete_text", "此武器已强化完成");
		#endregion
		
		
		//main_page_raid_got_panel
		settings.Add("main_page_raid_got_panel_title", "扫荡结果");
		settings.Add("main_page_raid_got_panel_got_text", "获得");
		settings.Add("main_page_raid_got_panel_close_btn_text", "关闭");
		
		//summon_panel
		settings.Add("SummonPanel_PetData_DataText", "生命:                    物攻:         \n魔攻:                    物防:         \n魔防:                    速度:");
		settings.Add("SummonPanel_EQData_DataText", "生命:                    物攻:         \n魔攻:                    物防:         \n魔防:                    爆击:");
		
		
		settings.Add("info_panel_back_to_prev_page", "返回");
		settings.Add("info_panel_default_title_text", "说明");
		
		
		#region HotelPanel
		settings.Add("Hotel_title", "驿馆");
		settings.Add("Hotel_Btn1", "查看武将");
		settings.Add("Hotel_Btn2", "割席断缘");
		settings.Add("Hotel_Btn3", "练武场");
		
		settings.Add("Hotel_dont_have_add_exp_trainer", "您并没有任何练武兵");
		#endregion
		
		#region SellUsePanel
		settings.Add("SellUse_NextStep", "下一步");
		settings.Add("SellUse_Ask", "您确定要跟这些武将绝缘吗?\n按下确定后武将将会消失而且没法还原!");
		settings.Add("SellUse_Get", "跟这些武将绝缘后您将会得到");
		settings.Add("SellUse_BlockSellAll", "您不能跟所有武将绝缘");
		settings.Add("SellUse_SellZero", "您还未选择武将");
		settings.Add("SellUse_SelectTeam", "您不能选择阵容中的队员");
		settings.Add("SellUse_Much", "个");
		// The same unpadded indexes from 0 to 16 in the same element order, using 龙 where langZH
		// uses its traditional form.
		settings.Add("SellUse_0", "银币");
		settings.Add("SellUse_1", "金之魂");
		settings.Add("SellUse_2", "木之魂");
		settings.Add("SellUse_3", "水之魂");
		settings.Add("SellUse_4", "火之魂");
		settings.Add("SellUse_5", "土之魂");
		settings.Add("SellUse_6", "金麟之魂");
		settings.Add("SellUse_7", "木麟之魂");
		settings.Add("SellUse_8", "水麟之魂");
		settings.Add("SellUse_9", "火麟之魂");
		settings.Add("SellUse_10", "土麟之魂");
		settings.Add("SellUse_11", "金龙之魂");
		settings.Add("SellUse_12", "木龙之魂");
		settings.Add("SellUse_13", "水龙之魂");
		settings.Add("SellUse_14", "火龙之魂");
		settings.Add("SellUse_15", "土龙之魂");
		settings.Add("SellUse_16", "亢龙之魂");
		#endregion
	}
	
	// Returned the same way as langZH's table; only getSetting places it in lang.
	return settings;
}
	
}
