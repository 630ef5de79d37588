/*
 * Plays a melee attack that hits every target from one spot, after the optional cut-in, caster
 * buff icons and halo. The hero runs to the first target's position and tilts and straightens
 * once. All targets then resolve in the same frame with a 0.01 s effect gap. The team-dead check
 * and icon refresh follow, then the hero moves back, the cut-in is released for skills, and the
 * optional parent callback runs before the component removes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NormalMeleeMultiAttack : MonoBehaviour {

    private Vector3 originalPos;

    public IEnumerator init(bool [] _is_down_side_team, int[] _target_pos, float [] _health, Vector3[] _EndPos, 
        bool _isSkill, string _skillSpecialPicName, string _skillName, int _eyePos, BattleHaloEffect bhe,
        string _soundName, float _size, int _spd, int _tilesX, int _tilesY, int _yOffset, string _image, int [] _value, System.Action _callback_to_parent = null, int _displayRow = -1) {

        BattleMaster gfc = GameObject.Find("GameFlowControl").GetComponent<BattleMaster>();
        originalPos = gameObject.transform.localPosition;

        yield return StartCoroutine (gfc.attack_share_script.share_skillCutInBegin (gameObject, 
            _skillSpecialPicName, _skillName, _isSkill, _eyePos, callback));

        // Caster icons are placed before the halo here, the reverse of the order in
        // NormalMeleeAttack.
        for (int target_count = 0; target_count < _EndPos.Length; target_count++) {

            //（初始化）若沒有Buff的話不顯示，因為Buff有分優先等級，高的Buff會相消掉低的Buff
            gfc.code_effect_creater.initAlertBuffAtSelf (gameObject.transform.localPosition, target_count);
        }

        yield return StartCoroutine(gfc.attack_share_script.share_haloEffect(_isSkill, bhe));

        //（共用演出）不是自己要演出這個位移就回來
        gameObject.AddComponent<MoveToTarget>().init(gameObject.transform.localPosition, _EndPos[0], callback, true,
            false, false);
        // Only _EndPos[0] is visited, so _EndPos must hold at least one entry; 0.5 s scaled covers
        // the run.
        yield return new WaitForSeconds (0.5f * BattleMaster.TimeScale);

        //（演出）角色傾斜效果
        gameObject.transform.Find ("Texture").gameObject.AddComponent<HeroRotate>().
            init(Quaternion.Euler (0, 0, (gameObject.CompareTag("BattleHeroEnemyTeam") == true) ? (-45) : (45) ), callback);

        // The tag BattleHeroEnemyTeam tilts -45 degrees and any other tag +45; the tilt is held
        // 0.2 s scaled before straightening.
        yield return new WaitForSeconds (0.2f * BattleMaster.TimeScale);

        //（演出）角色傾斜效果回來
        gameObject.transform.Find ("Texture").gameObject.AddComponent<HeroRotate>().
            init(Quaternion.Euler (0, 0, 0), callback);


        // The lead-in before the hits is 0.5 + 0.2 + 0.1 = 0.8 s scaled; with TimeScale 1 the
        // first hit lands 0.8 s after the halo ends.
        yield return new WaitForSeconds (0.1f * BattleMaster.TimeScale);

        //（演出）將所有目標跑過一輪
        for(int target_count=0; target_count < _EndPos.Length; target_count++) {

            //（初始化）找出自己與敵方位置
            ArrayList pos_data = gfc.attack_share_script.share_fineTurnPosition(gameObject, 
                _EndPos, target_count, 
                _is_down_side_team, _target_pos);
            // This loop has no waits, so every target's effect, number and health change begins in
            // the same frame.
            Vector3 Target_Final_Pos = (Vector3) pos_data [0];
            Vector3[] All_Targets_Final_Pos = (pos_data[1] as Vector3[]);
            string Target_Prefered_Name = pos_data[2] as string;
            string Target_Prefered_Tag = pos_data[3] as string;
            bool currActionIsForSelf = (bool) pos_data [4];

            //檢查一下要呼叫怎樣效果      
            string type = gfc.attack_share_script.share_vaildateEffectType(Target_Prefered_Tag,
                    currActionIsForSelf, target_count, _value [target_count], _image);

            //（演出）演出特效 
            StartCoroutine(gfc.attack_share_script.share_processAttackAnim(type, Target_Final_Pos, _value [target_count],
                0.01f /*第一次演出要很快過去(gap_delay)*/, _size, _spd, _tilesX, _tilesY, _yOffset, 
                _image, _isSkill, _soundName, callback));

            //( 給予目標一個圖示，告知角色紅色為debuff，綠色為buff)
            gfc.code_effect_creater.initAlertBuffAtTarget(target_count, All_Targets_Final_Pos);
            //( * 此時才真正加給角色數值的資料，畫面上的所有數值改變都是在這裡 )
            gfc.health_bar_control.initChange(_is_down_side_team[target_count], _target_pos[target_count], _health[target_count]);

        }

        //看是不是所有敵方隊伍都死了
        gfc.health_bar_control.checkAllSelfTeamDead();

        // ( * 更新角色身上的icon，以便讓玩家知道目前角色的buff狀況 )
        gfc.buff_display_control.UpdateState();

        //共用演出面個點移回原來position
        gameObject.AddComponent<MoveToTarget>().init(_EndPos[_EndPos.Length -1], originalPos,
            callback, false, false, false);
        // The return starts from the last _EndPos entry and gets 0.7 s scaled before the cut-in is
        // released, whereas NormalMeleeAttack releases before moving back.
        yield return new WaitForSeconds (0.7f * BattleMaster.TimeScale);

        // 釋放技能CutIn
        if (_isSkill) {
            yield return StartCoroutine (gfc.skill_performence.release (gameObject.name));
        }

        // 釋放技能後，停個0.5秒，再轉下一個動作
        yield return new WaitForSeconds (0.5f * BattleMaster.TimeScale);

        // Optional parent callback, skipped when null.
        if (_callback_to_parent != null) {
            _callback_to_parent ();
        }
        Destroy(this);
    }

    /// <summary>
    /// Empty handler passed to each helper that takes a completion action; the timed waits drive
    /// the sequence.
    /// </summary>
    private void callback() {

    }
}
