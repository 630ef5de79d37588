/*
 * Caches the textures and sound clips a battle needs, so drawing code can fetch them by name
 * instead of loading them mid-fight. Coroutines read the battle data held by BattleMaster, load
 * each new asset by path through LoadWWWUtility, and append it to parallel lists of tag, name and
 * asset; the getBack lookups then search those lists by name. Start must run first, since it
 * creates the lists and finds the BattleMaster on the same GameObject, whose CurrentWave picks the
 * wave to scan. Tags mark who owns each entry, and clearEnemyThingsWhenWaveEnd drops the ENEMY
 * entries so the next wave can load its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Assets are kept per kind in lists appended in step rather than in a dictionary, so every lookup
/// is a linear scan by name.
/// </summary>
public class BattleImageData : MonoBehaviour
{
/// <summary>
/// Found on this GameObject in Start; its CurrentWave selects which BattleWave the self, enemy and
/// script preloads read.
/// </summary>
private BattleMaster gfc;
	
	
	/**
         * 
         * 戰鬥中述說的圖片。
         * 
         */
	
	
	/**此場戰鬥：根基會開關 tag對應 temp圖片*/
	public List<string> HeroTeamTag;
	/// <summary>
	/// Hero portraits: the tag list holds SELF, ENEMY or SCRIPT, and index a of the tag, name and
	/// texture lists all describe one image loaded from char/.
	/// </summary>
	public List<string> HeroTextureName ;//char
	public List<Texture> HeroTexture ;
	
	
	//攻擊中飛行物
	public List<string> FlyObjTeamTag;
	/// <summary>
	/// Flying-object images, loaded from skill_pic/ and kept in step with FlyObjTeamTag and
	/// FlyObjTextureName by index.
	/// </summary>
	public List<string> FlyObjTextureName ;//角色發射
	public List<Texture> FlyObjTexture ;
	/**attack_pic (攻擊時，或攻撃物 的 圖)*/
	/**此場戰鬥：根基會開關 tag對應 temp圖片*/
	public List<string> AttackTeamTag;
	/// <summary>
	/// Attack-effect images, also loaded from skill_pic/, indexed in step with AttackTeamTag.
	/// </summary>
	public List<string> AttackTextureName ;//角色發射
	public List<Texture> AttackTexture ;
	
	
	/**技能說明框裡的畫：skill_icon */
	public List<string> SkillSquareTeamTag;
	/// <summary>
	/// Images for the skill description box, loaded from skill_square/ under the same name as the
	/// hero portrait.
	/// </summary>
	public List<string> SkillSquareTextureName ;
	public List<Texture> SkillSquareTexture ;
		
	//win get item-icon
	public List<string> WinItemPicName ;
	/// <summary>
	/// Drop icons are keyed by name and type together, so one name under two types gives two
	/// entries.
	/// </summary>
	public List<int>WinItemType;
	public List<Texture> WinItemPic ;
	
	//hero_action_sound 播放聲音音效ClipSound
	public List<AudioClip>AESound;
	/// <summary>
	/// Sound clips have no tag list, so clearEnemyThingsWhenWaveEnd never removes them;
	/// AESoundName[a] names AESound[a].
	/// </summary>
	public List<string>AESoundName;
	
	//===============////////// PATH
	private string path_char = "char/";
	private string path_skill_pic = "skill_pic/"; 
	private string path_skill_square = "skill_square/";
	private string path_icon_equipment = "icon_equipment/";
	private string path_icon_hero = "icon_hero/"; 
        private string path_icon_item = "icon_item/";
	private string path_sound = "sound/";
	
	
	/// <summary>
	/// Creates every list empty, replacing anything assigned in the Inspector, so no preload should
	/// start before this runs.
	/// </summary>
	void Start()
	{
		gfc = this.gameObject.GetComponent<BattleMaster> ();

		HeroTeamTag = new List<string>();
		HeroTextureName = new List<string> ();
		HeroTexture = new List<Texture>();
		
		AttackTeamTag = new List<string>();
		AttackTextureName = new List<string> ();
		AttackTexture = new List<Texture>();
		
		FlyObjTeamTag = new List<string>();
		FlyObjTextureName = new List<string> ();
		FlyObjTexture = new List<Texture>();

		SkillSquareTeamTag = new List<string>();
		SkillSquareTextureName = new List<string> ();
		SkillSquareTexture = new List<Texture>();
		
		WinItemPicName= new List<string>();
		WinItemType= new List<int>();
		WinItemPic= new List<Texture>();
		
		AESound=new List<AudioClip>();
		AESoundName=new List<string>();
		
		
		ClearSelfTeamArrayList ();
		
	}

	
	
	private void ClearSelfTeamArrayList()
	{
		HeroTeamTag.Clear ();
		HeroTextureName.Clear ();
		HeroTexture.Clear ();
		
		AttackTeamTag.Clear ();
		AttackTextureName.Clear ();
		AttackTexture.Clear ();
		
		FlyObjTeamTag.Clear ();
		FlyObjTextureName.Clear ();
		FlyObjTexture.Clear ();
		
		SkillSquareTeamTag.Clear ();
		SkillSquareTextureName.Clear ();
		SkillSquareTexture.Clear ();
		
		WinItemPicName.Clear ();
		WinItemType.Clear ();
		WinItemPic.Clear ();
		
		AESound.Clear ();
		AESoundName.Clear ();
		
	}
	
	
	
	/**********************
         * 預設會用到的圖.
         * 準備圖片.
         * 
         */
	
	//default
	/********************預設************************************/
	public IEnumerator preLoadDefaultResource()
	{
		//default
		AttackTeamTag.Add ("SELF");
		// The name is added before the load and the texture inside the callback, so name and
		// texture sit at the same index once the yield returns.
		AttackTextureName.Add ("default");
		yield return StartCoroutine (loadimg (path_skill_pic+AttackTextureName [AttackTextureName.Count - 1], delegate (Texture value) {
			AttackTexture.Add (value);}));
		
		FlyObjTeamTag.Add ("SELF");
		FlyObjTextureName.Add ("fe_default");
		yield return StartCoroutine (loadimg (path_skill_pic+FlyObjTextureName [FlyObjTextureName.Count - 1], delegate (Texture value) {
			FlyObjTexture.Add (value);}));
	}
	
	
	
	/******************獲勝值利品******************************/
	public IEnumerator preLoadImg_winGotItem() //戰利品
	{
		// Icons are loaded only when the result reports a win; a loss leaves the drop lists empty.
		BattleResult br = BattleMaster.data.getResult ();
		
		//win 有掉落物
		if(br.getWin()){
			for(int a=0;a<br.getWinItemDropListLength();a++){
				BattleGetItem bgi = br.getWinItemDropList(a) ;
				
				string path = string.Empty ;
				// Type 1 maps to hero icons, 2 to equipment icons and 3 to item icons; any other
				// type leaves path empty and the drop is skipped.
				if( bgi.getItemType() == 1 ) path = path_icon_hero;
				else if( bgi.getItemType() == 2 ) path = path_icon_equipment;
else if( bgi.getItemType() == 3 ) path = path_icon_item;
				
				
				bool GonaAdd = false ;
				
				// A drop already listed with the same name and type is neither added nor loaded
				// again, so two drops of one type-3 item give a single icon.
				if(!path.Equals(string.Empty)){
					//檢查有沒有重複的名子在裡面
					if(!checkDuplicateForWinGotItem(bgi.getItemPicName(),bgi.getItemType(), WinItemPicName, WinItemType)){
						WinItemPicName.Add(bgi.getItemPicName() );
						WinItemType.Add(bgi.getItemType() );
						GonaAdd = true ;
					}
				}
				
				
				if(GonaAdd){
					// The load is awaited here, so icons arrive in the order their names were
					// added.
					yield return StartCoroutine (loadimg (path+bgi.getItemPicName(), delegate (Texture value) {
						WinItemPic.Add (value);}));
				}
				
			}
		}
		
		
		yield return null;
	}
	
	
	
	/**
* 此場戰鬥全攻擊-技能發動物
* 此場戰鬥有的角色圖
* 此場戰鬥有出現飛行技能
* */
	
	
	/******************OK己方部分******************************/
	public IEnumerator preLoadImg_selfHero_forWholeBattle() {
		
		// Walks every team slot; a slot whose image is "0" counts as empty and is skipped.
		for(int a=0;a<BattleMaster.TEAM_MEMBER_MAX;a++){
			if(!BattleMaster.data.getSelfHeroList(a).getImage().Equals("0")){
				//己方角色圖片
				string pic_name = BattleMaster.data.getSelfHeroList(a).getImage();
				// Passing side "0" makes checkDuplicate retag an existing match to SELF, so an
				// image an enemy also uses survives the wave-end clear.
				if(!checkDuplicate(pic_name,HeroTextureName,HeroTeamTag,"0")){
					//檢查有沒有重複的名子在裡面
					HeroTeamTag.Add("SELF");
					HeroTextureName.Add(pic_name);
					
					
					//===============Self setting
					yield return StartCoroutine (loadimg (path_char+pic_name, delegate (Texture value) {
						HeroTexture.Add (value);}));
				}
				
				// The skill-box image reuses the hero image name but loads from skill_square/.
				if(!checkDuplicate(pic_name,SkillSquareTextureName,SkillSquareTeamTag,"0")){
					//檢查有沒有重複的名子在裡面
					SkillSquareTeamTag.Add("SELF");
					SkillSquareTextureName.Add(pic_name);
					
					//===============Self setting
					yield return StartCoroutine (loadimg (path_skill_square+pic_name, delegate (Texture value) {
						SkillSquareTexture.Add (value);}));
				}
				
				
//				攻擊動畫\飛行物圖片
				BattleWave bp = BattleMaster.data.getBattleProcess(gfc.CurrentWave);
				
				// Scans every round and action of the current wave; this runs once per filled
				// slot, and checkDuplicate stops later passes from loading anything twice.
				for(int b=0;b<bp.getRoundsLength();b++){
					for(int c=0;c<bp.getRounds(b).getHeroActionLength() ;c++){
						BattleHeroAction bha = bp.getRounds(b).getHeroAction(c);
						
						// Only actions launched by team "0" are handled here; team "1" actions are
						// loaded by preLoadImg_enemyHero_forOneWave.
						if(bha.getLauncherTeam().Equals("0")){
							
							pic_name = bha.getActionEffectObj().getImageName();
							
							if(!checkDuplicate(pic_name,AttackTextureName,AttackTeamTag,bha.getLauncherTeam())){
								AttackTeamTag.Add("SELF");
								AttackTextureName.Add(pic_name);
								
								yield return StartCoroutine (loadimg (path_skill_pic+pic_name, delegate (Texture value) {
									AttackTexture.Add (value);}));
							}
							
							// A flying-object image is loaded only for actions that report one.
							if(bha.getHasFlyingObj()){
								pic_name = bha.getActionFlyingObj().getImageName();
								if(!checkDuplicate(pic_name,FlyObjTextureName,FlyObjTeamTag,bha.getLauncherTeam())){
									FlyObjTeamTag.Add("SELF");
									FlyObjTextureName.Add(pic_name);
									
									yield return StartCoroutine (loadimg (path_skill_pic+pic_name, delegate (Texture value) {
										FlyObjTexture.Add (value);}));
								}
							}
							
							
							string sound_name = bha.getActionEffectObj().getSoundName();
							// Sounds are deduplicated by name alone, and the name is passed to the
							// loader along with its full path.
							if(!checkDuplicate(sound_name,AESoundName)){
								
								AESoundName.Add(sound_name);
								
								yield return StartCoroutine
									(loadSound(sound_name ,path_sound+sound_name,delegate (AudioClip value) {AESound.Add (value);}));
								
							}
							
							
						}
					}
				}
				
			}
		}
	}
	/******************OK敵方******************************/
	public IEnumerator preLoadImg_enemyHero_forOneWave(){
		
		// Mirrors the self preload for the enemy list of the current wave, tagging new entries
		// ENEMY so the wave-end clear removes them.
		for(int a=0;a<BattleMaster.TEAM_MEMBER_MAX;a++){
			BattleWave bp = BattleMaster.data.getBattleProcess(gfc.CurrentWave);
			if(!bp.getEnemyHeroLists(a).getImage().Equals("0")){
				//敵方角色圖片
				string pic_name = bp.getEnemyHeroLists(a).getImage();
				// Side "1" keeps a match's existing tag, so a SELF or SCRIPT entry with this name
				// is neither reloaded nor retagged.
				if(!checkDuplicate(pic_name,HeroTextureName,HeroTeamTag,"1")){
					//檢查有沒有重複的名子在裡面
					HeroTeamTag.Add("ENEMY");
					HeroTextureName.Add(pic_name);
					
					yield return StartCoroutine (loadimg (path_char+pic_name, delegate (Texture value) {
						HeroTexture.Add (value);}));
				}
				
				if(!checkDuplicate(pic_name,SkillSquareTextureName,SkillSquareTeamTag,"1")){
					//檢查有沒有重複的名子在裡面
					SkillSquareTeamTag.Add("ENEMY");
					SkillSquareTextureName.Add(pic_name);
					
					yield return StartCoroutine (loadimg (path_skill_square+pic_name, delegate (Texture value) {
						SkillSquareTexture.Add (value);}));
				}
				
				//				攻擊動畫\飛行物圖片
				for(int b=0;b<bp.getRoundsLength();b++){
					for(int c=0;c<bp.getRounds(b).getHeroActionLength() ;c++){
						BattleHeroAction bha = bp.getRounds(b).getHeroAction(c);
						
						if(bha.getLauncherTeam().Equals("1")){
							
							pic_name = bha.getActionEffectObj().getImageName();
							
							if(!checkDuplicate(pic_name,AttackTextureName,AttackTeamTag,bha.getLauncherTeam())){
								AttackTeamTag.Add("ENEMY");
								AttackTextureName.Add(pic_name);
								
								yield return StartCoroutine (loadimg (path_skill_pic+pic_name, delegate (Texture value) {
									AttackTexture.Add (value);}));
							}
							
							if(bha.getHasFlyingObj()){
								pic_name = bha.getActionFlyingObj().getImageName();
								if(!checkDuplicate(pic_name,FlyObjTextureName,FlyObjTeamTag,bha.getLauncherTeam())){
									FlyObjTeamTag.Add("ENEMY");
									
									FlyObjTextureName.Add(pic_name);
									
									yield return StartCoroutine (loadimg (path_skill_pic+pic_name, delegate (Texture value) {
										FlyObjTexture.Add (value);}));
								}
							}
							
							
							string sound_name = bha.getActionEffectObj().getSoundName();
							if(!checkDuplicate(sound_name,AESoundName)){
								
								AESoundName.Add(sound_name);
								
								yield return StartCoroutine
									(loadSound(sound_name ,path_sound+sound_name,delegate (AudioClip value) {AESound.Add (value);}));
								
							}
							
							
						}
					}
				}
				
			}
		}
	}
	
	
	
	/******************OK劇情角色部分******************************/
	public IEnumerator preLoadImg_script_forOneWave(){
		
		// Reads the begin and end scripts of the current wave and loads both the left and right
		// picture of each script line into the hero lists.
		BattleAllScript bas = BattleMaster.data.getBattleProcess(gfc.CurrentWave).getBattleAllScript();
		
		// A wave with no script object loads nothing.
		if(bas != null){
			
			if(bas.getBattleBeginScriptsLength() > 0){
				
				for(int a=0;a<bas.getBattleBeginScriptsLength();a++){
					
				string name =  bas.getBattleBeginScripts(a).getLeftPic();
				yield return StartCoroutine ( Script_Load_Img_To_HeroTextureArray(name));
				name = bas.getBattleBeginScripts(a).getRightPic();
				yield return StartCoroutine ( Script_Load_Img_To_HeroTextureArray(name));
					
				}
				
			}
			
			if(bas.getBattleEndScriptsLength() > 0){
				
				for(int a=0;a<bas.getBattleEndScriptsLength();a++){
					
					string name =  bas.getBattleEndScripts(a).getLeftPic();
					yield return StartCoroutine ( Script_Load_Img_To_HeroTextureArray(name));
					name = bas.getBattleEndScripts(a).getRightPic();
					yield return StartCoroutine ( Script_Load_Img_To_HeroTextureArray(name));
					
				}
				
			}
			
		}
		
		yield return null;
	}
	
	
	
	/// <summary>
	/// Loads one script picture into the hero lists under tag SCRIPT, which
	/// clearEnemyThingsWhenWaveEnd leaves in place.
	/// </summary>
	private IEnumerator Script_Load_Img_To_HeroTextureArray(string name){
		
		// These names are placeholders rather than files and are skipped; a left picture of
		// "%self%", for example, loads nothing.
		if(!name.Equals("0") && !name.Equals("%self%") && !name.Equals("%you%") && !name.Equals("none") && !name.Equals("%enemy%"))
		{
			
			// Side "1" keeps an existing entry's tag, so a portrait already loaded for a hero is
			// reused as it is.
			if(!checkDuplicate(name,HeroTextureName,HeroTeamTag,"1")){
				HeroTeamTag.Add("SCRIPT");
				
				HeroTextureName.Add(name);
				
				
				yield return StartCoroutine ( loadimg (path_char+name, delegate (Texture value) {
					HeroTexture.Add (value);}));
			}else{
				
				yield return null;
				
			}
			
			
		}
		yield return null;
		
		
	}
	
	
	
	//檢查是否重複//檢查有沒有重複的名子在裡面
	private bool checkDuplicate(string inputName, List<string>al, List<string>tag, string side)
	{
		// Linear search by name; on a match with side "0" a non-SELF tag becomes SELF, and the
		// method still returns true so the caller skips the load.
		for(int a=0;a<al.Count;a++){
			if(inputName.Equals(al[a])){
				if(!tag[a].Equals("SELF") && side.Equals("0")){ //己方角色
					tag[a] = "SELF";
				}
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Name-only duplicate check used for sounds, which carry no tag.
	/// </summary>
	private bool checkDuplicate(string inputName, List<string>al) {
		
		for(int a=0;a<al.Count;a++){
			if(inputName.Equals(al[a])){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Matches only when name and type both agree.
	/// </summary>
	private bool checkDuplicateForWinGotItem(string inputName,int inputType , List<string>compareListName, List<int>compareListType)
	{
		for(int a=0;a<compareListName.Count;a++)
		{
			if(inputName.Equals(compareListName[a]) && inputType == compareListType[a]){
				return true;
			}
		}
		return false;
	}	
	
	
	/// <summary>
	/// Runs LoadWWWUtility.loadImg as a nested coroutine on this component and passes the Texture2D
	/// on to result as a Texture; the caller's yield waits for it to finish.
	/// </summary>
	private IEnumerator loadimg(string pic, System.Action<Texture> result)
	{
		yield return StartCoroutine (LoadWWWUtility.loadImg (pic,delegate (Texture2D value) {
			result(value);
		}));
	}
	
	/// <summary>
	/// Same wrapping for sound clips, passing the clip name and its path.
	/// </summary>
	private IEnumerator loadSound(string sound_name, string path, System.Action<AudioClip> result)
	{
		yield return StartCoroutine (LoadWWWUtility.loadSound(sound_name, path, delegate(AudioClip value){
			result(value);} ));
	}
	
	
	
	/******************************************
    * 取的圖片.
    * 
    */
	
	//人物圖片
	public Texture getBackHeroTexture(string name) { 
		// The loop is bounded by the texture count, not the name count, so a name whose texture is
		// still loading is not matched; an unknown name returns null.
		for( int a = 0; a < this.HeroTexture.Count ; a++ ){
			if( name.Equals( HeroTextureName[a] ) ) {
				return HeroTexture[ a ];
			}
		}
		return null;
	}
	
	//技能說明圖片
	public Texture getBackSkillSquareTexture(string name) { 
		for( int a = 0; a < this.SkillSquareTexture.Count ; a++ ){
			if( name.Equals( this.SkillSquareTextureName[a] ) ) {
				return this.SkillSquareTexture[a];
			}
		}
		return null;
	}
	
	
	
	//技能攻擊發動物圖片(隨著技能)
	public Texture getBackAttackObjTexture(string name) { 
		for( int a = 0; a < this.AttackTexture.Count ; a++ ){
			if( name.Equals(this.AttackTextureName[ a ] )) {
				return this.AttackTexture[ a ];
			}
		}
		return null;
	}
	
	//飛行技能圖片(隨著技能)
	public Texture getBackFlyObjTexture(string name) { 
		for( int a = 0; a < this.FlyObjTexture.Count ; a++ ){
			if( name.Equals(this.FlyObjTextureName[ a ] )) {
				return this.FlyObjTexture[ a ];
			}
		}
		return null;
	}
	
	
	//戰鬥裡 win 獲得的道具icon
	public Texture getBackItemIcon(string name,int type)
	{
		// Name and type must both match, as in checkDuplicateForWinGotItem.
		for( int a = 0; a < this.WinItemPicName.Count ; a++ ){
			if( name.Equals(this.WinItemPicName[ a ] )&& type == this.WinItemType[a]) {
				
				return this.WinItemPic[ a ];
			}
		}
		return null;
	}
	
	
	//============聲音
	public AudioClip getBackSound(string name)
	{
		// Returns null for an unknown name; sounds stay cached across waves.
		for( int a = 0; a < this.AESoundName.Count ; a++ ){
			if( name.Equals(this.AESoundName[ a ] )) {
				
				return this.AESound[ a ];
			}
		}
		return null;
	}
	
		
	
	
	/// <summary>
	/// Removes ENEMY entries from the hero, attack, flying-object and skill-box lists; SELF and
	/// SCRIPT entries, win icons and sounds are kept.
	/// </summary>
	public void clearEnemyThingsWhenWaveEnd()
	{
		for(int a=0;a<HeroTexture.Count;a++)
		{
			if(HeroTeamTag[a].Equals("ENEMY"))
			{
				// All three lists are cut at the same index so they stay in step.
				HeroTeamTag.RemoveAt(a);
				HeroTextureName.RemoveAt(a);
				HeroTexture.RemoveAt(a);
				Debug.Log("clearEnemyThingsWhenWaveEnd: index: "+a);
				// Stepping back revisits the index the next entry shifted into: with tags SELF,
				// ENEMY, ENEMY, removing index 1 moves the second ENEMY to index 1, and a--
				// followed by a++ checks it again.
				a--;
				
			}
		}
		
		// The attack, flying-object and skill-box lists are cleared the same way.
		for(int b=0;b<AttackTexture.Count;b++)
		{
			if(AttackTeamTag[b].Equals("ENEMY"))
			{
				AttackTeamTag.RemoveAt(b);
				AttackTextureName.RemoveAt(b);
				AttackTexture.RemoveAt(b);
				b--;
			}
		}
		
		for(int c=0;c<FlyObjTexture.Count;c++)
		{
			if(FlyObjTeamTag[c].Equals("ENEMY"))
			{
				FlyObjTeamTag.RemoveAt(c);
				FlyObjTextureName.RemoveAt(c);
				FlyObjTexture.RemoveAt(c);
				c--;
			}
		}
		
		for(int d=0;d<SkillSquareTexture.Count;d++)
		{
			if(SkillSquareTeamTag[d].Equals("ENEMY"))
			{
				SkillSquareTeamTag.RemoveAt(d);
				SkillSquareTextureName.RemoveAt(d);
				SkillSquareTexture.RemoveAt(d);
				d--;
			}
		}
		
		
		
		
	}
	
	

}
