using UnityEngine;

/// <summary>
/// The story dialogue of a battle, from the file b_script/&lt;stage number&gt;: for wave N (from 1)
/// the lines "[wN_begin]" shown before it and "[wN_end]" after it, where "[wN_end_&lt;result&gt;]"
/// (win, cwin, cdraw or lose) takes the place of "[wN_end]" for that result. A line is six fields:
/// left picture; right picture; side (L, R or A); name; content; sound. A wave without lines, or a
/// stage without a file, has no dialogue.
/// </summary>
public class BattleScriptRetrieve : MonoBehaviour {

	private int CONTENT_SIZE = 6;

	public void LoadBattleScript(string stageNum, bool win, string detailResult){
		string content = LoadWWWUtility.loadIntenalDoc("b_script/" + stageNum, true);
		if(content == null){
			return;
		}
		content = content.Trim().Replace("\r\n", string.Empty);

		for(int i = 0; i < BattleMaster.data.getBattleProcessLength(); i++){
			string wave = "w" + (i + 1);
			string end = SplitUtility.isTagExist(content, wave + "_end_" + detailResult) ? wave + "_end_" + detailResult : wave + "_end";
			if(!SplitUtility.isTagExist(content, wave + "_begin") && !SplitUtility.isTagExist(content, end)){
				continue;
			}
			BattleAllScript scripts = new BattleAllScript();
			foreach(BattleScript line in retrieveLines(content, wave + "_begin")){
				scripts.addBattleBeginScripts(line);
			}
			foreach(BattleScript line in retrieveLines(content, end)){
				scripts.addBattleEndScripts(line);
			}
			BattleMaster.data.getBattleProcess(i).setBattleAllScript(scripts);
		}
	}

	private System.Collections.Generic.List<BattleScript> retrieveLines(string content, string tag){
		System.Collections.Generic.List<BattleScript> lines = new System.Collections.Generic.List<BattleScript>();
		if(SplitUtility.isTagExist(content, tag)){
			string[] f = SplitUtility.GetStringListFrom(content, tag);
			for(int i = 0; i + CONTENT_SIZE <= f.Length; i += CONTENT_SIZE){
				lines.Add(new BattleScript(f[i], f[i + 1], f[i + 2], f[i + 3], f[i + 4], f[i + 5]));
			}
		}
		return lines;
	}
}
