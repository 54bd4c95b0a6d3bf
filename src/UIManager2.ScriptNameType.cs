public abstract partial class UIManager2
{
	/// <summary>
	/// How NGUIUpdator applies a control's content: StringName is label text, ImageName a sprite
	/// name, TextureName a texture path, None leaves the control as it is.
	/// </summary>
	public enum ScriptNameType
	{
		None,
		StringName,
		ImageName,
		TextureName,
	}
}
