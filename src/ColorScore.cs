/// <summary>
/// The score colour flash a pickup starts.
/// </summary>
public static class ColorScore
{
	public static bool bonus;
	public static int Color1;
}
