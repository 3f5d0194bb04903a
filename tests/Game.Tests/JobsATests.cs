using System;
using Xunit;

[Collection("client")]
public class JobsATests
{
	readonly ClientFixture c;

	public JobsATests(ClientFixture c)
	{
		this.c = c;
	}

	[Fact]
	public void SelectRoleEntersGame()
	{
		c.EnterGame();
		Assert.Equal(Control.STATUS_GAMELOOP, Control.gameStatus);
	}
}
