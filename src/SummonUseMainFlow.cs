using UnityEngine;

/// <summary>
/// The draw result page (level 3): the pets and equipment of the draw just made, read from
/// DataMaster.DrawData, shown one at a time. After the last one the main page is loaded again with
/// the detail the draw page left after its tab ("12_category_pool_typeid", which reopens the pool),
/// or with none after the tutorial's first draw.
/// </summary>
public class SummonUseMainFlow : MonoBehaviour {

	public GameObject ResultPanel;

	private DrawPetData drawData = new DrawPetData();
	private string returnDetail = string.Empty;
	private int shown;
	private bool leaving;

	void Start () {
		// "<tab>" or "<tab>;<detail for the main page>"
		string[] detail = SplitUtility.SplitString(Master.sfm.getStageExtraDetail());
		if(detail.Length > 1){
			returnDetail = detail[1];
		}
		retrieveDrawData(SplitUtility.GetStringFrom(DataMaster.DrawData, "data"));
		shown = 0;
		showResult();
	}

	/// <summary>
	/// [draw_pets] holds a [pet_data] record for each pet and [draw_equips] an [equip] record for each
	/// piece of equipment, records joined by the default symbol.
	/// </summary>
	private void retrieveDrawData(string content){
		if(SplitUtility.isTagExist(content, "draw_pets")){
			foreach(string pet in SplitUtility.SplitStringByDefaultSymbol(SplitUtility.GetStringFrom(content, "draw_pets"))){
				string[] pd = SplitUtility.GetStringListFrom(pet, "pet_data");
				drawData.addPetData(new DrawPetRecord(pd[0], pd[1], pd[2], pd[3], pd[4], pd[5], pd[6], pd[7], pd[8], pd[9], pd[10], pd[11],
					pd[12], pd[13], pd[14], pd[15], pd[16], pd[17], pd[18], pd[19], pd[20], pd[21], pd[22], pd[23], pd[24]));
			}
		}
		if(SplitUtility.isTagExist(content, "draw_equips")){
			foreach(string eq in SplitUtility.SplitStringByDefaultSymbol(SplitUtility.GetStringFrom(content, "draw_equips"))){
				string[] e = SplitUtility.GetStringListFrom(eq, "equip");
				drawData.addEQData(new DrawEQRecord(e[0], e[1], e[2], e[3], e[4], e[5], e[6], e[7], e[8], e[9], e[10], e[11], e[12], e[13], e[14]));
			}
		}
	}

	/// <summary>The pets first, then the equipment.</summary>
	private void showResult(){
		if(shown < drawData.getPetDataLength()){
			DrawPetRecord pet = drawData.getPetData(shown);
			showRecord("char/" + pet.getPetID(), pet.getPetName(), pet.getFrameName());
		}else if(shown - drawData.getPetDataLength() < drawData.getEQDataLength()){
			DrawEQRecord eq = drawData.getEQData(shown - drawData.getPetDataLength());
			showRecord("icon_equipment/" + eq.getEquipID(), eq.getEquipName(), eq.getFrameName());
		}
	}

	private void showRecord(string pic, string name, string frame){
		ResultPanel.transform.Find("NameLabel").GetComponent<UILabel>().text = name;
		ResultPanel.transform.Find("FrameSprite").GetComponent<UISprite>().spriteName = frame;
		ResultPanel.transform.Find("CountLabel").GetComponent<UILabel>().text = (shown + 1) + " / " + DataMaster.DrawTimes;
		StartCoroutine(LoadWWWUtility.loadImg(pic, ResultPanel.transform.Find("Texture").GetComponent<UITexture>()));
	}

	/// <summary>The next result; after the last, back to the main page.</summary>
	public void NextBtnClick(){
		if(shown + 1 < drawData.getPetDataLength() + drawData.getEQDataLength()){
			shown++;
			showResult();
		}else if(!leaving){
			leaving = true;
			Master.sfm.setRequestLevel((int)SceneFlowManager.stageNum.s_mainPage, returnDetail);
			Master.sfm.gotoNextScene();
		}
	}
}
