/// <summary>
/// The values of the run being played; the score is the one TotalScore keeps.
/// </summary>
public static class Valori
{
	/// <summary>Dots collected.</summary>
	public static int bonusPoints;

	/// <summary>Distance run, in misura units.</summary>
	public static int distanza;

	public static float maxSpeed;

	/// <summary>World units to a distance unit.</summary>
	public static float misura = 1f;

	public static int punteggio
	{
		get { return TotalScore.score; }
		set { TotalScore.score = value; }
	}
}
