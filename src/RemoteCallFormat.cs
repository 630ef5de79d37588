/*
 * Holds a battle's record as string fields and ordered lists, mostly built up through add methods
 * and read back by index. BattleData keeps the heroes and the sequence of waves; BattleHeroAction
 * describes one action, its effect objects, its halo and the targets it hits; BattleDamageTarget
 * stores damage and remaining health for both sides as strings, with talent skill names and buff
 * ids. Numeric strings are parsed only when read, so a non-numeric value throws FormatException
 * there rather than when it is stored.
 */
using System.Collections;

/// <summary>
/// Battle container: the id, music and stage strings are fixed by the constructor, while heroes and
/// waves are appended in order and read back by index, so read order is insertion order.
/// </summary>
public class BattleData{
	private	ArrayList	SelfHeroList;
	private	ArrayList	BattleProcess;
	
	private	BattleResult	Result;
	
	private	string		BattleUUid = "0";
	private	string		BgMusic = "0";
	private	string		BgStageNum = "0";


	public	BattleData( string	_BattleUUid, string _BgMusic, string _StageNum){
		this.BattleUUid = _BattleUUid;
		this.BgMusic = _BgMusic;
		this.BgStageNum = _StageNum;
		this.SelfHeroList = new ArrayList();
		this.BattleProcess = new ArrayList();
		// Result starts as a non-null BattleResult built from false and two empty strings, so
		// getResult never returns null unless setResult is given null.
		this.Result = new BattleResult(false, string.Empty, string.Empty);
	}
	
	public string	getBgStageNum(){
		return this.BgStageNum;
	}
	public string	getBattleUUid(){
		return this.BattleUUid;
	}
	public string	getBgMusic(){
		return this.BgMusic;
	}
	
	public void	addSelfHeroList( BattleHero	al ){
		this.SelfHeroList.Add( al );
	}
	/// <summary>
	/// The ArrayList is untyped: an index outside 0..Count-1 throws ArgumentOutOfRangeException,
	/// and an element that is not a BattleHero comes back as null through the as cast.
	/// </summary>
	public BattleHero	getSelfHeroList( int index ){
		return ( this.SelfHeroList[index] ) as BattleHero;
	}
	
	public BattleResult	getResult(){
		return this.Result;
	}
	public void	setResult( BattleResult _Result ){
		this.Result = _Result;
	}
	
	public int getSelfHeroListLength(){
		return this.SelfHeroList.Count;
	}
	
	public void	clearSelfHeroList(){
		this.SelfHeroList.Clear();
	}
	
	public void	addBattleProcess( BattleWave	al ){
		this.BattleProcess.Add( al );
	}
	public BattleWave	getBattleProcess( int index ){
		return ( this.BattleProcess[index] ) as BattleWave;
	}
	
	public int getBattleProcessLength(){
		return this.BattleProcess.Count;
	}
	
	public void	clearBattleProcess(){
		this.BattleProcess.Clear();
	}
}

/// <summary>
/// One action by a launcher, named by team and position strings, with the targets it affects
/// appended in order.
/// </summary>
public class BattleHeroAction{
	
	private	string		LauncherTeam;
	private	string		LauncherPos;
	private	string		ActionType;
	private	string		ActionExpectSkillName;
	private	string		PetEyePos;
	private bool		HasFlyingObj;
	
	private	BattleAttackEffect	ActionEffectObj;
	
	private	BattleAttackEffect	ActionFlyingObj;
	
	private BattleHaloEffect HaloEffect;
	
	private	ArrayList	Target;
	
	
	public	BattleHeroAction( string	_LauncherTeam, string _LauncherPos, string _ActionType, string	_ActionExpectSkillName, string	_PetEyePos ){
		this.LauncherTeam = _LauncherTeam;
		this.LauncherPos = _LauncherPos;
		this.ActionType = _ActionType;
		this.ActionExpectSkillName = _ActionExpectSkillName;
		this.PetEyePos = _PetEyePos;
		this.Target = new ArrayList();
		// Both effect objects stay null until their setters run, while HaloEffect always exists
		// and starts with no halo and a white colour.
		this.ActionEffectObj = null;
		this.ActionFlyingObj = null;
		this.HaloEffect = new BattleHaloEffect();
		this.HasFlyingObj = false;
	}
	
	/// <summary>
	/// Unity converts Color32 implicitly to Color by scaling each byte channel to 0..1, so
	/// (255,128,0,255) is stored as roughly (1,0.5,0,1).
	/// </summary>
	public	void	setHaloEffect( UnityEngine.Color32 color )
	{
		this.HaloEffect.setHaloEffect(color);
	}
	
	public	BattleHaloEffect	getHaloEffect()
	{
		return this.HaloEffect;
	}
	
	public	void	setHasFlyingObj( bool	_HasFlyingObj ){
		this.HasFlyingObj = _HasFlyingObj;
	}
	
	public	void	setActionEffectObj( BattleAttackEffect	_ActionEffectObj ){
		this.ActionEffectObj = _ActionEffectObj;
	}
	
	public	void	setActionFlyingObj( BattleAttackEffect	_ActionFlyingObj ){
		this.ActionFlyingObj = _ActionFlyingObj;
	}
	
	public	BattleAttackEffect	getActionEffectObj(){
		return this.ActionEffectObj;
	}
	
	public	BattleAttackEffect	getActionFlyingObj(){
		return this.ActionFlyingObj;
	}
	
	/// <summary>
	/// Parsed on every call, so a non-numeric PetEyePos throws FormatException here and not in the
	/// constructor.
	/// </summary>
	public	int			getPetEyePos(){
		return int.Parse(	this.PetEyePos	);
	}
	
	public	bool		getHasFlyingObj(){
		return	this.HasFlyingObj;
	}
	
	public	string		getLauncherTeam(){
		return	this.LauncherTeam;
	}
	public	string		getLauncherPos(){
		return	this.LauncherPos;
	}
	public	string		getActionType(){
		return	this.ActionType;
	}
	public	string		getActionExpectSkillName(){
		return	this.ActionExpectSkillName;
	}
	
	/// <summary>
	/// The string "0" marks an action with no skill; any other value, including an empty string,
	/// counts as a skill.
	/// </summary>
	public	bool	getActionIsSkill(){
		return	this.ActionExpectSkillName.Equals("0")	? false : true;
	}
	
	public void	addTarget( BattleDamageTarget	al ){
		this.Target.Add( al );
	}
	public BattleDamageTarget	getTarget( int index ){
		return ( this.Target[index] ) as BattleDamageTarget;
	}
	
	public int getTargetLength(){
		return this.Target.Count;
	}
	
	public void	clearTarget(){
		this.Target.Clear();
	}
	
}

/// <summary>
/// One hit: what the target took and has left, what the attacker took and has left, plus talent
/// skill names and buff ids gathered during that hit.
/// </summary>
public class BattleDamageTarget{
	private	string		TargetTeam;
	private	string		TargetPos;
	private	string		TargetDamageValue;
	private	string		TargetHealthLeft;
	
	private	System.Collections.Generic.List<string>	TargetTalentSkillWhenDamage;
	
	private	System.Collections.Generic.List<string>	SelfTalentSkillWhenDamage;
	
	private System.Collections.Generic.List<int>	BuffWhenDamage;
	
	private	string		SelfDamageValue;
	private	string		SelfHealthLeft;
	
	public BattleDamageTarget(){
		TargetTeam		= "0";
		TargetPos 		= "0";
		TargetDamageValue = "0";
		// Health left defaults to "1" and damage to "0", so a default-built target reads as hit
		// for nothing and still alive.
		TargetHealthLeft = "1";
		this.SelfDamageValue	=	"0";
		this.SelfHealthLeft		=	"1";
		this.TargetTalentSkillWhenDamage = new System.Collections.Generic.List<string>();
		this.SelfTalentSkillWhenDamage = new System.Collections.Generic.List<string>();
		
		BuffWhenDamage = new System.Collections.Generic.List<int>();
		
	}
	
	public BattleDamageTarget( string	_TargetTeam, string _TargetPos, string _TargetDamageValue, string	_TargetHealthLeft, string	_SelfDamageValue, string	_SelfHealthLeft ){
		this.TargetTeam = _TargetTeam;
		this.TargetPos = _TargetPos;
		this.TargetDamageValue = _TargetDamageValue;
		this.TargetHealthLeft = _TargetHealthLeft;
		this.SelfDamageValue	=	_SelfDamageValue;
		this.SelfHealthLeft		=	_SelfHealthLeft;
		this.TargetTalentSkillWhenDamage = new System.Collections.Generic.List<string>();
		this.SelfTalentSkillWhenDamage = new System.Collections.Generic.List<string>();
		
		BuffWhenDamage = new System.Collections.Generic.List<int>();
		
	}
	
	/// <summary>
	/// Overwrites only the six scalar fields; the talent and buff lists keep whatever was added
	/// before, so reusing an instance carries their old entries forward.
	/// </summary>
	public	void	init( string	_TargetTeam, string _TargetPos, string _TargetDamageValue, string	_TargetHealthLeft, string	_SelfDamageValue, string	_SelfHealthLeft ){
		this.TargetTeam = _TargetTeam;
		this.TargetPos = _TargetPos;
		this.TargetDamageValue = _TargetDamageValue;
		this.TargetHealthLeft = _TargetHealthLeft;
		this.SelfDamageValue	=	_SelfDamageValue;
		this.SelfHealthLeft		=	_SelfHealthLeft;
		
	}
	
	public	void	addTargetTalentSkillWhenDamage( string input ){
		this.TargetTalentSkillWhenDamage.Add(input);
	}
	
	public	void	addSelfTalentSkillWhenDamage( string input ){
		this.SelfTalentSkillWhenDamage.Add(input);
	}
	
	public	void	addBuffWhenDamage( int input ){
		this.BuffWhenDamage.Add(input);
	}
	
	public	string	getTargetTeam(){
		return	this.TargetTeam;
	}
	public	string	getTargetPos(){
		return	this.TargetPos;
	}
	
	public	string	getTargetDamageValue(){
		return	this.TargetDamageValue;
	}
	
	public	string	getTargetHealthLeft(){
		return	this.TargetHealthLeft;
	}
	
	public	string	getSelfDamageValue(){
		return	this.SelfDamageValue;
	}
	
	public	string	getSelfHealthLeft(){
		return	this.SelfHealthLeft;
	}
	
	public	int	getTargetTalentSkillWhenDamageLength(){
		return	this.TargetTalentSkillWhenDamage.Count;
	}
	
	public	string	getTargetTalentSkillName( int index ){
		return	this.TargetTalentSkillWhenDamage[index];
	}
	
	public	bool	getTargetHasTalentSkill( int index ){
		
		return	this.TargetTalentSkillWhenDamage[index].Equals("0")	? false : true;
	}
	
	public	int		getSelfTalentSkillWhenDamageLength(){
		return	this.SelfTalentSkillWhenDamage.Count;
	}
	
	public	int		getBuffWhenDamageLength(){
		return	this.BuffWhenDamage.Count;
	}
	
	public	string	getSelfTalentSkillName( int index ){
		return	this.SelfTalentSkillWhenDamage[index];
	}
	
	public	bool	getSelfHasTalentSkill( int index ){
		
		return	this.SelfTalentSkillWhenDamage[index].Equals("0")	? false : true;
	}
	
	/// <summary>
	/// Returns true when the list is empty or when every entry is "0"; the first non-"0" entry
	/// stops the loop and gives false.
	/// </summary>
	public	bool	getTargetIsNoTalentSkillWhenDamage(){
		bool	result = true;
		for(int i=0; i<this.getTargetTalentSkillWhenDamageLength(); i++){
			if( this.getTargetHasTalentSkill(i) ){
				result = false;
				break;
			}	
		}
		return	result;
	}
	
	public	bool	getSelfIsNoTalentSkillWhenDamage(){
		bool	result = true;
		for(int i=0; i<this.getSelfTalentSkillWhenDamageLength(); i++){
			if( this.getSelfHasTalentSkill(i) ){
				result = false;
				break;
			}	
		}
		return	result;
	}
	
	public	int	getBuffWhenDamage( int index ){
		return	this.BuffWhenDamage[index];
	}
	
	/// <summary>
	/// The stored value is negated, so "120" yields -120 and "-30" yields 30; text that is
	/// non-numeric or outside the int range makes int.Parse throw.
	/// </summary>
	public	int	getTargetDamageValueInt(){
		return	int.Parse(	TargetDamageValue	)*(-1);
	}
	
	public	int	getSelfDamageValueInt(){
		return	int.Parse(	SelfDamageValue	)*(-1);
	}
	
}
/// <summary>
/// Halo state for an action: a flag and a colour, which starts as white.
/// </summary>
public class BattleHaloEffect{
	private bool HasHaloEffect;
	private UnityEngine.Color color = UnityEngine.Color.white;
	public BattleHaloEffect()
	{
		this.HasHaloEffect = false;
		this.color = UnityEngine.Color.white;
	}
	
	/// <summary>
	/// Once called, HasHaloEffect stays true, because this class has no way to clear it.
	/// </summary>
	public	void	setHaloEffect( UnityEngine.Color _color )
	{
		HasHaloEffect = true;
		color = _color;
	}
	
	public	bool	getHasHaloEffect()
	{
		return HasHaloEffect;
	}
	
	public	UnityEngine.Color	getColor()
	{
		return color;
	}
	
}
