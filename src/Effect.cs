/*
 * Definition record for one effect. It holds an id and name, a type and subtype, and two formula
 * slots that each pair an attribute with a cardinal and a variable value. It also has timing and
 * count values, icon and visual ids, motion values, action ids, and a trigger probability. Clone
 * makes an independent instance by copying each field.
 */
using ComponentEngine;

public class Effect
{
	public int iEffectId;

	public string strName;

	public EEffectType type;

	public byte smallType;

	public short firFormula;

	public EnumAttrType firProperty;

	public float fFirCardinal;

	public float fFirVariable;

	public short secFormula;

	public EnumAttrType secProperty;

	public float fSecCardinal;

	public float fSecVariable;

	public byte mechanic;

	public byte maxTimes;

	public float fInterval;

	public string strIcon;

	public int iLastingVisual;

	public int iStartVisual;

	public int iEndVisual;

	public float fInitVelocity;

	public float fAcceleration;

	public float fMaxDisplacement;

	public int iContinuedAction;

	public int iEndAction;

	public float fTriggerProbability;

	public bool isHasSecAffect;

	/// <summary>
	/// Returns null for null input, otherwise a new Effect with every field assigned from ef. A
	/// field added to Effect must also be added here, or clones keep its default value.
	/// </summary>
	public static Effect Clone(Effect ef)
	{
		if (ef == null)
		{
			return null;
		}
		return new Effect
		{
			strName = ef.strName,
			iEffectId = ef.iEffectId,
			type = ef.type,
			smallType = ef.smallType,
			firFormula = ef.firFormula,
			firProperty = ef.firProperty,
			fFirCardinal = ef.fFirCardinal,
			fFirVariable = ef.fFirVariable,
			secFormula = ef.secFormula,
			secProperty = ef.secProperty,
			fSecCardinal = ef.fSecCardinal,
			fSecVariable = ef.fSecVariable,
			mechanic = ef.mechanic,
			maxTimes = ef.maxTimes,
			fInterval = ef.fInterval,
			strIcon = ef.strIcon,
			iLastingVisual = ef.iLastingVisual,
			iStartVisual = ef.iStartVisual,
			iEndVisual = ef.iEndVisual,
			fInitVelocity = ef.fInitVelocity,
			fAcceleration = ef.fAcceleration,
			fMaxDisplacement = ef.fMaxDisplacement,
			iContinuedAction = ef.iContinuedAction,
			iEndAction = ef.iEndAction,
			fTriggerProbability = ef.fTriggerProbability,
			isHasSecAffect = ef.isHasSecAffect
		};
	}
}
