namespace ComponentEngine
{
	/// <summary>
	/// Called with the helper of the bullet being emitted.
	/// </summary>
	public delegate void EmitBulletDelegate(BulletHelper bullet_helper);

	/// <summary>
	/// A bullet being emitted or hitting, as handed to the fight callbacks.
	/// </summary>
	public class BulletHelper
	{
	}
}
