/*
 * Updates a hero's health bar and the shared health record, and fades out and removes heroes whose
 * health reaches zero; it can also turn the background gray once no active self-team hero has
 * health left.
 */
using UnityEngine;
using System.Linq;

public class BattleUseHealthBarControl : MonoBehaviour {

	BattleMaster gfc;


	// Use this for initialization
	void Start () {
		gfc = gameObject.GetComponent<BattleMaster>();
	}

	public void initChange(bool self_team , int Pos, float health_left)
	{
		Transform target;

		// Looks up a child named like "Hero_SELF_2" or "Hero_ENEMY_0" under the hero panel.
		target = gfc.HeroPanel.transform.Find("Hero_" + (self_team ? "SELF" : "ENEMY") + "_" + Pos);

		changeProcess(target, health_left);
		gfc.health_monitor.changeHpMonitor( self_team , Pos , health_left );

		if( health_left <= 0 )
		{
			addDeadEffect(target.gameObject);
		}
	}

	public void initChange(string name , float health_left)
	{
		Transform target;
		
		target = gfc.HeroPanel.transform.Find(name);
		
		changeProcess(target, health_left);
		
		// Team and slot come from the name's second and third underscore-separated parts; any team
		// other than "SELF" counts as enemy.
		string[] splitname = SplitUtility.SplitString(target.gameObject.name, "_");
		string team = splitname[1];
		int Pos = int.Parse(splitname[2]);
		gfc.health_monitor.changeHpMonitor( (splitname[1].Equals("SELF") ? true : false ) , int.Parse(splitname[2]) , health_left );

		if( health_left <= 0 )
		{
			addDeadEffect(target.gameObject);
		}
	}

	private void changeProcess(Transform target, float health_left)
	{	
		// The slider shows the lost share, so 0.25 health left sets it to 0.75.
		target.Find("Progress Bar").GetComponent<UISlider>().value = 1.0f - health_left;
	}

	private void addDeadEffect(GameObject target)
	{
		float Alpha = 1f;
		// If a fade is already running, the new one starts from the panel's current alpha instead
		// of 1, and the old tween is removed.
		if(target.GetComponent< TweenAlpha >() != null)
		{
			Alpha = target.GetComponent< UIPanel >().alpha;
			Destroy(target.GetComponent< TweenAlpha >());
		}
		TweenAlpha tw = target.AddComponent< TweenAlpha >();
		tw.delay	= 1f;
		tw.duration	= 1f;
		tw.from		= Alpha;
		tw.to		= 0;
		tw.ignoreTimeScale = false;
		EventDelegate callback = new EventDelegate(this,"releaseTweenEffect");
		tw.onFinished.Add( callback );
		// Filled after adding, so releaseTweenEffect receives this hero and removes it after the
		// one-second delay and one-second fade.
		callback.parameters[0].obj = target;
	}

	public void releaseTweenEffect(GameObject obj)
	{
		gfc.RemoveHero(obj);
	}

	public void checkAllSelfTeamDead()
	{
		bool is_any_teammate_alive = false;

		for(int i = 0 ; i < gfc.health_monitor.HealthSelf.Length ; i++)
		{
			// A slot counts as alive only with health above zero and an active hero.
			if(gfc.health_monitor.HealthSelf[i] > 0 && BattleMaster.data.getSelfHeroList(i).getIsActive())
			{
				is_any_teammate_alive = true;
				break;
			}
		}

		if(!is_any_teammate_alive && gfc.BgPanel.transform.Find("Texture").GetComponent< UITexture >().mainTexture != null)
		{
			GrayScale.process(gfc.BgPanel.transform.Find("Texture").GetComponent< UITexture >().mainTexture as Texture2D);
		}
	}
}
