using System.Collections.Generic;
using Xunit;

public class ExpTests
{
	[Fact]
	public void ALevelStartsAtItsThresholdAndTheLastLevelShowsAFullBar()
	{
		DataMaster.EXP_CHARACTER_LIST = new int[] { 0, 100, 300 };
		Assert.Equal(1, new ExpCharacter(99).GetLevel());
		ExpCharacter second = new ExpCharacter(150);
		Assert.Equal(2, second.GetLevel());
		Assert.Equal("50", second.GetRequireEXPinString(false));
		Assert.Equal("200", second.GetReqTotalEXPinString(false));
		Assert.Equal("25%", second.GetCurrPercentageExp());
		ExpCharacter last = new ExpCharacter(5000);
		Assert.Equal(3, last.GetLevel());
		Assert.Equal(1f, last.GetCurrFloatExp());

		// A pet's curve: level L starts at maxExp * ((L - 1) / (maxLv - 1)) ^ pow.
		Assert.Equal(2, new ExpPet(2500, 10000, 3, 2).GetLevel());
		Assert.Equal(3, new ExpPet(10000, 10000, 3, 2).GetLevel());

		DataMaster.VIP_REQUIRED_LIST = new List<int> { 0, 100, 500 };
		VipCalculate vip = new VipCalculate(0);
		vip.setVipCalculate("300");
		Assert.Equal(2, vip.GetLevel());
		Assert.Equal(200, vip.GetRequirePaid());
		Assert.Equal(400, vip.GetReqTotalPaid());
	}
}
