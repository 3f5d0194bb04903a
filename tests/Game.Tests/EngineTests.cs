/*
 * Runs the engine's scene core outside the game to check frame syncs, hit effects on a unit, the
 * interval tree and the formula calculator. Each test gets a fresh core and a monster unit with id
 * 7, the role every sync here targets. Syncs are appended, then Tick runs the core and moves the
 * client frame on, so a sync lands only once the frame counter reaches its frame. Dispose frees
 * the core's data after every test.
 */
using System;
using System.Collections.Generic;
using ComponentEngine;
using UnityEngine;
using Xunit;

// A scene core takes the engine's statics (DomeSceneCore.Instance, its FightManager) from the game's scene: these
// tests run out of the game, so the next game entry builds its own scene again.
[Collection("client")]
public class EngineTests : IDisposable
{
	readonly DomeSceneCore scene;
	readonly DomeUnitCore unit;

	public EngineTests(ClientFixture c)
	{
		c.ToLogin();
		scene = new DomeSceneCore(false);
		// Id 7 is the role that Bonus and HitWith address, so their syncs find this unit.
		unit = DomeUnitBuilder.BuildUnit(7, 0, EUnitType.EMonster, 2, new GameObject("unit7"), 0);
	}

	public void Dispose()
	{
		scene.FreeData();
	}

	/// <summary>
	/// A '+' bonus of attack to unit 7, due at the given frame; every bonus shares refid 1.
	/// </summary>
	static FrameAppendBonusSync Bonus(uint frame, int value)
	{
		FrameAppendBonusSync sync = new FrameAppendBonusSync(7, frame);
		sync.iBonusRefid = 1;
		sync.attrName = EnumAttrType.iAttack;
		sync.iBonusValue = value;
		sync.bonusType = '+';
		return sync;
	}

	// Ticks as SceneManager.FixedUpdate does: the core's tick, then the next frame.
	void Tick()
	{
		scene.FixedUpdate();
		scene.iCurrSelfFrameNumber++;
	}

	[Fact]
	public void FrameSyncWaitsForItsFrameSoALaterFrameAppliesAfterAnEarlierOne()
	{
		// Frame 3: the first tick applies the frame-3 bonus (20), the server frame jumps to 5, the
		// highest appended, and the frame-5 bonus waits two ticks; it leaves the addition at 50,
		// not 70.
		scene.iCurrSelfFrameNumber = 3;
		scene.AppendFrameAction(new List<FrameSync> { Bonus(5, 50), Bonus(3, 20) });

		Tick();
		Assert.Equal(20, unit.CombatPart.AttrAdditions[EnumAttrType.iAttack]);
		Assert.Equal(5, scene.iCurrServerFrameNumber);
		Tick();
		Assert.Equal(20, unit.CombatPart.AttrAdditions[EnumAttrType.iAttack]);
		Tick();
		Assert.Equal(50, unit.CombatPart.AttrAdditions[EnumAttrType.iAttack]);
		// Once all of unit 7's syncs have run, its entry is gone.
		Assert.False(scene.allFramEvents.ContainsKey(7));
	}

	[Fact]
	public void FrameSyncForAUnitNotInTheSceneAsksForItAndIsDropped()
	{
		int asked = 0;
		// Records the role id the core could not find.
		scene.notFoundRoleDelegate = id => asked = id;
		FrameAppendBonusSync sync = Bonus(0, 10);
		sync.iRole = 99;
		scene.AppendFrameAction(new List<FrameSync> { sync });

		Tick();
		Assert.Equal(99, asked);
		Assert.False(scene.allFramEvents.ContainsKey(99));
	}

	// An effect of a hit, read as SkillManager reads effect data, attached by the hit-effect sync.
	void HitWith(string elem_class, string elem_data)
	{
		BaseElem elem = (BaseElem)SkillManager.ReadElem(elem_class, elem_data);
		Hit hit = new Hit();
		hit.elems.Add(elem);
		FrameHitSync.HitEffect effect = new FrameHitSync.HitEffect();
		effect.iRole = 7;
		effect.iElemBaseId = elem.baseid;
		// Due at the current frame, so the next Tick applies it.
		scene.AppendFrameAction(new List<FrameSync> { new FrameHitEffectSync(7, (uint)scene.iCurrSelfFrameNumber, effect, hit) });
		Tick();
	}

	/// <summary>
	/// From the rows: a slow of 30 takes 5000 to 3500, a speed-up of 20 takes it to 6000, a buff's
	/// formula 2*(10+5) adds 30 to 100, and hurt-deepen 100 lowers 300 to 200.
	/// </summary>
	[Theory]
	[InlineData("SlowDownElem", EnumAttrType.fMoveSpeed, 5000, "30", 3500)]
	[InlineData("SpeedUpElem", EnumAttrType.fMoveSpeed, 5000, "20", 6000)]
	[InlineData("BuffElem", EnumAttrType.iAttack, 100, "2*(10+5)", 130)]
	[InlineData("HurtDeepenElem", EnumAttrType.fHarmRedRate, 300, "100", 200)]
	public void BuffChangesItsAttributeWhileItLastsAndRestoresItAfter(string elem_class, EnumAttrType attr, int before, string value, int during)
	{
		unit.CombatPart.SetAttribute(attr, before);
		HitWith(elem_class, "{\"baseid\":11,\"duration\":1,\"value\":\"" + value + "\"}");
		Assert.Equal(during, unit.CombatPart.GetAttribute(attr));

		// A one-second duration outlasts 0.6 s but not 1.2 s, after which the elem is removed and
		// the value restored.
		unit.CombatPart.UpdateElems(0.6f);
		Assert.Equal(during, unit.CombatPart.GetAttribute(attr));
		unit.CombatPart.UpdateElems(0.6f);
		Assert.Equal(before, unit.CombatPart.GetAttribute(attr));
		Assert.Empty(unit.CombatPart.Elems);
	}

	[Theory]
	[InlineData("", 2450, 2)]
	[InlineData(",\"squeeze_group\":1", 3500, 1)]
	[InlineData(",\"respect_group\":1", 3500, 1)]
	public void SecondSlowStacksReplacesOrIsRefusedByItsGroup(string group, int speed, int count)
	{
		unit.CombatPart.fMoveSpeed = 5000;
		HitWith("SlowDownElem", "{\"baseid\":11,\"duration\":1,\"value\":\"30\"" + group + "}");
		HitWith("SlowDownElem", "{\"baseid\":11,\"duration\":1,\"value\":\"30\"" + group + "}");

		Assert.Equal(speed, unit.CombatPart.fMoveSpeed);
		Assert.Equal(count, unit.CombatPart.Elems.Count);
		unit.CombatPart.UpdateElems(1.1f);
		Assert.Equal(5000, unit.CombatPart.fMoveSpeed);
	}

	[Fact]
	public void StunHoldsItsFramesEdgesIncludedAndEndsWithItsDuration()
	{
		// Stun from frame 10 for one second covers frames 10 to 20, both ends included, with state
		// bit 8192.
		scene.iCurrSelfFrameNumber = 10;
		HitWith("StunElem", "{\"baseid\":12,\"duration\":1}");

		Assert.Equal(0u, unit.GetAffairState(9));
		Assert.Equal(8192u, unit.GetAffairState(10));
		Assert.Equal(8192u, unit.GetAffairState(20));
		Assert.Equal(0u, unit.GetAffairState(21));
		// Once the stun's time has run out, it no longer holds even frames inside its old span.
		unit.CombatPart.UpdateElems(1.1f);
		Assert.Equal(0u, unit.GetAffairState(15));
	}

	[Theory]
	[InlineData(0u, 9u, false)]
	[InlineData(0u, 10u, true)]
	[InlineData(20u, uint.MaxValue, true)]
	[InlineData(21u, uint.MaxValue, false)]
	[InlineData(12u, 13u, true)]
	[InlineData(5u, 25u, true)]
	public void IntervalLookupIncludesBothEdges(uint start, uint end, bool found)
	{
		IntervalTree<uint, string> tree = new IntervalTree<uint, string>();
		tree.Add(30, 40, "later");
		tree.Add(10, 20, "span");
		tree.Add(0, 5, "earlier");

		var hits = tree.GetIntervalsOverlappingWith(new Interval<uint>(start, end));
		Assert.Equal(found, hits.Exists(kv => kv.Value == "span"));
	}

	/// <summary>
	/// ^ binds right to left and above unary minus (2^3^2 = 512, -2^2 = -4); % shares * and /
	/// precedence, and - and / bind left to right.
	/// </summary>
	[Theory]
	[InlineData("1+2*3", 7f)]
	[InlineData("(1+2)*3", 9f)]
	[InlineData("10-4-3", 3f)]
	[InlineData("8/4/2", 1f)]
	[InlineData("7%4*2", 6f)]
	[InlineData("2^3^2", 512f)]
	[InlineData("2*3^2", 18f)]
	[InlineData("-2^2", -4f)]
	[InlineData("2^-1", 0.5f)]
	[InlineData("-(1+2)*-2", 6f)]
	[InlineData("max(1+1, 3)*min(2,abs(-5))", 6f)]
	[InlineData("floor(2.5)+ceil(0.25)", 3f)]
	public void FormulaFollowsPrecedence(string formula, float value)
	{
		Assert.Equal(value, (float)FightManager.CalculatorValue(formula, null, null, null, null));
	}

	[Fact]
	public void FormulaReadsAttackerAndTargetAttributes()
	{
		DomeUnitCore target = DomeUnitBuilder.BuildUnit(8, 0, EUnitType.EMonster, 2, new GameObject("unit8"), 0);
		unit.CombatPart.iAttack = 200;
		unit.iLevel = 3;
		target.CombatPart.iDefense = 100;

		// a. reads the attacker and t. the target: 200 × 1.5 − 100 + 3 = 203.
		Assert.Equal(203f, (float)FightManager.CalculatorValue("a.iAttack*1.5-t.iDefense+a.iLevel", unit, target, null, null));
	}

	[Theory]
	[InlineData("1+")]
	[InlineData("(1+2")]
	[InlineData("1+2)")]
	[InlineData("2 3")]
	[InlineData("max(1)")]
	public void MalformedFormulaIsRefused(string formula)
	{
		// Asked twice, to show the same malformed formula is refused again on a repeated call.
		Assert.Throws<FormatException>(() => FightManager.CalculatorValue(formula, null, null, null, null));
		Assert.Throws<FormatException>(() => FightManager.CalculatorValue(formula, null, null, null, null));
	}
}
