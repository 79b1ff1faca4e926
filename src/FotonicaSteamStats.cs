using ManagedSteam;
using MMSteamworks;

/// <summary>
/// The game's statistics and achievements on Steam: one place that names the Steam stats.
/// </summary>
public static class FotonicaSteamStats
{
	public static void UnlockAchievement(string name)
	{
		SteamInterface.Stats.SetAchievement(name);
		SteamInterface.Stats.StoreStats();
	}

	/// <summary>How many achievements are unlocked.</summary>
	public static void SetComplete(int count)
	{
		SteamInterface.Stats.SetStat("complete", count);
		SteamInterface.Stats.StoreStats();
	}

	public static void AddFallen(int count)
	{
		Add("fallen", count);
	}

	public static void AddFacciate(int count)
	{
		Add("facciate", count);
	}

	static void Add(string stat, int count)
	{
		int value;
		SteamInterface.Stats.GetStat(stat, out value);
		SteamInterface.Stats.SetStat(stat, value + count);
		SteamInterface.Stats.StoreStats();
	}
}
