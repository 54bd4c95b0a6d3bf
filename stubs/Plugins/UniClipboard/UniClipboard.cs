// Stand-in for the UniClipboard plug-in: the clipboard text is kept in memory.
public static class UniClipboard
{
	static string s_Text = string.Empty;

	public static void SetText(string text) { s_Text = text ?? string.Empty; }
	public static string GetText() { return s_Text; }
}
