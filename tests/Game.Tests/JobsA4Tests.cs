using ComponentEngine;
using UnityEngine;
using Xunit;

// Job 15: NPC talk and story.
[Collection("client")]
public class JobsA4Tests
{
	readonly ClientFixture c;

	public JobsA4Tests(ClientFixture c)
	{
		this.c = c;
		c.CloseTips();
	}

	// A talk task (guide "1,npc,story") on an NPC born beside the player (its model loaded): its bubble
	// (SCENE_NPC_TALK, ti_npc_xianhua) shows over its head; a click plays story 9001 in GameStoryGUI;
	// the last tap reports the talk (1422), and the server's sync of the finished event hands in the task.
	[Fact]
	public void Job15NpcTalkTaskPlaysStoryAndReportsTalk()
	{
		c.EnterGame();
		c.Reply(ClientFixture.Msg(Protocol.TASK_INIT, (short)0, (short)5, (short)0, (short)5, (short)0, (short)100, (short)0, (short)1,
			302, "村长的嘱托", (byte)1, (byte)1, (byte)0, (byte)1, 2, (byte)0, (short)1, (short)99, (short)-1, -1, (short)1, (short)0, "", (short)0,
			(short)0, (short)1, (short)1, (byte)1, "1,100101,9001", "与村长对话", (short)0, "1", (short)0, "0", (short)0));
		// Art is not shipped: the downloaded model is a bare character and the task flag a bare mesh.
		Resource.GetPrefab("mission_flag").AddComponent<MeshRenderer>();
		var model = new GameObject("npc");
		model.AddComponent<CharacterController>();
		model.AddComponent<Animation>();
		new MilitaryBornSync { iRealId = 901, iBaseId = 100101, strName = "村长", bigType = EUnitType.ENpc, talk = "", function = "-1",
			func_flags = "-1", bornPos = PlayerManager.playerPos.CurrPosition }.OnCharacterLoad(model);
		c.Reply(ClientFixture.Msg(Protocol.SCENE_NPC_TALK, 100101, 1));
		Assert.True(c.Drawn("最近村外的狼越来越多了。"));
		model.GetComponent<NPCState>().ClickNpc();
		c.Frames(2);
		Assert.True(c.Drawn("村长") && c.Drawn("Hero，村外的狼群又来了，拜托你去看看。"));
		c.Click("点击继续");
		Assert.True(c.Drawn("交给我吧。"));
		c.Click("点击继续");
		Message m = c.Expect(1422);
		Assert.Equal(new[] { 302, 1, 1 }, new[] { m.GetInt(), m.GetByte(), m.GetByte() });
		Assert.Null(Control.guiManager.FindGUI(61));
		c.Reply(ClientFixture.Msg(Protocol.TASK_STATUS, (short)0), ClientFixture.Msg(Protocol.TASK_STATUS_SYNC, (short)0, 302, (short)1, (byte)1, (byte)2, ""));
		Assert.Equal(302, c.Expect(1424).GetInt());
		c.Reply(ClientFixture.Msg(Protocol.TASK_COMPLETE, (short)-1)); // answered, so no request stays pending
		// The HUD swallows taps for 0.5 s after a talk closes: let that pass for the tests that follow.
		for (int i = 0; GameStoryGUI.isJustCloseNPCTalkGUI && i < 100; i++)
		{
			System.Threading.Thread.Sleep(10);
			c.Frames(1);
		}
	}
}
