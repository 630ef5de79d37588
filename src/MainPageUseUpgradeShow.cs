/*
 * Fills the pet upgrade page for the pet selected through the team screen: feed slot icons, name,
 * portrait, race and element sprites, stat labels, rarity stars and an experience bar. The five
 * feed slots are held in parallel public arrays that assignDataToPage reads. It sums the
 * experience of the occupied slots and passes that total, with the pet's current and maximum
 * experience, to the bar's animation. resetPetID empties the slots by writing the "0" marker that
 * assignDataToPage treats as unused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPageUseUpgradeShow : MonoBehaviour
{		
		public MainPageUseMainFlow gfc;
		public GameObject targetPanel1;
	
		public GameObject RaceTexture;
		public GameObject ElementTexture;
		public GameObject CharTexture;
		public GameObject[] FeedPetPic = new GameObject[5];
		public GameObject StarGrid;
		public GameObject star;
		public UILabel NameLabel;
		public UILabel State1Label;
		public UILabel State2Label;
		public int SelectedPet;
		private int WhichPet;

		/// <summary>
		/// Parallel five-slot arrays indexed like FeedPetPic; a PetID of "0" marks an empty slot,
		/// and PetType picks item icons when true or hero icons when false.
		/// </summary>
		public string[] PetID = new string[]{"0", "0", "0", "0", "0"};
		public string[] PetUuid = new string[]{"0", "0", "0", "0", "0"};
		public int[] PetFeedExp = new int[5];
		public bool[] PetType = new bool[5];

		public string SelectedPetUuid = "0";
		public UILabel StateLabel;
		public UILabel ConfirmBtn;


		void Start ()
		{
				gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();

				StateLabel.text = LanguageSetting.getString ("UpgradePanel_StateLabel");
				ConfirmBtn.text = LanguageSetting.getString ("UpgradePanel_ConfirmBtn");
		}
	
		/// <summary>
		/// Only IDs and UUIDs are reset; old PetFeedExp and PetType values have no effect because
		/// assignDataToPage skips slots whose ID is "0".
		/// </summary>
		public void resetPetID ()
		{
				for (int i = 0; i < PetID.Length; i++) {
						PetID [i] = "0";
						PetUuid [i] = "0";
				}
				SelectedPetUuid = "0";
		}

		public void assignDataToPage ()
		{
				int totalExp = 0;

				// Example: if only slots 0 and 2 are filled, with 100 and 250 exp, totalExp is 350
				// and is passed to the progress bar below.
				for (int i = 0; i < FeedPetPic.Length; i++) {
						if (PetID [i] == "0") {
								FeedPetPic [i].GetComponent<UITexture> ().mainTexture = null;
						} else {
								Debug.Log (PetID [i]);
								if (PetType [i]) {
										StartCoroutine (loadImgItem (PetID [i], FeedPetPic [i]));
								} else {
										StartCoroutine (loadImgCharIcon (PetID [i], FeedPetPic [i]));
								}
								totalExp = totalExp + PetFeedExp [i];
						}
				}

				// The pet index is looked up in the team screen's GenWhichPet array at its
				// ShowWhichPet position.
				WhichPet = gfc.mputs.GenWhichPet [gfc.mputs.ShowWhichPet];
				SelectedPetUuid = gfc.class_pd.getPetDetail (WhichPet).getPetUuid ();

				NameLabel.text = gfc.class_pd.getPetDetail (WhichPet).getPetName ();
				
				StartCoroutine (loadImgChar (gfc.class_pd.getPetDetail (WhichPet).getPetID (), CharTexture));
		
				// Values other than the listed cases leave the previous sprite in place, here and
				// in the element switch.
				switch (gfc.class_pd.getPetDetail (WhichPet).getPetRace ()) {
				case "1":
						RaceTexture.GetComponent<UISprite> ().spriteName = "race_1";
						break;
				case "2":
						RaceTexture.GetComponent<UISprite> ().spriteName = "race_2";
						break;
				case "3":
						RaceTexture.GetComponent<UISprite> ().spriteName = "race_3";
						break;
				}
				switch (gfc.class_pd.getPetDetail (WhichPet).getPetElement ()) {
				case "1":
						ElementTexture.GetComponent<UISprite> ().spriteName = "element_1";
						break;
				case "2":
						ElementTexture.GetComponent<UISprite> ().spriteName = "element_2";
						break;
				case "3":
						ElementTexture.GetComponent<UISprite> ().spriteName = "element_3";
						break;
				case "4":
						ElementTexture.GetComponent<UISprite> ().spriteName = "element_4";
						break;
				case "5":
						ElementTexture.GetComponent<UISprite> ().spriteName = "element_5";
						break;
				case "6":
						ElementTexture.GetComponent<UISprite> ().spriteName = "element_6";
						break;
				}

				State1Label.text = (gfc.class_pd.getPetDetail (WhichPet).getPetLv () + "\n" + gfc.class_pd.getPetDetail (WhichPet).getTotalATK () + "\n" + gfc.class_pd.getPetDetail (WhichPet).getTotalDEF () + "\n" + gfc.class_pd.getPetDetail (WhichPet).getTotalSpeed ());
				State2Label.text = (gfc.class_pd.getPetDetail (WhichPet).getTotalHP () + "\n" + gfc.class_pd.getPetDetail (WhichPet).getTotalMATK () + "\n" + gfc.class_pd.getPetDetail (WhichPet).getTotalMDEF () + "\n" + gfc.class_pd.getPetDetail (WhichPet).getTotalCriticalFactor () + "%");

				int star_rare = int.Parse(gfc.class_pd.getPetDetail (WhichPet).getPetRare ());
				// Stars are rebuilt only when the rarity differs from the grid's current child
				// count.
				if (star_rare != StarGrid.transform.childCount) {
						StartCoroutine (GenStar (star_rare));
						// GenStar runs synchronously up to its first yield, so the copies are made
						// while the template is active; the template is hidden only after that.
						star.SetActive (false);
				}

				gfc.UpgradePanel.transform.Find ("Scroll View/Progress Bar").GetComponent<ExpGlowEffect> ().init (
			int.Parse (gfc.class_pd.getPetDetail (WhichPet).getPetExp ()),
			totalExp,
			int.Parse (gfc.class_pd.getPetDetail (WhichPet).getPetMaximumExp ()),
			int.Parse (gfc.class_pd.getPetDetail (WhichPet).getPetMaxLV ()),
			float.Parse (gfc.class_pd.getPetDetail (WhichPet).getPetLVPow ())
		);
				gfc.UpgradePanel.transform.Find ("Scroll View/Progress Bar").GetComponent<ExpGlowEffect> ().startAnim ();

		}

		/// <summary>
		/// Destroy is deferred to the end of the frame, so childCount stays stable during the
		/// removal loop; waiting one frame before Reposition lets the grid lay out only the new
		/// stars.
		/// </summary>
		public IEnumerator GenStar(int starnum ){
			int child = 0;
			while (child < StarGrid.transform.childCount) {
				Destroy (StarGrid.transform.GetChild (child).gameObject);
				child++;
			}
			
			star.SetActive (true);
			int i = 0;
			
			while (i < starnum) {
				NGUITools.AddChild (StarGrid, star);
				i = i + 1;
			}
			
			yield return null;
			StarGrid.GetComponent<UIGrid> ().Reposition ();
			
		}

		private IEnumerator loadImgCharIcon (string ID, GameObject tmp)
		{
				yield return StartCoroutine (LoadWWWUtility.loadImg ("icon_hero/" + ID, tmp.GetComponent<UITexture> ()));				
		}

		private IEnumerator loadImgChar (string ID, GameObject tmp)
		{
				yield return StartCoroutine (LoadWWWUtility.loadImg ("char/" + ID, tmp.GetComponent<UITexture> ()));				
		}

		private IEnumerator loadImgItem (string ID, GameObject tmp)
		{
				yield return StartCoroutine (LoadWWWUtility.loadImg ("icon_item/" + ID, tmp.GetComponent<UITexture> ()));			
		}
}
