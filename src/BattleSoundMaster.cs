using UnityEngine;

/// <summary>
/// The battle's sounds: the music on this object's AudioSource, which setMute silences, and the
/// effects, each a child of BattleMaster.SoundPanel made from BattleSoundSeed that plays once at the
/// effects' volume and is destroyed when it is over.
/// </summary>
public class BattleSoundMaster : MonoBehaviour {

	public AudioClip battle_bgm_boss_clip;
	public AudioClip battle_start_clip;
	public AudioClip battle_win_clip;
	public AudioClip battle_lose_clip;
	public AudioClip battle_normal_circle_bomb;
	public AudioClip battle_default_buff;
	public AudioClip battle_default_debuff;
	public AudioClip battle_normal_fist_01;
	public AudioClip battle_normal_fist_02;
	public AudioClip battle_normal_fist_03;
	public AudioClip battle_normal_fist_04;
	public AudioClip battle_skill_start;
	public AudioClip battle_normal_fe_launch;

	// Looked up on each call: BattleMaster.Start may call in before this script's Start.
	private AudioSource bgm {
		get { return GetComponent<AudioSource>(); }
	}

	public void setMute(bool mute){
		bgm.mute = mute;
	}

	/// <summary>The music's name, or an empty string when none is set.</summary>
	public string getCurrAudioClip(){
		return bgm.clip == null ? string.Empty : bgm.clip.name;
	}

	public bool checkIsNoAudioClip(){
		return bgm.clip == null;
	}

	/// <summary>Plays the music from its start; null stops it.</summary>
	public void setAudioClip(AudioClip clip, bool loop){
		bgm.Stop();
		bgm.clip = clip;
		bgm.loop = loop;
		if(clip != null){
			bgm.Play();
		}
	}

	public void genNguiSound(AudioClip clip){
		if(clip == null){
			return;
		}
		BattleMaster gfc = GameObject.Find("GameFlowControl").GetComponent<BattleMaster>();
		GameObject sound = NGUITools.AddChild(gfc.SoundPanel, gfc.BattleSoundSeed);
		sound.GetComponent<UIPlaySound>().audioClip = clip;
		AudioSource source = sound.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = NGUITools.soundVolume;
		source.Play();
		sound.AddComponent<BattleUseSoundDestory>().init(Mathf.CeilToInt(clip.length));
	}
}
