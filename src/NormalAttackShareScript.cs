/*
 * Shared battle-animation helpers that the per-hero attack and buff scripts reach through
 * BattleMaster. They work out where a target stands and whether it is the acting hero, and choose
 * an effect type from the damage value and the recorded buff data. They also play the cut-in and
 * halo sequences and spawn the hit effect, sound and floating number. Callers use three of them in
 * a fixed order for each target: share_fineTurnPosition, then share_vaildateEffectType, then
 * share_processAttackAnim. Every helper goes through the BattleMaster that Start takes from this
 * same GameObject, so Start must have run before any of them is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NormalAttackShareScript : MonoBehaviour {

    BattleMaster gfc;

    static Dictionary<string, int> dict_mapping;

    static Dictionary<string, int> dict_SkillGFXCamera;

    void Start() {
        gfc = gameObject.GetComponent<BattleMaster>();//把BattleMaster拿進來，才能執行所有戰鬥動畫
    }
    
    // 確認角色有無普攻光環，有的話執行
    public IEnumerator share_haloEffect(bool _isSkill, BattleHaloEffect bhe){

        // Runs only for skills whose halo data reports a halo; otherwise the coroutine just waits
        // one frame and ends. The circle is centred on the local position of the object that holds
        // this script.
        if (_isSkill && bhe.getHasHaloEffect()){
            gfc.code_effect_creater.initHaloCircle(gameObject.transform.localPosition, 512, bhe.getColor());
            gfc.bsm.genNguiSound(gfc.bsm.battle_normal_circle_bomb);
            // The pause is 0.1 s scaled by BattleMaster.TimeScale, so the shake follows the burst
            // sound; with TimeScale 0.5 the pause is 0.05 s.
            yield return new WaitForSeconds (0.1f * BattleMaster.TimeScale);

            gfc.ApplyCameraShake(0.7f, 3.0f);
            
            // Turns the status display on and toggles hero info. share_skillCutInBegin runs the
            // same pair when needShowHeroStatusAgain is true.
            gfc.StatusShow = true;

            // 技能發動，關閉頭上的display，多增加display_Time，技能發動感覺比較緩慢
            gfc.ToggleHideHeroInfoDisplay ();
        }

        // Yielding 0 means a caller's yield return StartCoroutine waits one frame even when
        // nothing was shown.
        yield return 0;
    }

    // 動畫執行
    public IEnumerator share_processAttackAnim(string type, Vector3 Target_Final_Pos, int value, float gap_delay,
                                                float _size, int _spd, int _tilesX, int _tilesY, int _yOffset, string _image, bool _isSkill, string _acName,
                System.Action callback) {
        // The first switch picks the spawned visual. The three buff colours use the default buff
        // effect with a fixed sound. Any other type, including a skill image name that
        // share_vaildateEffectType passed through unchanged, spawns the configured sprite sheet
        // with a skill or fist sound.
        switch (type) {
            case "buff_pink":
            case "buff_pink_with_numeral":
                gfc.code_effect_creater.initDefaultBuffEffect(Target_Final_Pos, "buff");
                gfc.bsm.genNguiSound(gfc.bsm.battle_default_buff);
                break;
            case "buff_black":
            case "buff_black_with_numeral":
                gfc.code_effect_creater.initDefaultBuffEffect(Target_Final_Pos, "debuff");
                gfc.bsm.genNguiSound(gfc.bsm.battle_default_debuff);
                break;
            case "buff_green":
                gfc.code_effect_creater.initDefaultBuffEffect(Target_Final_Pos, "heal");
                gfc.bsm.genNguiSound(gfc.bsm.battle_default_buff);
                break;
            default:
                gfc.code_effect_creater.initEffect(Target_Final_Pos, true,
                    _size, _spd, _tilesX, _tilesY, _yOffset, _image, component_decideSound(_isSkill, _acName), 
                    callback);
                break;
        }

        // The number pop waits gap_delay scaled by TimeScale, so it appears after the effect
        // starts; the callers shown pass 0.01 to 0.08.
        yield return new WaitForSeconds(gap_delay * BattleMaster.TimeScale);

        //1. 加減血，補血單獨出來，不然，ATTACK,HEAL,BUFF/DEBUFF都是顯示數值，會影響玩家體驗
        switch (type) {
            case "buff_pink":
            case "buff_black":
                // yield break ends the coroutine here, so plain pink and black buffs never reach
                // the number pop; green and the with_numeral variants fall through to the value
                // check.
                yield break;//一般數值third party不會顯示過暈眩的，才把yield break放在這裡
            case "buff_green":
                break;
            case "buff_pink_with_numeral":
                break;
            case "buff_black_with_numeral":
                break;
        }

        // Only positive values show a number. Healing arrives as a negative value, and
        // share_vaildateEffectType returns buff types only for a value of 0, so both show nothing.
        // For example, value -40 with buff_green plays the heal effect alone.
        if (value > 0) {
            gfc.code_effect_creater.initAttackValue(Target_Final_Pos, value, true);
        }
    }

    // 決定音效
    AudioClip component_decideSound(bool _isSkill, string _acName){
        // Skill hits use the sound registered under _acName and fall back to fist sound 04 when
        // the lookup returns null; normal hits pick a random fist sound.
        if (_isSkill == true) {
            AudioClip temp = gfc.image_data.getBackSound (_acName);
            if(temp != null){
                return gfc.image_data.getBackSound (_acName);
            }
            else{
                return gfc.bsm.battle_normal_fist_04;
            }
        }else{
            return component_decideFistSound();
        }
    }

    // 決定音效
    AudioClip component_decideFistSound(){

        AudioClip temp = null;
        
        // Random.Range with int bounds excludes the upper bound, so rand is 0, 1 or 2 and the
        // default branch handles 2; each of the three sounds has a one-in-three chance.
        int rand = UnityEngine.Random.Range (0, 3);
        switch(rand){
        case 0:
            temp = gfc.bsm.battle_normal_fist_02;
            break;
        case 1:
            temp = gfc.bsm.battle_normal_fist_03;
            break;
        default:
            temp = gfc.bsm.battle_normal_fist_01;
            break;
        }

        return temp;
    }

    /// <summary>
    /// Resolves one target by building its expected hero name and team tag; a down-side target at
    /// slot 2 is Hero_SELF_2, otherwise Hero_ENEMY_2. If that name matches the acting hero go, the
    /// target position becomes go's own local position. target_count must be a valid index into all
    /// three arrays.
    /// </summary>
    public ArrayList share_fineTurnPosition(GameObject go, Vector3[] _EndPos, int target_count, bool[] _is_down_side_team, int[] _target_pos) {
        // 原始來源的position
        Vector3 Target_Final_Pos = _EndPos [target_count];
        // This is the caller's own array, not a copy, so the self-position write below changes
        // _EndPos for the caller and for later targets.
        Vector3[] All_Targets_Final_Pos = _EndPos;

        //目標來源是Heri_ENEMY_#，#是0,1,2,3，負責塑造角色的腳色編號// 得到敵我
        string Target_Prefered_Name =
            (_is_down_side_team [target_count]) ? 
                ("Hero_SELF_" + _target_pos [target_count]) : 
                ("Hero_ENEMY_" + _target_pos [target_count]);
        //敵我Tag
        string Target_Prefered_Tag = (_is_down_side_team [target_count])? gfc.TagNameSelfTeam : gfc.TagNameEnemyTeam;

        // 檢查.1.目標是不是自己( * 也是用在負面狀態顯示，如果目標是自己，影響HUD效果位置)
        bool currActionIsForSelf = false;
        //名稱符合這個角色的編號來自己的部分，
        if (Target_Prefered_Name.Equals (go.name)) {

            //座標點變回自己
            Target_Final_Pos = go.transform.localPosition;
            All_Targets_Final_Pos [target_count] = Target_Final_Pos;

            //若自己被記錄則增加此紀錄
            currActionIsForSelf = true;

        } 

        // Callers unbox the entries by index as position, all positions, name, tag and self flag.
        // A reordered entry makes the Vector3 or bool casts throw and the as casts yield null.
        return new ArrayList() { Target_Final_Pos, All_Targets_Final_Pos, Target_Prefered_Name, Target_Prefered_Tag, currActionIsForSelf };
    }

    // 技能CutIn開始
    public IEnumerator share_skillCutInBegin(GameObject go, string _skillSpecialPicName, string _skillName, bool _isSkill, int eyePos, System.Action callback, bool needShowHeroStatusAgain = true) {
        // Non-skill actions skip the whole cut-in and only wait one frame.
        if (_isSkill) {
            
            gfc.bsm.genNguiSound(gfc.bsm.battle_skill_start);

            // 移向技能台
            go.AddComponent<MoveToTarget>().init(gameObject.transform.localPosition, new Vector3(0f, 0f, 0f),
                callback, true, false, false);

            // 略等一下下
            yield return new WaitForSeconds(0.3f * BattleMaster.TimeScale);
            // 技能CutIn表現
            yield return StartCoroutine(gfc.skill_performence.call (_skillSpecialPicName, _skillName, go.transform.Find ("Texture").GetComponent<UITexture> ().mainTexture, go.name, eyePos));

            // NormalBuffApply and NormalFarMultiAttack pass false here and switch the status
            // display on themselves later in their sequences.
            if (needShowHeroStatusAgain) {
                gfc.StatusShow = true;

                // 技能發動，關閉頭上的display，多增加display_Time，技能發動感覺比較緩慢
                gfc.ToggleHideHeroInfoDisplay ();
            }

        }
        else {
            yield return 0;
        }
    }

    // 檢查要播目標的什麼動畫
    public string share_vaildateEffectType(string Target_Prefered_Tag, bool currActionIsForSelf, int target_count, int value, string skill_effect_index) {
        // Zero means no HP change, and the recorded target data for the current wave, round and
        // action then decides between buff and debuff visuals. A negative value is healing; a
        // positive value is damage and keeps the caller's effect name.
        if (value == 0) {
            BattleDamageTarget bdt = BattleMaster.data.getBattleProcess(gfc.CurrentWave).getRounds(gfc.CurrentRound).getHeroAction(gfc.CurrentAction).getTarget(target_count); 
            // With no buffs recorded, the caller's effect name is returned, so the sprite effect
            // plays without a number because the value is 0.
            if(bdt.getBuffWhenDamageLength() > 0){ 

                bool needToShowBuff = false;
                for(int j=0;j<bdt.getBuffWhenDamageLength();j++){
                    // The first recorded buff for which DetermainBuffType returns true marks the
                    // whole hit as a buff; if none does, it is treated as a debuff.
                    if (gfc.buff_control.DetermainBuffType(bdt.getBuffWhenDamage(j))) {
                        needToShowBuff = true;
                        break;
                    }
                }

                if(needToShowBuff){
                    //Buff                    
                    if (skill_effect_index.Equals("default_buff") == true || 
                        gameObject.tag == Target_Prefered_Tag){
                        // Plain pink is chosen for a default_buff effect or when this object's tag
                        // equals the target team tag; a mismatched tag with any other effect name
                        // gives buff_pink_with_numeral.
                        return "buff_pink";
                    
                    } else{
                        return "buff_pink_with_numeral";
                    }

                } else {
                    //Debuff
                    if (skill_effect_index.Equals("default_buff") == true || 
                        gameObject.tag == Target_Prefered_Tag) {
                        // Debuffs follow the same rule, choosing between buff_black and
                        // buff_black_with_numeral.
                        return "buff_black";

                    } else {
                        return "buff_black_with_numeral";
                    }
                }

            }
            else{
                //效果相消
                return skill_effect_index;
            }
            
        }else if (value < 0) {
            //治療
            return "buff_green";

        }else if (value > 0) {
            //傷害
            return skill_effect_index;
        }
        return skill_effect_index;
    }
}
