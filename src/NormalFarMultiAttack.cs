/*
 * Plays a ranged attack on several targets at once, after the optional cut-in, halo and caster
 * buff icons. One recoil comes before a volley that launches a projectile at every target other
 * than the attacker in the same frame. For skills the cut-in is then released and the status
 * display is shown. After a 0.5 s scaled wait, all targets resolve in one frame, each with its
 * effect, number, target icon and health change. The team-dead check and icon refresh follow, and
 * a skill returns the hero to its pre-cut-in position before the parent callback and self-removal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NormalFarMultiAttack : MonoBehaviour {

    private Vector3 originalPos;
    
    public IEnumerator init(bool[] _is_down_side_team, int[] _target_pos, float[] _health, 
                                        Vector3[] _EndPos, int[] _value, System.Action _callback_to_parent, 
                                        bool _isSkill,
                                        string _skillSpecialPicName, string _skillName, int _eyePos,
                                        BattleHaloEffect bhe,
                                        string _soundName, float _hurt_effect_size, int _hurt_effect_spd, int _hurt_effect_tilesX, int _hurt_effect_tilesY, int _hurt_effect_yOffset, string _hurt_effect_image, int _hurt_effect_displayRow,
                                        float _flyobj_effect_size, int _flyobj_effect_spd, int _flyobj_effect_tilesX, int _flyobj_effect_tilesY, string _flyobj_effect_image, int _flyobj_effect_displayRow) {
        
        BattleMaster gfc = GameObject.Find("GameFlowControl").GetComponent<BattleMaster>();
        // Recorded before the cut-in moves the hero, for the skill-only return at the end.
        originalPos = gameObject.transform.localPosition;

        // 技能cut in開始
        yield return StartCoroutine (gfc.attack_share_script.share_skillCutInBegin (gameObject, 
            _skillSpecialPicName, _skillName, _isSkill, _eyePos, callback, false));

        //Normal攻擊-螢幕background特效
        yield return StartCoroutine(gfc.attack_share_script.share_haloEffect(_isSkill, bhe));

        //（演出）在自己身邊顯示BUFF圖示
        for(int target_count=0; target_count < _EndPos.Length; target_count++) {
            
            //若沒有Buff的話不顯示，因為Buff有分優先等級，高的Buff會相消掉低的Buff
            gfc.code_effect_creater.initAlertBuffAtSelf(gameObject.transform.localPosition, target_count);
        }




        //不是自己要演出這個位移就回來
        StartCoroutine (gameObject.AddComponent<AttackRecoil>().init(callback));
        // A single recoil serves the whole volley, followed by 0.3 s scaled before the projectiles
        // launch.
        yield return new WaitForSeconds (0.3f * BattleMaster.TimeScale);

        //（演出）將彈道移向目標
        for(int target_count=0; target_count < _EndPos.Length; target_count++) {

            //（初始化）取得目標Name
            string Target_Prefered_Name =
                (_is_down_side_team[target_count]) ? ("Hero_SELF_" + _target_pos[target_count]) : ("Hero_ENEMY_" + _target_pos[target_count]);

            // 檢查.1.目標是不是自己
            if (Target_Prefered_Name.Equals (gameObject.name) == false) {
                // Aims at the raw _EndPos entry. The name check above skips the attacker's own
                // slot using the same naming rule as share_fineTurnPosition; for example, a
                // down-side slot 1 target is Hero_SELF_1.
                gfc.code_effect_creater.initFlyingObj (gameObject.transform.localPosition, _EndPos[target_count], 
                    false, _flyobj_effect_size, _flyobj_effect_spd, _flyobj_effect_tilesX, _flyobj_effect_tilesY, 
                    _flyobj_effect_image,
                    callback, _flyobj_effect_displayRow);
            }

        }

        // The cut-in was opened with needShowHeroStatusAgain false, so for skills the status
        // display is switched on here, after the release and before the hits land.
        if (_isSkill) {
            //（演出）釋放技能cut in
            yield return StartCoroutine (gfc.skill_performence.release (gameObject.name));

            // 因為只有群攻特效才有CutIn，是在隻攻特效才設定血量條要進來，不然不會一起
            gfc.StatusShow = true;

            // 技能發動，關閉頭上的display，多增加display_Time，技能發動感覺比較緩慢
            gfc.ToggleHideHeroInfoDisplay ();
        }

        // Gives the projectiles 0.5 s scaled to fly before every target resolves.
        yield return new WaitForSeconds (0.5f * BattleMaster.TimeScale);


        //演出飛彈爆破傷害 or 醫療效果
        for(int target_count=0; target_count < _EndPos.Length; target_count++) {

            //（初始化）找出自己與敵方位置
            ArrayList pos_data = gfc.attack_share_script.share_fineTurnPosition(gameObject, 
                                        _EndPos, target_count, 
                                        _is_down_side_team, _target_pos);
            // This loop has no waits, so all effects, numbers and health changes start in the same
            // frame. The self-position swap from share_fineTurnPosition happens only here, after
            // the projectiles were already aimed.
            Vector3 Target_Final_Pos = (Vector3) pos_data [0];
            Vector3[] All_Targets_Final_Pos = (pos_data[1] as Vector3[]);
            string Target_Prefered_Name = pos_data[2] as string;
            string Target_Prefered_Tag = pos_data[3] as string;
            bool currActionIsForSelf = (bool) pos_data [4];

            //檢查一下要呼叫怎樣效果      
            string type = gfc.attack_share_script.share_vaildateEffectType(Target_Prefered_Tag,
                currActionIsForSelf, target_count, _value [target_count], _hurt_effect_image);

            //（演出）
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

        // 0.5 s scaled lets the hit effects play before any return move.
        yield return new WaitForSeconds (0.5f * BattleMaster.TimeScale);

        // Only skills moved the hero during the cut-in, so only skills move it back.
        if (_isSkill) {
            //移回原來position
            gameObject.AddComponent<MoveToTarget>().init(gameObject.transform.localPosition, originalPos, callback, false,
                false, false);
            yield return new WaitForSeconds (0.3f * BattleMaster.TimeScale);
        }

        // Invoked without a null check, so the caller must supply it.
        _callback_to_parent ();
        Destroy(this);
    }

    /// <summary>
    /// Empty handler passed to each helper that takes a completion action; the flow advances on its
    /// timed waits.
    /// </summary>
    private void callback() {

    }
}
