/*
 * Shows a two-column team health panel for a fight. SetData supplies both rosters, and Action
 * copies current and maximum hit points from live scene units into those rosters at most once per
 * second. Draw then renders each member as a grid cell whose fill bar is proportional to remaining
 * hit points. The lists are held by reference, so Action writes straight into the caller's
 * BattlePlayer objects. One lazily created instance holds the titles, the lists and both label
 * styles.
 */
using UnityEngine;
using System.Collections.Generic;
public class GuildFightGUI
{
	List<BattlePlayer> self_team;
	List<BattlePlayer> enemy_team;
	string self_title = S._("我方成员");
	string enemy_title = S._("敌方成员");

	/// <summary>
	/// Starts at 0, so the first Action does nothing until Time.time reaches one second.
	/// </summary>
	float last_collect_time;

	GUIStyle style1;
	GUIStyle style2;

	private GuildFightGUI()
	{
		// Colours are given as 0–255 channel values and scaled by a into Unity's 0–1 range; style1
		// is near-white for names and style2 is red for the fallen label.
		var a = 1f/255f;
		style1 = new GUIStyle();
		style1.font = CommonFont.commonFont;
		style1.fontSize = (int)( Utils.scaleX * 10);
		style1.alignment = TextAnchor.MiddleCenter;
		style1.wordWrap = true;
		style1.normal.textColor = new Color(244f*a, 244f*a, 244f*a);

		style2 = new GUIStyle();
		style2.font = CommonFont.commonFont;
		style2.fontSize = (int)( Utils.scaleX * 10);
		style2.alignment = TextAnchor.MiddleCenter;
		style2.wordWrap = true;
		style2.normal.textColor = new Color(226f *a, 0f *a, 0f *a);
	}

	static GuildFightGUI instance = null;
	public static GuildFightGUI Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new GuildFightGUI();
			}
			return instance;
		}
	}
	/// <summary>
	/// A null title keeps the current one, which starts as the localized default, so a title set
	/// once persists through later calls that omit it.
	/// </summary>
	public void SetData(List<BattlePlayer> self_team, List<BattlePlayer> enemy_team, string self_title = null, string enemy_title = null)
	{
		this.self_team = self_team;
		this.enemy_team = enemy_team;
		if(self_title != null)
		{
			this.self_title = self_title;
		}
		if(enemy_title != null)
		{
			this.enemy_title = enemy_title;
		}
	}
	public void Open()
	{
	}
	public void Close()
	{
	}
	public void Action()
	{
		// Throttles the lookups to one pass per second, since each member needs a scene query.
		if ( Time.time - last_collect_time < 1)
			return;
		if (self_team != null) {
			for (int i = 0, l = self_team.Count; i < l; ++i) {
				var unit = ComponentEngine.DomeSceneCore.Instance.GetUnitByKeyid (self_team [i].id);
				// A member with no matching unit keeps its previous hp and full_hp values.
				if (unit) {
					self_team [i].hp = unit.CombatPart.iCurrHp;	
					self_team [i].full_hp = unit.CombatPart.iMaxHp;	
				}
			}
		}
		if (enemy_team != null) {
			for (int i = 0, l = enemy_team.Count; i < l; ++i) {
				var unit = ComponentEngine.DomeSceneCore.Instance.GetUnitByKeyid (enemy_team [i].id);
				if (unit) {
					enemy_team [i].hp = unit.CombatPart.iCurrHp;	
					enemy_team [i].full_hp = unit.CombatPart.iMaxHp;	
				}
			}
		}
		last_collect_time = Time.time;
	}
	public void Draw()
	{
		Graphics.DrawTextureWithPixBorder( Control.fightGUI.leftRects[47] ,  Control.fightGUI.leftTextures[31], 10);
		Graphics.DrawTextureWithPixBorder( Control.fightGUI.rightRects[19] ,  Control.fightGUI.leftTextures[31], 10);

		MyGUI.Label ( Control.fightGUI.leftRects[48],  self_title, CommonText.str22middleStyles[4]);
		MyGUI.Label ( Control.fightGUI.rightRects[20],  enemy_title, CommonText.str22middleStyles[7]);

		if (self_team != null) {
			for (int i = 0, l = self_team.Count; i < l; ++i) {
				// Cells fill a three-column grid stepped by leftRects[50]; for example, i = 4
				// gives column 4 % 3 = 1 and row (4 - 1) / 3 = 1.
				Rect rect = new Rect ( Control.fightGUI.leftRects[49].x + i % 3 *  Control.fightGUI.leftRects[50].width,  Control.fightGUI.leftRects[49].y + (i - i%3) / 3 *  Control.fightGUI.leftRects[50].height, Control.fightGUI.leftRects[49].width,  Control.fightGUI.leftRects[49].height);
				GUI.DrawTexture ( rect,  Control.fightGUI.leftTextures[32]);
				if(self_team[i].full_hp > 0)
				{
					// The group clips the full-size fill texture to hp/full_hp of the cell width;
					// hp 30 of 120 on an 80-wide cell shows 20 pixels.
					GUI.BeginGroup(new Rect(rect.x, rect.y, rect.width*self_team[i].hp/self_team[i].full_hp, rect.height));
					GUI.DrawTexture ( new Rect(0,0,rect.width, rect.height),  Control.fightGUI.leftTextures[44]);
					GUI.EndGroup();
					if(self_team[i].hp > 0)
					{
						MyGUI.Label ( rect,  self_team[i].name, style1);
					}
					else
					{
						MyGUI.Label (rect,  S._("阵亡"), style2);
					}
				}
				else
				{
					// With full_hp at zero or below, no ratio is computed; the bar is drawn full
					// and the name is always shown.
					GUI.DrawTexture ( rect,  Control.fightGUI.leftTextures[44]);
					GUI.Label ( rect,  self_team[i].name, style1);
				}
			}
		}
		if (enemy_team != null) {
			for (int i = 0, l = enemy_team.Count; i < l; ++i) {
				// Enemy cells start from rightRects[21] but reuse the same leftRects[50] spacing
				// as the own-team grid.
				Rect rect = new Rect ( Control.fightGUI.rightRects[21].x + i % 3 *  Control.fightGUI.leftRects[50].width,  Control.fightGUI.rightRects[21].y + (i - i%3) / 3 *  Control.fightGUI.leftRects[50].height, Control.fightGUI.rightRects[21].width,  Control.fightGUI.rightRects[21].height);
				GUI.DrawTexture ( rect,  Control.fightGUI.leftTextures[32]);
				if(enemy_team[i].full_hp > 0)
				{
					GUI.BeginGroup(new Rect(rect.x, rect.y, rect.width*enemy_team[i].hp/enemy_team[i].full_hp, rect.height));
					GUI.DrawTexture ( new Rect(0,0,rect.width, rect.height),  Control.fightGUI.leftTextures[45]);
					GUI.EndGroup();
					if(enemy_team[i].hp > 0)
					{
						MyGUI.Label ( rect,  enemy_team[i].name, style1);
					}
					else
					{
						MyGUI.Label (rect,  S._("阵亡"), style2);
					}
				}
				else
				{
					GUI.DrawTexture ( rect,  Control.fightGUI.leftTextures[45]);
					GUI.Label ( rect,  enemy_team[i].name, style1);
				}
			}
		}

	}
}
