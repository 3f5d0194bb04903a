namespace ComponentEngine
{
	/// <summary>
	/// Called with the helper of the bullet being emitted.
	/// </summary>
	public delegate void EmitBulletDelegate(BulletHelper bullet_helper);
}
