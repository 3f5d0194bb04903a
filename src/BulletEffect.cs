/// <summary>
/// Plain data record that pairs up to three Effect entries with a float probability each and two
/// affect values each. It also carries the caster's actor type, role, hurt cap, crit ratio, and the
/// min/max crit and hurt ranges.
/// </summary>
public class BulletEffect
{
	public Effect firEffect;

	public Effect secEffect;

	public Effect thrEffect;

	public float fFirEffectPro;

	public float fSecEffectPro;

	public float fThrEffectPro;

	public float fFirEffectFirAffectValue;

	public float fFirEffectSecAffectValue;

	public float fSecEffectFirAffectValue;

	public float fSecEffectSecAffectValue;

	public float fThrEffectFirAffectValue;

	public float fThrEffectSecAffectValue;

	public EActorType castType;

	public int iCastRole;

	public int iMaxHurt;

	public float fCastCritRatio;

	public float fCastMinCritRange;

	public float fCastMaxCritRange;

	public float fCastMinHurtRange;

	public float fCastMaxHurtRange;

	public byte skillType;
}
