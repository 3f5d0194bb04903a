using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// A message floating up over a unit's head. States: 3 waits to be placed, 1 shows, 2 is over.
	/// DrawComponent places it (CalculatePos), steps it (Action) and draws it in screen space.
	/// </summary>
	public abstract class PromptMsg
	{
		const float LIFE = 1.5f;                // 显示时长(秒)
		const float FADE = 0.5f;                // 最后渐隐时长

		public int state = 3;
		public EMsgType msgType = EMsgType.ENormal;
		protected Rect rect;
		float fStartTime;

		protected float Age
		{
			get { return Time.time - fStartTime; }
		}

		public float Bottom
		{
			get { return rect.yMax; }
		}

		/// <summary>
		/// Lifts the message by the given pixels, making room for a newer one below it.
		/// </summary>
		public float PosY
		{
			set { rect.y -= value; }
		}

		/// <summary>
		/// Starts the message centred just under the unit's hp bar. A message with nothing to show
		/// ends at once.
		/// </summary>
		public Rect CalculatePos(Rect nameRect, float hpHeight)
		{
			Vector2 size = Size();
			if (size.x <= 0)
			{
				state = 2;
				return rect;
			}
			rect = new Rect(nameRect.center.x - size.x * 0.5f, nameRect.yMax + hpHeight, size.x, size.y);
			fStartTime = Time.time;
			state = 1;
			return rect;
		}

		public int Action()
		{
			if (state == 1)
			{
				if (Age >= LIFE)
					state = 2;
				else
					rect.y -= 40f * Utils.scaleY * Time.deltaTime;
			}
			return state;
		}

		public void Draw()
		{
			if (state != 1)
				return;
			Color old = GUI.color;
			GUI.color = new Color(old.r, old.g, old.b, old.a * Mathf.Clamp01((LIFE - Age) / FADE));
			DrawMsg();
			GUI.color = old;
		}

		protected abstract Vector2 Size();

		protected abstract void DrawMsg();
	}

	/// <summary>
	/// A line of text, e.g. "能量不足" or a pickup.
	/// </summary>
	public class NormalPromptMsg : PromptMsg
	{
		internal static GUIStyle style = new GUIStyle { fontSize = 22, alignment = TextAnchor.MiddleCenter };
		string text;
		Color color;

		public NormalPromptMsg(string text) : this(text, Color.yellow)
		{
		}

		public NormalPromptMsg(string text, Color color)
		{
			this.text = text;
			this.color = color;
		}

		protected override Vector2 Size()
		{
			return string.IsNullOrEmpty(text) ? Vector2.zero : style.CalcSize(new GUIContent(text));
		}

		protected override void DrawMsg()
		{
			DrawComponent.DrawLabel(text, rect, color, style);
		}
	}

	/// <summary>
	/// A damage or heal number drawn with the fight digit sprites. Its colour follows the attacker:
	/// the local player's hits yellow, monsters' red, other units' white, heals green; a crit takes
	/// the crit sprites. A hurt of -1 is a dodge. showSign puts the sprite set's extra glyph
	/// (heal or crit mark) before the number, pop makes it start twice as big.
	/// </summary>
	public class CombatPromptMsg : PromptMsg
	{
		const float POP = 0.2f;                 // 放大回落时长
		int value;
		ECombatColor color;
		bool showSign;
		bool pop;

		public CombatPromptMsg(DomeUnitCore attacker, int value, bool isHurt, bool isCrit = false, bool showSign = true, bool pop = true)
		{
			msgType = EMsgType.ECombat;
			this.value = Mathf.Abs(value);
			this.showSign = showSign;
			this.pop = pop;
			if (!isHurt)
				color = ECombatColor.EGreen;
			else if (value == -1)
				color = ECombatColor.EDodge;
			else
			{
				if (attacker != null && attacker.iRealId == DomeSceneCore.Instance.LocalPlayerId)
					color = ECombatColor.EYellow;
				else if (attacker == null || attacker.uType == EUnitType.EMonster)
					color = ECombatColor.ERed;
				else
					color = ECombatColor.EWhite;
				if (isCrit)
					color += 10;
			}
		}

		Texture2D[] Numbers()
		{
			switch (color)
			{
				case ECombatColor.ERed: return CommonTexture2.NumberStyleDamage;
				case ECombatColor.ECritRed: return CommonTexture2.NumberStyleCritDamage;
				case ECombatColor.EYellow: return CommonTexture2.NumberStyleSHit;
				case ECombatColor.ECritYellow: return CommonTexture2.NumberStyleSCritHit;
				case ECombatColor.EWhite: return CommonTexture2.NumberStyleFHit;
				case ECombatColor.ECritWhite: return CommonTexture2.NumberStyleFCritHit;
				default: return CommonTexture2.NumberStyleCure;
			}
		}

		protected override Vector2 Size()
		{
			if (color == ECombatColor.EDodge)
				return NormalPromptMsg.style.CalcSize(new GUIContent(S._("闪避")));
			Texture2D[] tex = Numbers();
			if (tex == null || tex[0] == null)
				return Vector2.zero;
			return new Vector2(tex[0].width * Utils.imageScaleX * value.ToString().Length, tex[0].height * Utils.imageScaleY);
		}

		protected override void DrawMsg()
		{
			if (color == ECombatColor.EDodge)
			{
				DrawComponent.DrawLabel(S._("闪避"), rect, Color.white, NormalPromptMsg.style);
				return;
			}
			Texture2D[] tex = Numbers();
			float scale = pop ? Mathf.Lerp(2f, 1f, Age / POP) : 1f;
			float x = rect.center.x;
			float y = rect.center.y;
			if (showSign && tex.Length > 10 && tex[10] != null)
			{
				// The glyph sits just left of the digits, which are centred on x.
				float digits = tex[0].width * scale * Utils.imageScaleX * value.ToString().Length;
				Graphics.DrawNumber(-1, x - (digits + tex[10].width * scale * Utils.imageScaleX) * 0.5f, y, scale, tex);
			}
			Graphics.DrawNumber(value, x, y, scale, tex);
		}
	}

	/// <summary>
	/// A unit's speech over its name, shown for a while.
	/// </summary>
	public class MsgBubble
	{
		static GUIStyle style = new GUIStyle { fontSize = 20, wordWrap = true, alignment = TextAnchor.LowerCenter };
		string content;
		Color color;
		float fRemainTime;

		public void InitAttr(string content, Color color, float remain_time)
		{
			this.content = content;
			this.color = color;
			fRemainTime = remain_time;
		}

		public void Action()
		{
			if (fRemainTime > 0)
				fRemainTime -= Time.deltaTime;
		}

		public void Draw(Rect nameRect)
		{
			if (fRemainTime <= 0 || string.IsNullOrEmpty(content))
				return;
			float width = 200f * Utils.scaleX;
			float height = style.CalcHeight(new GUIContent(content), width);
			DrawComponent.DrawLabel(content, new Rect(nameRect.center.x - width * 0.5f, nameRect.y - height, width, height), color, style);
		}
	}

	/// <summary>
	/// The local player's combo counter on the fight HUD: the combo picture with the count's digits
	/// ending at the digit rect's right edge. A rising count pops the digits.
	/// </summary>
	public class BattleNumberMsg
	{
		Rect numberRect;
		Rect bgRect;
		Texture2D tex;
		int value;
		float fScale = 1f;

		public BattleNumberMsg(Rect numberRect, Rect bgRect, Texture2D tex)
		{
			this.numberRect = numberRect;
			this.bgRect = bgRect;
			this.tex = tex;
		}

		public void ModifyValue(int value)
		{
			if (value > this.value)
				fScale = 1.5f;
			this.value = value;
		}

		public void Action()
		{
			if (fScale > 1f)
				fScale = Mathf.Max(1f, fScale - 2.5f * Time.deltaTime);
		}

		public void Draw()
		{
			if (value <= 0)
				return;
			if (tex != null)
				GUI.DrawTexture(bgRect, tex);
			Graphics.DrawBattleNumber(value, fScale, numberRect.xMax, numberRect.y, numberRect.width, numberRect.height, CommonTexture2.NumberStyle5);
		}

		/// <summary>
		/// The picture belongs to FightGUI, which unloads it; the counter only lets go of it.
		/// </summary>
		public void Free()
		{
			tex = null;
			value = 0;
		}
	}
}
