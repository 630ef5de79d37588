/*
 * Plays a buff or heal action from a hero that stays in place. The sequence is an optional cut-in,
 * a recoil, buff icons at the caster, the halo and a screen shake. Each target then gets its
 * effect, number, target icon and health-bar change. The cut-in release, a team-dead check and a
 * buff-icon refresh follow. The coroutine nests its steps with StartCoroutine, so it has to be
 * started on this component; when done it calls _callback_to_parent and removes itself. All
 * parallel arrays need at least _EndPos.Length entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NormalBuffApply : MonoBehaviour {

    private Vector3 originalPos;

    BattleMaster gfc;

    public IEnumerator init(bool[] _is_down_side_team, int[] _target_pos, float[] _health, 
            Vector3[] _EndPos, int[] _value, System.Action _callback_to_parent, 
            bool _isSkill,
            string _skillSpecialPicName, string _skillName, int _eyePos,
            BattleHaloEffect bhe,
            string _soundName, float _hurt_effect_size, int _hurt_effect_spd, int _hurt_effect_tilesX, int _hurt_effect_tilesY, int _hurt_effect_yOffset, string _hurt_effect_image, int _hurt_effect_displayRow) {

        // BattleMaster is looked up through the object named GameFlowControl on every run.
        BattleMaster gfc = GameObject.Find("GameFlowControl").GetComponent<BattleMaster>();
        // Captured before the cut-in, which moves the hero for skills, so the final move can bring
        // it back here.
        originalPos = gameObject.transform.localPosition;

        //✽ 技能cut in開始
        yield return StartCoroutine (gfc.attack_share_script.share_skillCutInBegin (gameObject, _skillSpecialPicName, 
            _skillName, _isSkill, _eyePos, callback, false));


        //✽ Buff加給自己時比較緩慢，有後搖感
        StartCoroutine(gameObject.AddComponent<AttackRecoil>().init(callback));
        // A short 0.1 s scaled pause lets the recoil begin before the caster icons appear.
        yield return new WaitForSeconds (0.1f * BattleMaster.TimeScale);



        for(int target_count=0; target_count < _EndPos.Length; target_count++) {
            //若沒有Buff的話不顯示，因為Buff有分優先等級，高的Buff會相消掉低的Buff
            gfc.code_effect_creater.initAlertBuffAtSelf(gameObject.transform.localPosition, target_count);
        }

        //Normal攻擊-螢幕background特效
        yield return StartCoroutine(gfc.attack_share_script.share_haloEffect (_isSkill, bhe));
        // The camera shakes whether or not share_haloEffect played its own halo and shake.
        gfc.ApplyCameraShake (0.7f, 3.0f);

        //技能發動，關閉頭上的display，多增加display_Time，技能發動感覺比較緩慢
        if (_isSkill) {
            // The cut-in was told not to show status, so for skills the status display and
            // hero-info toggle happen here, after the halo.
            gfc.StatusShow = true;
            gfc.ToggleHideHeroInfoDisplay ();
        }

        // The longest pause, 0.7 s scaled, comes before any target shows its result.
        yield return new WaitForSeconds (0.7f * BattleMaster.TimeScale);

        //回復血量
        for(int target_count = 0; target_count < _EndPos.Length; target_count ++) {

            //(初始化參數)找出自己與敵方位置
            ArrayList pos_data = gfc.attack_share_script.share_fineTurnPosition(gameObject, 
                _EndPos, target_count, 
                _is_down_side_team, _target_pos);
            Vector3 Target_Final_Pos = (Vector3) pos_data [0];
            Vector3[] All_Targets_Final_Pos = (pos_data[1] as Vector3[]);
            string Target_Prefered_Name = pos_data[2] as string;
            string Target_Prefered_Tag = pos_data[3] as string;
            bool currActionIsForSelf = (bool) pos_data [4];

            //檢查一下要呼叫怎樣效果      
            string type = gfc.attack_share_script.share_vaildateEffectType(Target_Prefered_Tag,
                currActionIsForSelf, target_count, _value [target_count], _hurt_effect_image);

            //（動畫演出）
            StartCoroutine(gfc.attack_share_script.share_processAttackAnim(type, Target_Final_Pos, _value [target_count],
                0.08f /* gap_delay*/, _hurt_effect_size, _hurt_effect_spd, _hurt_effect_tilesX, _hurt_effect_tilesY,
                _hurt_effect_yOffset, _hurt_effect_image, _isSkill, _soundName, callback));

            //( 給予目標一個圖示，告知角色紅色為debuff，綠色為buff)
            gfc.code_effect_creater.initAlertBuffAtTarget(target_count, All_Targets_Final_Pos);
            //( * 此時才真正加給角色數值的資料，畫面上的所有數值改變都是在這裡 )
            gfc.health_bar_control.initChange(_is_down_side_team[target_count], _target_pos[target_count], _health[target_count]);

        }

        // Release waits for the cut-in to leave before the team-dead check and icon refresh run.
        if (_isSkill) {
            //釋放技能CutIn
            yield return StartCoroutine (gfc.skill_performence.release (gameObject.name));
        }

        //看是不是所有敵方隊伍都死了
        gfc.health_bar_control.checkAllSelfTeamDead();

        //( * 更新角色身上的icon，以便讓玩家知道目前角色的buff狀況 )
        gfc.buff_display_control.UpdateState();

        yield return new WaitForSeconds (0.5f * BattleMaster.TimeScale);
        
        //✽ Buff不會移動卡
        gameObject.AddComponent<MoveToTarget>().init(gameObject.transform.localPosition, originalPos,
            callback, false, false, false);
        //最後一招終曲
        yield return new WaitForSeconds (0.3f * BattleMaster.TimeScale);

        // The parent is told only after the final 0.3 s wait; Destroy(this) then removes just this
        // component and leaves the hero object in place.
        _callback_to_parent();
        Destroy(this);
    }

    /// <summary>
    /// Empty handler passed to each helper that takes a completion action; the sequence moves on by
    /// its own timed waits instead.
    /// </summary>
    private void callback() {

    }
}
