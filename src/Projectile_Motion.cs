/// <summary>
/// A single motion kind, LINEAR, which has the value 0.
/// </summary>
public enum Projectile_Motion
{
	LINEAR
}
