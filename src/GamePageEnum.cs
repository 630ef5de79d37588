public class GamePageEnum
{
	public enum indexElem
	{
		/// <summary>
		/// The summon (draw result) level, not a page: Application level 3, SceneFlowManager's
		/// s_drawPage.
		/// </summary>
		Summon = (int)SceneFlowManager.stageNum.s_drawPage,
		// Main page numbers: MainPageUseButtonAction checks 11 for the pool tabs and 12 for the
		// draw buttons; MainPageIEnumAction checks 22 for the equipment upgrade page.
		Draw = 11,
		DrawDetail = 12,
		EquipLevelUp = 22
	}
}
