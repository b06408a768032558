namespace EduUtils.Gui
{
	// Imported by the JogoProssiga games, nothing of it used.
	internal static class Imported
	{
	}
}
