/// <summary>
/// A ti_visual row: the effect, its sound (played with fSoundProbability) and camera shock.
/// </summary>
public class EffectBundle
{
	public VisualEffect visual;
	public SoundEffect sound;
	public ShockEffect shock;
	public float fSoundProbability;
}
