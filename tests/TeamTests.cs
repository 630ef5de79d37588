/*
 * Tests of the team page and the lists it opens: member detail, adding a pet, formation, changing
 * and upgrading equipment, feeding and evolving. ToTeam seeds the account, opens page 8, and runs
 * 70 frames before any label is read. ToList runs a handler and waits for the given list page, and
 * Named finds a list row by its name label. After each saving action, the tests wait for page 8
 * again and rerun the 70 frames before checking the rebuilt page.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TeamTests
{
	const string List = "ListPanel/Scroll View/Grid";

	static GameServer.Account ToTeam(string name, System.Action<GameServer.Account> change = null)
	{
		GameServer.Account account = Game.ToPage(name, change, "BaseTeamBtnClick", 8);
		// Every check of the team page waits these 70 frames after the page opens.
		Game.Run("frames 70");
		return account;
	}

	/// <summary>Runs the handler and waits for the list page it opens, built.</summary>
	static void ToList(string handler, int page)
	{
		Game.Run("call MainPageUseButtonAction." + handler);
		// Waiting for checkNoSituation along with the page means no panel is still open when the
		// 10 frames start.
		Game.Until(() => Game.Pages.pageState == page && Game.Pages.checkNoSituation());
		Game.Run("frames 10");
	}

	/// <summary>The list row whose name label is the text.</summary>
	static string Named(string text)
	{
		// First returns the first row whose label matches; a missing name throws and fails the
		// test.
		return List + "/" + Game.Rows(List).First(row => Game.Text(List + "/" + row + "/NameLabel") == text);
	}

	[Fact]
	public void AMembersDetailShowsItsStatsAndCloses()
	{
		GameServer.Account account = ToTeam("Looker");
		Game.Run("call MainPageUseButtonAction.PetDetailBtn TeamPanel/IconPanel/Scroll View/Grid/HeroButton_0", "frames 5");
		Assert.True(Game.Flow.PetDetailPanel.activeSelf);
		Assert.Equal("Swordsman", Game.Flow.mpupdu.NameLabel.text);
		Assert.StartsWith("Slash", Game.Flow.mpupdu.SkillLabel.text);
		Game.Run("call MainPageUseButtonAction.PetDetailCloseBtn", "frames 1");
		Assert.False(Game.Flow.PetDetailPanel.activeSelf);
	}

	[Fact]
	public void APetFromTheListJoinsTheTeamAndAMemberCantBeChosenAgain()
	{
		GameServer.Account account = ToTeam("Recruiter", a => a.Pets.Add(new GameServer.OwnedPet { Uuid = "p4", Species = "00004" }));
		ToList("AddNewMemberBtn", 17);
		// The Swordsman is already in the team, so its change button is hidden.
		Assert.False(Play.Find(Named("Swordsman") + "/ChangePet_btn").activeSelf);
		Assert.Equal("Team saved", Game.Answered("call MainPageUseButtonAction.PetChangeBtn " + Named("Priest")));
		// The team's pet list is one slot per position, and the new pet p4 lands at index 3, the
		// fourth slot.
		Assert.Equal(new[] { "p4" }, Server.Saved(account.ID).Teams[0].Pets.Skip(3).Take(1));
		Game.Until(() => Game.Pages.pageState == 8 && Game.Pages.checkNoSituation());
		Game.Run("frames 70");
		// Four non-"0" IDs mean four members after the rebuild.
		Assert.Equal(4, Game.Flow.mputs.TeamPetID.Count(id => id != "0"));
	}

	[Fact]
	public void TheFormationMovesMembersBetweenSlots()
	{
		GameServer.Account account = ToTeam("Planner");
		Game.Run("call MainPageUseButtonAction.PlanTeamBtn", "frames 5");
		Assert.Equal(24, Game.Pages.pageState);
		// Pool member 2 goes to slot 0 and pool member 0 goes to slot 4.
		Game.Run("drag PlanTeamPanel/Pool/TeamMember_2 PlanTeamPanel/Slot0", "drag PlanTeamPanel/Pool/TeamMember_0 PlanTeamPanel/Slot4", "frames 2");
		Assert.StartsWith("Mage", Game.Text("PlanTeamPanel/SlotLabel0"));
		Assert.Equal("Team saved", Game.Answered("call MainPageUseButtonAction.PlanTeamOkBtn"));
		GameServer.Account saved = Server.Saved(account.ID);
		// Six slots, with "0" for empty. Worked: Pets[2] is in slot 0, Pets[0] is in slot 4, and
		// everything else is empty.
		Assert.Equal(new[] { account.Pets[2].Uuid, "0", "0", "0", account.Pets[0].Uuid, "0" }, saved.Teams[0].Pets);

		Game.Until(() => Game.Pages.pageState == 8 && Game.Pages.checkNoSituation());
		Game.Run("frames 70", "call MainPageUseButtonAction.PlanTeamBtn", "frames 5");
		// Opened again, the pool lays the team's two members side by side.
		Assert.Equal(new[] { 0f, 200f }, Game.Rows("PlanTeamPanel/Pool").Select(row => Play.Find("PlanTeamPanel/Pool/" + row).transform.localPosition.x));
	}

	[Fact]
	public void ChangingEquipmentChangesThePetsStats()
	{
		GameServer.Account account = ToTeam("Smith");
		string before = Game.Text("TeamPanel/HPLabel");
		ToList("OpenEQListBtn TeamPanel/EQ_2", 18);
		Assert.Equal("Equipment changed", Game.Answered("call MainPageUseButtonAction.PetChangeEQBtn " + Named("Leather Armour")));
		// The Leather Armour, kind 00002, is now owned by the first pet.
		Assert.Equal(account.Pets[0].Uuid, Server.Saved(account.ID).Equipment.Single(e => e.Kind == "00002").Owner);
		Game.Until(() => Game.Pages.pageState == 8 && Game.Pages.checkNoSituation());
		Game.Run("frames 70");
		// Only a changed HP label is required, not a particular value.
		Assert.NotEqual(before, Game.Text("TeamPanel/HPLabel"));
	}

	[Fact]
	public void FeedingAPetGivesItTheFedPetsExperience()
	{
		GameServer.Account account = ToTeam("Feeder", a =>
		{
			a.Pets.Add(new GameServer.OwnedPet { Uuid = "food", Species = "00004" });
			a.Pets.Add(new GameServer.OwnedPet { Uuid = "dummy", Species = "00008" });
		});
		Game.Run("call MainPageUseButtonAction.PetUpgradeBtn", "frames 5");
		Assert.Equal(19, Game.Pages.pageState);
		ToList("PetDataUpgradeBtn UpgradePanel/Scroll View/FeedBoard/FeedPet_0", 20);
		// The Training Dummy is at maximum level, so its label reads "LV:Max".
		Assert.Equal("LV:Max", Game.Text(Named("Training Dummy") + "/LVLabel"));
		Game.Run("call MainPageUseButtonAction.PetChangeBtn " + Named("Priest"), "frames 5");
		Assert.Equal(19, Game.Pages.pageState);
		Assert.Equal("Upgrade done", Game.Answered("call MainPageUseButtonAction.UpgradeBtnClick"));
		GameServer.Account saved = Server.Saved(account.ID);
		Assert.Null(saved.Pet("food"));
		// The fed pet "food" is removed and the first pet gains 100 experience.
		Assert.Equal(100, saved.Pets[0].Exp);
	}

	[Fact]
	public void EvolvingAPetTakesTheListedItemsAndMoneyAndIsRefusedWithoutThem()
	{
		// 3 of item 00050 are given but none of 00003, so the first evolve attempt is refused.
		GameServer.Account account = ToTeam("Breeder", a => a.Give("00050", 3));
		ToList("PetEvolveDataBtn", 25);
		Assert.Equal("Sword Master", Game.Text(List + "/" + Game.Rows(List).Single() + "/NameLabel"));
		Game.Run("call MainPageUseButtonAction.PetEvolveBtn " + List + "/" + Game.Rows(List).Single(), "frames 5");
		Assert.Equal(23, Game.Pages.pageState);
		Assert.Equal("Not enough items", Game.Answered("call MainPageUseButtonAction.PetEvolveOkBtn"));
		Server.Edit(account.ID, a => a.Give("00003", 1));
		Assert.Equal("Evolved!", Game.Answered("call MainPageUseButtonAction.PetEvolveOkBtn"));
		GameServer.Account saved = Server.Saved(account.ID);
		Assert.Equal("00006", saved.Pets[0].Species);
		// Evolving turns the first pet into species 00006 and costs 500 silver.
		Assert.Equal(account.MoneySilver - 500, saved.MoneySilver);
		// Both listed items are used up.
		Assert.DoesNotContain(saved.Items, i => i.Count > 0 && (i.Id == "00050" || i.Id == "00003"));
		Game.Until(() => Game.Pages.pageState == 8 && Game.Pages.checkNoSituation());
		Game.Run("frames 70");
		Assert.Equal("Sword Master", Game.Text("TeamPanel/NameLabel"));
	}

	[Fact]
	public void UpgradingEquipmentRaisesItsLevelAndIsRefusedWithoutTheMoney()
	{
		// With 150 silver, the first upgrade leaves 50, as checked at the end, and the second
		// upgrade is refused.
		GameServer.Account account = ToTeam("Forger", a => a.MoneySilver = 150);
		ToList("OpenEQListBtn TeamPanel/EQ_1", 18);
		Game.Run("call MainPageUseButtonAction.EQUpgradePageBtn " + Named("Iron Sword"));
		Game.Until(() => Game.Pages.pageState == 22 && Game.Pages.checkNoSituation());
		// The state label starts with the equipment's level, here 1 before upgrading.
		Assert.StartsWith("1", Game.Flow.mpuequgs.State1Label.text);
		Game.Answered("call MainPageUseButtonAction.EQUpgradeBtn");
		Assert.Equal(2, Server.Saved(account.ID).Equipment.Single(e => e.Kind == "00001").Level);
		Assert.StartsWith("2", Game.Flow.mpuequgs.State1Label.text);
		Assert.Equal("Not enough silver", Game.Answered("call MainPageUseButtonAction.EQUpgradeBtn"));
		Assert.Equal(50, Server.Saved(account.ID).MoneySilver);
	}
}
