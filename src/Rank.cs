/*
 * Holds three leaderboards, by battle power, by money and by challenge, each as its own list of
 * records plus one RankInfo summary. The lists exist from construction and are filled with the add
 * methods and read by index, while each RankInfo stays null until its setter is called. Every
 * record type keeps its values as strings and builds the shown user name by prefixing a bracketed
 * achievement, unless the achievement is "0".
 */
using System;
using System.Collections;

public class Rank
{
	/// <summary>
	/// The three lists are independent: adding to or clearing one leaves the other two and every
	/// RankInfo unchanged.
	/// </summary>
	private ArrayList BattlePowerRanking;
	private ArrayList MoneyRanking;
	private ArrayList ChallengeRanking;
	
	/// <summary>
	/// The constructor does not create these, so each getter returns null until its matching setter
	/// runs.
	/// </summary>
	private RankInfo BattlePowerRankingInfo;
	private RankInfo MoneyRankingInfo;
	private RankInfo ChallengeRankingInfo;
	
	public Rank() {
		BattlePowerRanking = new ArrayList();
		MoneyRanking = new ArrayList();
		ChallengeRanking = new ArrayList();
	}
	
	public void setBattlePowerRankingInfo( RankInfo ri ) {
		BattlePowerRankingInfo= ri;
	}
	public void setMoneyRankingInfo( RankInfo ri ) {
		MoneyRankingInfo = ri;
	}
	public void setChallengeRankingInfo( RankInfo ri ) {
		ChallengeRankingInfo = ri;
	}
	
	public RankInfo getBattlePowerRankingInfo() {
		return BattlePowerRankingInfo;
	}
	public RankInfo getMoneyRankingInfo() {
		return MoneyRankingInfo;
	}
	public RankInfo getChallengeRankingInfo() {
		return ChallengeRankingInfo;
	}
	
	public void addBattlePowerRanking(BattlePowerRankRecord al) {
		BattlePowerRanking.Add(al);
	}
	
	/// <summary>
	/// Indexes run from 0 to getBattlePowerRankingLength() - 1; the money and challenge getters
	/// follow the same rule with their own lengths.
	/// </summary>
	public BattlePowerRankRecord getBattlePowerRanking(int index){
		return (BattlePowerRankRecord)BattlePowerRanking[index];
	}
	
	public int getBattlePowerRankingLength(){
		return BattlePowerRanking.Count;
	}
	
	public void clearBattlePowerRanking(){
		BattlePowerRanking.Clear();
	}
	
	
	
	
	public void addMoneyRanking(MoneyRankRecord al ) {
		MoneyRanking.Add(al);
	}
	
	public MoneyRankRecord getMoneyRanking(int index){
		return (MoneyRankRecord)MoneyRanking[index];
	}
	
	public int getMoneyRankingLength(){
		return MoneyRanking.Count;
	}
	
	public void clearMoneyRanking(){
		MoneyRanking.Clear();
	}
	
	
	public void addChallengeRanking(ChallengeRankRecord al ) {
		ChallengeRanking.Add(al);
	}
	
	public ChallengeRankRecord getChallengeRanking(int index){
		return (ChallengeRankRecord)ChallengeRanking[index];
	}
	
	public int getChallengeRankingLength(){
		return ChallengeRanking.Count;
	}
	
	public void clearChallengeRanking(){
		ChallengeRanking.Clear();
	}
}


/// <summary>
/// Summary for one leaderboard. HasOpen is stored as text and read as a flag through
/// getHasOpenBool, and CurRank can be read raw or comma-formatted.
/// </summary>
public class RankInfo{
	private string HasOpen;
	private string RankName;
	private string CurRank;
	private string UpdateTime;
	
	public RankInfo(string _HasOpen , string _RankName , string _CurRank , string _UpdateTime)
	{
		HasOpen = _HasOpen;
		RankName = _RankName;
		CurRank = _CurRank;
		UpdateTime = _UpdateTime;
	}
	public string getUpdateTime()
	{
		return UpdateTime;
	}
	public string getHasOpen()
	{
		return HasOpen;
	}
	public string getRankName()
	{
		return RankName;
	}
	/// <summary>
	/// Returns CurRank unchanged by default; with needComma set to true, it goes through
	/// StringUtility.addCommaToString.
	/// </summary>
	public string getCurRank( bool needComma = false )
	{
		return needComma ? StringUtility.addCommaToString( CurRank ) : CurRank;
	}
	public bool getHasOpenBool()
	{
		return StringUtility.StringToBool(HasOpen);
	}
}

/// <summary>
/// An entry of the battle-power list; getUserName joins the achievement tag and the name into
/// "【A】B", or gives just "B" when AchieveName is "0".
/// </summary>
public class BattlePowerRankRecord{
	private string AchieveName;
	private string UserName;
	private string ShowId;
	private string Icon;
	private string UserExp;
	private string BattlePower;
	
	public BattlePowerRankRecord(string _UserName , string _ShowId , string _Icon , string _UserExp , string _BattlePower, string _AchieveName){
		UserName = _UserName;
		ShowId = _ShowId;
		Icon = _Icon;
		UserExp = _UserExp;
		BattlePower = _BattlePower;
		AchieveName = _AchieveName;
	}
	
	public string getUserName()
	{
		return getAchieveName()+UserName;
	}
	public string getShowId()
	{
		return ShowId;
	}
	public string getIcon()
	{
		return Icon;
	}
	public string getUserExp()
	{
		return UserExp;
	}
	public string getBattlePower()
	{
		return BattlePower;
	}
	public string getAchieveName()
	{
		// AchieveName must not be null, since Equals is called on it; only the exact string "0"
		// hides the tag.
		return AchieveName.Equals("0") ? string.Empty : "【"+AchieveName+"】";
	}
}


/// <summary>
/// Same shape as BattlePowerRankRecord, with the gold used in place of battle power.
/// </summary>
public class MoneyRankRecord{
	private string AchieveName;
	private string UserName;
	private string ShowId;
	private string Icon;
	private string UserExp;
	private string UsedGold;
	
	public MoneyRankRecord(string _UserName , string _ShowId , string _Icon , string _UserExp , string _UsedGold, string _AchieveName){
		UserName = _UserName;
		ShowId = _ShowId;
		Icon = _Icon;
		UserExp = _UserExp;
		UsedGold = _UsedGold;
		AchieveName = _AchieveName;
	}
	
	public string getUserName()
	{
		return getAchieveName()+UserName;
	}
	public string getShowId()
	{
		return ShowId;
	}
	public string getIcon()
	{
		return Icon;
	}
	public string getUserExp()
	{
		return UserExp;
	}
	public string getUsedGold()
	{
		return UsedGold;
	}
	public string getAchieveName()
	{
		return AchieveName.Equals("0") ? string.Empty : "【"+AchieveName+"】";
	}
}

/// <summary>
/// Fields and getters match PvpRecord, including the achievement prefix and getBoolCanChallenge,
/// which hands CanChallenge to StringUtility.StringToBool.
/// </summary>
public class ChallengeRankRecord{
	private string AchieveName;
	private string UserId;
	private string UserName;
	private string ShowId;
	private string Icon;
	private string UserExp;
	private string BattlePower;
	private string Score;
	private string CanChallenge;
	
	public ChallengeRankRecord(string _UserId, string _UserName, string _ShowId, string _Icon, string _UserExp, string _BattlePower, string _Score, string _CanChallenge, string _AchieveName){
		UserId = _UserId;
		UserName = _UserName;
		ShowId = _ShowId;
		Icon = _Icon;
		UserExp = _UserExp;
		BattlePower = _BattlePower;
		Score = _Score;
		CanChallenge = _CanChallenge;
		AchieveName = _AchieveName;
	}
	
	public string getCanChallenge()
	{
		return CanChallenge;
	}
	public bool getBoolCanChallenge()
	{
		return StringUtility.StringToBool( CanChallenge );
	}
	
	public string getUserId()
	{
		return UserId;
	}
	public string getUserName()
	{
		return getAchieveName()+UserName;
	}
	public string getShowId()
	{
		return ShowId;
	}
	public string getIcon()
	{
		return Icon;
	}
	public string getUserExp()
	{
		return UserExp;
	}
	public string getBattlePower()
	{
		return BattlePower;
	}
	public string getScore()
	{
		return Score;
	}
	public string getAchieveName()
	{
		return AchieveName.Equals("0") ? string.Empty : "【"+AchieveName+"】";
	}
}
