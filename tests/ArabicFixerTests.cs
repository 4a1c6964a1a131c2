using ArabicSupport;
using Xunit;

public class ArabicFixerTests
{
	[Fact]
	public void JoinsArabicLettersRightToLeftAndLeavesLatinTextAlone()
	{
		// سلام: seen initial (FEB3), lam-alef final (FEFC), meem isolated (FEE1), read right to left.
		Assert.Equal("\uFEE1\uFEFC\uFEB3", ArabicFixer.Fix("\u0633\u0644\u0627\u0645"));
		Assert.Equal("Get 50 Gems", ArabicFixer.Fix("Get 50 Gems"));
	}
}
