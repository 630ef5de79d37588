/*
 * Debug keyboard controls for a battle scene, polled every frame through DeBug. On Start it finds
 * the BattleMaster on the GameFlowControl object; most keys then call into that controller or its
 * panels, toggle BattleMaster's static pause and time scale, or replay tweens on a wave split
 * panel. The a key is gated by ready_for_next_step, which it clears and callback sets back.
 */
using UnityEngine;

public class EffectTest : MonoBehaviour {

    public GameObject skill_cut_in_seed, seed;
    public bool ready_for_next_step;
    public BattleMaster gfc;

    public Texture image;
    public Texture flying_image;

    public Texture buff;

    int step = 1;

    public float[] sound;
    public string soundName;
    public byte[] byteSound;

    public GameObject fadePanel;

    public int asdafasg;

	// Use this for initialization
	void Start () {
        ready_for_next_step = true;
        // Needs an object named GameFlowControl carrying a BattleMaster; if none exists
        // GameObject.Find returns null and this line throws.
        gfc = GameObject.Find("GameFlowControl").GetComponent<BattleMaster>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        DeBug();
    }

    void DeBug()
    {

        // GetKey fires every frame while held, so the ready flag limits this to one run until
        // callback is invoked; it is skipped while BattleMaster.Pause is set.
        if (Input.GetKey("a") && ready_for_next_step && !BattleMaster.Pause)
        {
            ready_for_next_step = false;

            // Integer Random.Range excludes the upper bound, so step is 0 or 1 and the side
            // suffixes run 0 to 3, giving labels such as SELF_2.
            step = UnityEngine.Random.Range(0, 2);

            string myside = UnityEngine.Random.Range(0, 2) == 0 ? "SELF" : "ENEMY";
            string oppositeside = myside.Equals("SELF") ? "ENEMY" : "SELF";

            myside += "_" + (myside.Equals("ENEMY") ? UnityEngine.Random.Range(0, 4) : UnityEngine.Random.Range(0, 4));
            oppositeside += "_" + (oppositeside.Equals("ENEMY") ? UnityEngine.Random.Range(0, 4) : UnityEngine.Random.Range(0, 4));
        }

        if (Input.GetKeyDown("b"))
        {
             // Removes any existing WaveSplitPanel(Clone) before adding a fresh copy of fadePanel
             // under UI Root.
             if (GameObject.Find("WaveSplitPanel(Clone)") != null)
             {
                 Destroy(GameObject.Find("WaveSplitPanel(Clone)"));
             }

            GameObject fade = NGUITools.AddChild(GameObject.Find("UI Root"), fadePanel);
            fade.SetActive(true);

            // The loop count comes from the fadePanel template while children are taken from the
            // new copy, so both must have the same children.
            for (int i = 0; i < fadePanel.transform.childCount; i++)
            {
                fade.transform.GetChild(i).GetComponent<TweenPosition>().ResetToBeginning();
                fade.transform.GetChild(i).GetComponent<TweenPosition>().PlayForward();
            }
        }
        if (Input.GetKeyDown("n"))
        {
            if (GameObject.Find("WaveSplitPanel(Clone)") != null)
            {
                GameObject fade = GameObject.Find("WaveSplitPanel(Clone)");
                for (int i = 0; i < fadePanel.transform.childCount; i++)
                {                    
                    // Each child slides from x 0 to x 720 at its current target height while its
                    // color tween fades alpha from 1 to 0.
                    fade.transform.GetChild(i).GetComponent<TweenPosition>().from = 
                        new Vector3(0, fade.transform.GetChild(i).GetComponent<TweenPosition>().to.y);
                    fade.transform.GetChild(i).GetComponent<TweenPosition>().to =
                        new Vector3(720, fade.transform.GetChild(i).GetComponent<TweenPosition>().to.y);

                    // Timing shrinks per child: child 0 gets 0.4 s of duration and delay, child 1
                    // 0.35 s, child 3 0.25 s, so later children start sooner and finish faster.
                    fade.transform.GetChild(i).GetComponent<TweenPosition>().duration = 0.4f - i * 0.05f;
                    fade.transform.GetChild(i).GetComponent<TweenPosition>().delay = 0.4f - i * 0.05f;

                    fade.transform.GetChild(i).GetComponent<TweenPosition>().ResetToBeginning();
                    fade.transform.GetChild(i).GetComponent<TweenPosition>().PlayForward();

                    fade.transform.GetChild(i).GetComponent<TweenColor>().from =
                        new Color(1, 1, 1, 1);
                    fade.transform.GetChild(i).GetComponent<TweenColor>().to =
                        new Color(1, 1, 1, 0);

                    fade.transform.GetChild(i).GetComponent<TweenColor>().duration = 0.4f - i * 0.05f;
                    fade.transform.GetChild(i).GetComponent<TweenColor>().delay = 0.4f - i * 0.05f;

                    fade.transform.GetChild(i).GetComponent<TweenColor>().ResetToBeginning();
                    fade.transform.GetChild(i).GetComponent<TweenColor>().PlayForward();
                }
            }
        }

        if (Input.GetKeyDown("0"))
        {
            // Pause and TimeScale are static on BattleMaster, so these keys affect everything that
            // reads them.
            BattleMaster.Pause = !BattleMaster.Pause;
        }
            if (Input.GetKeyDown("9"))
            {
                gfc.isStart = true;
            }
            if (Input.GetKeyDown("m"))
            {
            }
            if (Input.GetKeyDown("k"))
            {
                BattleMaster.TimeScale = 1;
            }
            if (Input.GetKeyDown("l"))
            {
                BattleMaster.TimeScale = 2;
            }
            if (Input.GetKeyDown("s"))
            {
                gfc.script_panel_control.ScriptPanelControl("battle_begin");
            }
            if (Input.GetKeyDown("3"))
            {
                gfc.cover_panel_control.BattleStartProcess();
            }
            if (Input.GetKeyDown("4"))
            {
                // Keys 4 and 6 step the cover panel's Foreground fill amount by 0.05 per press.
                gfc.CoverPanel.transform.Find("Foreground").GetComponent<UITexture>().fillAmount -= 0.05f;
            }
            if (Input.GetKeyDown("6"))
            {
                gfc.CoverPanel.transform.Find("Foreground").GetComponent<UITexture>().fillAmount += 0.05f;
            }
            if (Input.GetKeyDown("5"))
            {
                gfc.code_assign_form.EnemyApproach();
            }
            
            if (Input.GetKeyDown("v"))
            {
                gfc.code_effect_creater.initHaloCircle(Vector3.zero , 512, Color.green);            
            }
        
    }

    public void fuckSound()
    {
        int child_count = gfc.SoundPanel.transform.childCount;

        // Nothing is logged when SoundPanel has no children; otherwise only the first child's clip
        // is read.
        if(child_count > 0)
        {
            Debug.Log ( "channel: " + gfc.SoundPanel.transform.GetChild(0).GetComponent<UIPlaySound>().audioClip.channels + 
                    " |rate: " + gfc.SoundPanel.transform.GetChild (0).GetComponent<UIPlaySound> ().audioClip.samples +
                        " |freq: " + gfc.SoundPanel.transform.GetChild(0).GetComponent<UIPlaySound>().audioClip.frequency);
        }
    }

    public void callback()
    {
        Debug.Log("callback: ready_for_next_step");
        // Reopens the gate the a key closes so it can run again.
        ready_for_next_step = true;
    }
}
