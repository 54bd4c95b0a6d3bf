/// <summary>
/// Kinds of object pool in CSMemoryPoolManager, one pool per value.
/// </summary>
public enum MemoryPoolType
{
}
