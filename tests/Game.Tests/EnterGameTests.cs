using System;
using Xunit;

// Account (password, e-mail, real name), roles, log out, and the world (move, fight, NPC,
// gather, tasks, guide).
[Collection("client")]
public class EnterGameTests
{
	readonly ClientFixture c;

	public EnterGameTests(ClientFixture c)
	{
		this.c = c;
		c.CloseTips();
	}

	[Fact]
	public void SelectRoleEntersGame()
	{
		c.ToLogin();
		c.EnterGame();
		Assert.Equal(Control.STATUS_GAMELOOP, Control.gameStatus);
		Assert.Equal("Hero", PlayerManager.player.strName);
		Assert.Equal(1001, SceneManager.sceneCore.iBaseId);
		Assert.True(c.Drawn("50/100"));
	}

	// Each scene brings its own main camera: in the town it follows the player and nothing throws.
	[Fact]
	public void EnteringTownCameraFollowsPlayer()
	{
		c.ToLogin();
		var log = new System.IO.StringWriter();
		var stderr = Console.Error;
		Console.SetError(log);
		try
		{
			c.EnterGame();
		}
		finally
		{
			Console.SetError(stderr);
		}
		UnityEngine.Vector3 look = PlayerManager.playerGameObject.transform.position + UnityEngine.Vector3.up;
		Assert.Equal(Control.sceneManager.mainCameraScript.GetDist(), UnityEngine.Vector3.Distance(UnityEngine.Camera.main.transform.position, look), 2);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// ti_kaifang.dat opens the guild at level 20: the level-10 player's guild button (the HUD menu's) only tells when.
	[Fact]
	public void LockedSystemTellsItsOpeningLevel()
	{
		c.EnterGame();
		c.ClickHud(976, 512, true);
		Assert.True(c.Drawn("20级开放！"));
	}

	// Ends back at the connected login screen, where the fixture starts.
	[Fact]
	public void KickedOutConfirmsAndReturnsToLogin()
	{
		c.EnterGame();
		c.Reply(ClientFixture.Msg(MessageHandler.S2C_LOGOUT, (short)3));
		Assert.True(c.Drawn("您已被踢下线！"));
		c.Click("确定");
		c.Expect(MessageHandler.C2S_LOGOUT);
		Assert.Equal(Control.STATUS_LOGIN, Control.gameStatus);
		Assert.NotNull(Control.guiManager.FindGUI((int)GUIDefine.USERLOGINGUI));
		c.Connect();
	}
}
