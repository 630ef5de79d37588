/*
 * Plays a melee attack that visits its targets in order, after the optional cut-in and halo. For
 * each target that is not the attacker, the hero runs to it unless it stands exactly where the
 * previous target did, then tilts and straightens. The hit effect, target icon and health change
 * follow with a short gap. After the loop come the team-dead check, the icon refresh, the cut-in
 * release for skills and a move back to the starting position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NormalMeleeAttack : MonoBehaviour {

	private Vector3 originalPos;

	public IEnumerator init(bool [] _is_down_side_team, int[] _target_pos, float [] _health, Vector3[] _EndPos, 
        bool _isSkill, string _skillSpecialPicName, string _skillName, int _eyePos, BattleHaloEffect bhe,
		float _size, int _spd, int _tilesX, int _tilesY, int _yOffset, string _image, string _soundName, 
        int[] _value, System.Action _callback_to_parent = null, int _displayRow = -1) {
        
        BattleMaster gfc = GameObject.Find("GameFlowControl").GetComponent<BattleMaster>();
        // Recorded before the cut-in moves the hero, and used as the destination of the closing
        // move.
        originalPos = gameObject.transform.localPosition;

        yield return StartCoroutine (gfc.attack_share_script.share_skillCutInBegin (gameObject, 
            _skillSpecialPicName, _skillName, _isSkill, _eyePos, callback));


        yield return StartCoroutine(gfc.attack_share_script.share_haloEffect(_isSkill, bhe));

        //（演出）不是自己要演出這個位移就回來
        for(int target_count=0; target_count < _EndPos.Length; target_count++) {

            //（初始化）若沒有Buff的話不顯示，因為Buff有分優先等級，高的Buff會相消掉低的Buff
            gfc.code_effect_creater.initAlertBuffAtSelf(gameObject.transform.localPosition, target_count);
            //（初始化）找出自己與敵方位置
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
                currActionIsForSelf, target_count, _value [target_count], _image);

            //（演出）若目標為對方，移動到目標點
            if (currActionIsForSelf == false) {

                //（演出公用移動演出）共同用來判斷是不是演是同一個目標
                if(target_count > 0 && (_EndPos[target_count-1].Equals(_EndPos[target_count]) == true)){ //是同個目標
                    //不演出了
                    //繼續跑，不要做演出、不要把人物打到自己
                } else {
                    //跑向目標
                    gameObject.AddComponent<MoveToTarget>().init(gameObject.transform.localPosition, _EndPos[target_count],
                        callback, true, false, false);

                    // Each target on a new spot costs 0.7 s scaled in fixed waits (0.3 run, 0.1
                    // tilt, 0.1, 0.2 gap). A repeat of the exact previous position costs 0.4 s,
                    // and a self target costs 0.3 s, so three targets on new spots take 2.1 s.
                    yield return new WaitForSeconds (0.3f * BattleMaster.TimeScale);
                }

                //（演出）角色傾斜效果
                gameObject.transform.Find ("Texture").gameObject.AddComponent<HeroRotate>().
                    init(Quaternion.Euler (0, 0, ((gameObject.CompareTag("BattleHeroEnemyTeam") == true) ? (-45) : (45)) ), callback);

                //（演出）角色傾斜效果回來
                yield return new WaitForSeconds (0.1f * BattleMaster.TimeScale);
                // The tilt depends on the tag: BattleHeroEnemyTeam leans -45 degrees and any other
                // tag +45. This second HeroRotate sets the texture back to 0 after 0.1 s scaled.
                gameObject.transform.Find ("Texture").gameObject.AddComponent<HeroRotate>().
                    init(Quaternion.Euler (0, 0, 0), callback);
            }

            //（演出）（伺服器動畫計算）第一次演出
            yield return new WaitForSeconds (0.1f * BattleMaster.TimeScale);

            //（演出）各效果動畫 / 扣血動畫、Buff動畫
            StartCoroutine(gfc.attack_share_script.share_processAttackAnim(type, Target_Final_Pos, _value [target_count],
                0.05f /* gap_delay*/, _size, _spd, _tilesX, _tilesY, _yOffset, _image, _isSkill, _soundName, callback));

            //（演出）給予目標一個圖示，告知角色紅色為debuff，綠色為buff)
            gfc.code_effect_creater.initAlertBuffAtTarget(target_count, All_Targets_Final_Pos);

            //（演出）( *此時才真正加給角色數值的資料，畫面上的所有數值改變都是在這裡 )
            gfc.health_bar_control.initChange(_is_down_side_team[target_count], _target_pos[target_count], _health[target_count]);

            //（演出）間隔時間
            yield return new WaitForSeconds (0.2f * BattleMaster.TimeScale);
        }

        //看是不是所有敵方隊伍都死了
        gfc.health_bar_control.checkAllSelfTeamDead();

        // ( *更新角色身上的icon，以便讓玩家知道目前角色的buff狀況 )
        gfc.buff_display_control.UpdateState();

        if (_isSkill) {
            // 在移動回去之前，要先cut in釋放消失
            yield return StartCoroutine (gfc.skill_performence.release (gameObject.name));
        }

        //演出回來怕你原來的位置
        gameObject.AddComponent<MoveToTarget>().init(_EndPos[_EndPos.Length -1], originalPos,
            callback, false, false, false);

        // The return move starts from the last _EndPos entry, so _EndPos must not be empty; this
        // 0.3 s scaled wait covers that move.
        yield return new WaitForSeconds (0.3f * BattleMaster.TimeScale);
        
        // The parent callback is optional here and is skipped when null.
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
