/// <summary>
/// Main page numbers (PageHandleMaster.pageState) that are named in the code; the rest are used as
/// literals.
/// </summary>
public enum PAGE_CONTROL_TAG
{
	// MainPageUseButtonAction checks these numbers for the bottom bar and the shop tabs.
	PAGE_SYSTEM = 2,
	PAGE_SHOP = 3,
	PAGE_TEAM = 8,
	// The team page keeps its centred pet's labels current on these pages too, the team's pages
	// that act on the centred pet: the pet list that exchanges it (17), the equipment list that
	// equips it (18), its upgrade page (19) and the plan-team page that adjusts the team (24).
	PAGE_PETDETAIL_EXC = 17,
	PAGE_PETDETAIL_EQP = 18,
	PAGE_PETDETAIL = 19,
	PAGE_PETDETAIL_ADJ = 24
}
