/*
 * Plays a ranged attack one target at a time, after the optional cut-in and halo. Each target
 * other than the attacker gets a recoil, a flying projectile and then the hit effect; a target
 * that is the attacker gets only a short pause. Health bars change as each target resolves, and
 * the team-dead check and buff icons run once after the loop. For skills the hero moves back to
 * where it stood before the cut-in, and the cut-in is released. The parent callback fires last,
 * before the component removes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NormalFarAttack : MonoBehaviour {

    private Vector3 originalPos;

    public IEnumerator init(bool[] _is_down_side_team, int[] _target_pos, float[] _health, 
                                        Vector3[] _EndPos, int[] _value, System.Action _callback_to_parent, 
                                        bool _isSkill,
                                        string _skillSpecialPicName, string _skillName, int _eyePos,
                                        BattleHaloEffect bhe,
                                        string _soundName, float _hurt_effect_size, int _hurt_effect_spd,
                                       int _hurt_effect_tilesX, int _hurt_effect_tilesY,
                                       int _hurt_effect_yOffset, string _hurt_effect_image, int _hurt_effect_displayRow,
                                       float _flyobj_effect_size, int _flyobj_effect_spd, int _flyobj_effect_tilesX, int _flyobj_effect_tilesY,
                                       string _flyobj_effect_image, int _flyobj_effect_displayRow) {

        BattleMaster gfc = GameObject.Find("GameFlowControl").GetComponent<BattleMaster>();
        // Saved before share_skillCutInBegin moves the hero for a skill, so the skill branch below
        // can move it back.
        originalPos = gameObject.transform.localPosition;

        // 技能cut in開始
        yield return StartCoroutine (gfc.attack_share_script.share_skillCutInBegin (gameObject, _skillSpecialPicName, 
            _skillName, _isSkill, _eyePos, callback));

        //Normal攻擊-螢幕background特效
        yield return StartCoroutine (gfc.attack_share_script.share_haloEffect (_isSkill, bhe));

        // Every array is indexed by target_count, so _is_down_side_team, _target_pos, _health and
        // _value need at least as many entries as _EndPos.
        for(int target_count=0; target_count < _EndPos.Length; target_count++) {

            //若沒有Buff的話不顯示，因為Buff有分優先等級，高的Buff會相消掉低的Buff
            gfc.code_effect_creater.initAlertBuffAtSelf(gameObject.transform.localPosition, target_count);

            //（初始化參數）找出自己與敵方位置
            ArrayList pos_data = gfc.attack_share_script.share_fineTurnPosition(gameObject, 
                _EndPos, target_count, 
                _is_down_side_team, _target_pos);
            Vector3 Target_Final_Pos = (Vector3) pos_data [0];
            Vector3[] All_Targets_Final_Pos = (pos_data[1] as Vector3[]);
            string Target_Prefered_Name = pos_data[2] as string;
            string Target_Prefered_Tag = pos_data[3] as string;
            bool currActionIsForSelf = (bool) pos_data [4];

            //（初始化）檢查一下要呼叫怎樣效果
            string type = gfc.attack_share_script.share_vaildateEffectType(Target_Prefered_Tag,
                currActionIsForSelf, target_count, _value [target_count], _hurt_effect_image);

            //（若為自己的自動UI演出）
            if(currActionIsForSelf == false){

                //（演出）移動到定點
                StartCoroutine (gameObject.AddComponent<AttackRecoil>().init(callback));
                // Each distant target costs 0.8 s scaled in fixed waits (0.3 here, 0.5 after
                // launch), and a self target costs 0.2 s. Two distant targets therefore spend 1.6
                // s before the steps after the loop.
                yield return new WaitForSeconds (0.3f * BattleMaster.TimeScale);

                //（演出）發射飛行物
                gfc.code_effect_creater.initFlyingObj(gameObject.transform.localPosition, Target_Final_Pos, 
                    false, _flyobj_effect_size, _flyobj_effect_spd, _flyobj_effect_tilesX, _flyobj_effect_tilesY, 
                    _flyobj_effect_image,
                    callback, _flyobj_effect_displayRow/*if _displayRow == -1, 演出上全rows順序跑下來，唯有設定值時，表示取某row當特效演出*/);
                // The projectile gets 0.5 s scaled before the hit effect and health change below.
                yield return new WaitForSeconds (0.5f * BattleMaster.TimeScale);

            } else {

                // 自己打自己動畫演出間隔只有.2秒，比較好
                yield return new WaitForSeconds (0.2f * BattleMaster.TimeScale);
            }

            //（各效果動畫 / 扣血動畫、Buff動畫）
            StartCoroutine(gfc.attack_share_script.share_processAttackAnim(type, Target_Final_Pos, _value [target_count],
                0.08f /* gap_delay*/, _hurt_effect_size, _hurt_effect_spd, _hurt_effect_tilesX, _hurt_effect_tilesY,
                _hurt_effect_yOffset, _hurt_effect_image, _isSkill, _soundName, callback));

            //( 給予目標一個圖示，告知角色紅色為debuff，綠色為buff)
            gfc.code_effect_creater.initAlertBuffAtTarget(target_count, All_Targets_Final_Pos);
            //( * 此時才真正加給角色數值的資料，畫面上的所有數值改變都是在這裡 )
            gfc.health_bar_control.initChange(_is_down_side_team[target_count], _target_pos[target_count], _health[target_count]);

        }


        //看是不是所有敵方隊伍都死了
        gfc.health_bar_control.checkAllSelfTeamDead();

        //( * 更新角色身上的icon，以便讓玩家知道目前角色的buff狀況 )
        gfc.buff_display_control.UpdateState();


        // share_skillCutInBegin moves the hero only when _isSkill is true, so only skills add the
        // move back to originalPos here.
        if (_isSkill) {

            //演出面個點移回原來position
            gameObject.AddComponent<MoveToTarget>().init(gameObject.transform.localPosition, originalPos,
                callback, false, false, false);
            //釋放技能CutIn
            yield return StartCoroutine (gfc.skill_performence.release (gameObject.name));
            //技能釋放，稍微等一下
            yield return new WaitForSeconds (0.5f * BattleMaster.TimeScale);
        }


        // A final 0.3 s scaled wait comes before the parent is told the action is over.
        yield return new WaitForSeconds (0.3f * BattleMaster.TimeScale);

        // Called without a null check, so callers must pass a non-null action, unlike the melee
        // scripts.
        _callback_to_parent ();
        Destroy(this);
    }

    /// <summary>
    /// Empty handler passed to each helper that takes a completion action; progress is driven by
    /// the timed waits.
    /// </summary>
    private void callback() {

    }
}
