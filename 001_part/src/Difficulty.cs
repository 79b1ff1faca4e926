/// <summary>
/// The difficulty the one-button menu picked.
/// </summary>
public static class Difficulty
{
	public static int difficulty;
}
