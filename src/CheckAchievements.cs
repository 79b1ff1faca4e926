/*
 * Reads stored progress from PlayerPrefs, tests each achievement's condition against it, and
 * unlocks the ones that are met through FotonicaSteamStats, also marking them in a static array.
 * Check() first builds three boolean tables: per-circuit score thresholds and per-circuit
 * completion flags, each four rows of eight, plus twelve endless-score thresholds. The achievement
 * tests then combine those tables or read single stat keys directly. ResetAllAchievement clears
 * the local array and zeroes every PlayerPrefs key that Check reads, so a Check run right after a
 * reset finds no condition met.
 */
using UnityEngine;

public class CheckAchievements : MonoBehaviour {

	/// <summary>
	/// Each member name must match, exactly and case-sensitively, a string passed to
	/// UnlockAchievement, because that method maps the string back to this enum with Enum.Parse.
	/// ACH_COUNT must stay last, since its value sizes the unlocked array; new achievements go
	/// before it.
	/// </summary>
	public enum ID {
		ACH_UNSPOKENRUNNER,
		ACH_THEGOLDENGUN,
		ACH_LIGHTSPEED,
		
		ACH_KILLERRUN,
		ACH_LASTSTATION,
		ACH_SILENTSAGE,
		ACH_GOLDENSAGE,

		ACH_THEFARMER,

		ACH_RANDOMMIND,
		ACH_LOVEPILLS,
		ACH_AGON,
		
		ACH_TERMINAL,
		ACH_ETERNALMIND,
		
		ACH_IRONFACE,
		ACH_PINKDAISY,
		ACH_WELLDONE,
		ACH_CONTROL,
		ACH_APPRENTICE,
		ACH_MINIMALIST,
		ACH_PERVERSE,

		ACH_COUNT
	}

	//in ID è memorizzato il NOME univoco di ciascun achievement, per ciascuno andrà definita la cosa da verificare dentro a Check()


	public static bool[] unlocked = new bool[(int)ID.ACH_COUNT];		//Comodo sapere se un achievement è stato sbloccato senza dover fare Single_getNamedAchievementValue();

	/// <summary>
	/// Enum.Parse turns the name into its ID value, which is the index into unlocked. A name not in
	/// ID throws before the Steam call is reached. Check calls this every time a condition holds,
	/// whether or not the achievement was already unlocked, because nothing here reads unlocked
	/// first.
	/// </summary>
	static void UnlockAchievement(string name)	{    
		
		unlocked[(int)System.Enum.Parse(typeof(ID), name)] = true;	//Per sapere se sono stati già sbloccati gli achievements
		FotonicaSteamStats.UnlockAchievement(name);	

	}

	//-------------------------------------------------------------------------------------------------------------------------------------

	public static void ResetAllAchievement()	{
		// A new array is assigned rather than the old one being cleared, so any code still holding
		// the previous array keeps its old values.
		unlocked = new bool[(int)ID.ACH_COUNT];  //Returns all elts as false (assumming we never set any to true before.
		
		// Tutorial is reset here, although Check never reads it.
		PlayerPrefs.SetInt("Tutorial", 0);
		// Everything from here down zeroes exactly the keys that Check reads, so a following Check
		// sees all thresholds and flags as unmet.
		PlayerPrefs.SetInt("stat_totalDistance", 0);
		PlayerPrefs.SetInt("stat_bestGold", 0);
		PlayerPrefs.SetFloat("stat_topSpeed", 0f);
		PlayerPrefs.SetInt("nature", 0);
		PlayerPrefs.SetInt("stat_totalDots", 0);
		PlayerPrefs.SetInt("multiComplete", 0);
		PlayerPrefs.SetInt("facciata", 0);

		PlayerPrefs.SetInt("pinkdaisy", 0);
		PlayerPrefs.SetInt("welldone", 0);
		PlayerPrefs.SetInt("control", 0);
		PlayerPrefs.SetInt("apprentice", 0);
		PlayerPrefs.SetInt("minimalist", 0);
		PlayerPrefs.SetInt("perverse", 0);

		// Score keys are a circuit name plus a suffix from -1 to -4, which becomes the row index 0
		// to 3 in Check's readScore table.
		PlayerPrefs.SetInt("scoreCosenz-1", 0);
		PlayerPrefs.SetInt("scoreCavour-1", 0);
		PlayerPrefs.SetInt("scoreCairoli-1", 0);
		PlayerPrefs.SetInt("scoreCarducci-1", 0);
		PlayerPrefs.SetInt("scoreCadorna-1", 0);
		PlayerPrefs.SetInt("scoreMoscova-1", 0);
		PlayerPrefs.SetInt("scoreBandeNere-1", 0);
		PlayerPrefs.SetInt("scoreMemorie-1", 0);

		PlayerPrefs.SetInt("scoreCosenz-2", 0);
		PlayerPrefs.SetInt("scoreCavour-2", 0);
		PlayerPrefs.SetInt("scoreCairoli-2", 0);
		PlayerPrefs.SetInt("scoreCarducci-2", 0);
		PlayerPrefs.SetInt("scoreCadorna-2", 0);
		PlayerPrefs.SetInt("scoreMoscova-2", 0);
		PlayerPrefs.SetInt("scoreBandeNere-2", 0);
		PlayerPrefs.SetInt("scoreMemorie-2", 0);
		
		PlayerPrefs.SetInt("scoreCosenz-3", 0);
		PlayerPrefs.SetInt("scoreCavour-3", 0);
		PlayerPrefs.SetInt("scoreCairoli-3", 0);
		PlayerPrefs.SetInt("scoreCarducci-3", 0);
		PlayerPrefs.SetInt("scoreCadorna-3", 0);
		PlayerPrefs.SetInt("scoreMoscova-3", 0);
		PlayerPrefs.SetInt("scoreBandeNere-3", 0);
		PlayerPrefs.SetInt("scoreMemorie-3", 0);
	
		PlayerPrefs.SetInt("scoreCosenz-4", 0);
		PlayerPrefs.SetInt("scoreCavour-4", 0);
		PlayerPrefs.SetInt("scoreCairoli-4", 0);
		PlayerPrefs.SetInt("scoreCarducci-4", 0);
		PlayerPrefs.SetInt("scoreCadorna-4", 0);
		PlayerPrefs.SetInt("scoreMoscova-4", 0);
		PlayerPrefs.SetInt("scoreBandeNere-4", 0);
		PlayerPrefs.SetInt("scoreMemorie-4", 0);
	
		// Endless keys follow scoreEndlessN-M, with N from 1 to 3 and M from 1 to 4, giving the
		// twelve entries of Check's readEND.
		PlayerPrefs.SetInt("scoreEndless1-1", 0);
		PlayerPrefs.SetInt("scoreEndless1-2", 0);
		PlayerPrefs.SetInt("scoreEndless1-3", 0);
		PlayerPrefs.SetInt("scoreEndless1-4", 0);
		PlayerPrefs.SetInt("scoreEndless2-1", 0);
		PlayerPrefs.SetInt("scoreEndless2-2", 0);
		PlayerPrefs.SetInt("scoreEndless2-3", 0);
		PlayerPrefs.SetInt("scoreEndless2-4", 0);
		PlayerPrefs.SetInt("scoreEndless3-1", 0);
		PlayerPrefs.SetInt("scoreEndless3-2", 0);
		PlayerPrefs.SetInt("scoreEndless3-3", 0);
		PlayerPrefs.SetInt("scoreEndless3-4", 0);
		
		// The circuits are listed in a different order from the score block, which makes no
		// difference here because each key is only set to zero.
		PlayerPrefs.SetInt("completeCosenz-1", 0);
		PlayerPrefs.SetInt("completeCavour-1", 0);
		PlayerPrefs.SetInt("completeMoscova-1", 0);
		PlayerPrefs.SetInt("completeCairoli-1", 0);
		PlayerPrefs.SetInt("completeCarducci-1", 0);
		PlayerPrefs.SetInt("completeBandeNere-1", 0);
		PlayerPrefs.SetInt("completeCadorna-1", 0);
		PlayerPrefs.SetInt("completeMemorie-1", 0);
		
		PlayerPrefs.SetInt("completeCosenz-2", 0);
		PlayerPrefs.SetInt("completeCavour-2", 0);
		PlayerPrefs.SetInt("completeMoscova-2", 0);
		PlayerPrefs.SetInt("completeCairoli-2", 0);
		PlayerPrefs.SetInt("completeCarducci-2", 0);
		PlayerPrefs.SetInt("completeBandeNere-2", 0);
		PlayerPrefs.SetInt("completeCadorna-2", 0);
		PlayerPrefs.SetInt("completeMemorie-2", 0);
		
		PlayerPrefs.SetInt("completeCosenz-3", 0);
		PlayerPrefs.SetInt("completeCavour-3", 0);
		PlayerPrefs.SetInt("completeMoscova-3", 0);
		PlayerPrefs.SetInt("completeCairoli-3", 0);
		PlayerPrefs.SetInt("completeCarducci-3", 0);
		PlayerPrefs.SetInt("completeBandeNere-3", 0);
		PlayerPrefs.SetInt("completeCadorna-3", 0);
		PlayerPrefs.SetInt("completeMemorie-3", 0);
		
		PlayerPrefs.SetInt("completeCosenz-4", 0);
		PlayerPrefs.SetInt("completeCavour-4", 0);
		PlayerPrefs.SetInt("completeMoscova-4", 0);
		PlayerPrefs.SetInt("completeCairoli-4", 0);
		PlayerPrefs.SetInt("completeCarducci-4", 0);
		PlayerPrefs.SetInt("completeBandeNere-4", 0);
		PlayerPrefs.SetInt("completeCadorna-4", 0);
		PlayerPrefs.SetInt("completeMemorie-4", 0);
		
		PlayerPrefs.SetInt("completeEndless1-1", 0);
		PlayerPrefs.SetInt("completeEndless2-1", 0);
		PlayerPrefs.SetInt("completeEndless3-1", 0);
		PlayerPrefs.SetInt("completeEndless1-2", 0);
		PlayerPrefs.SetInt("completeEndless2-2", 0);
		PlayerPrefs.SetInt("completeEndless3-2", 0);
		PlayerPrefs.SetInt("completeEndless1-3", 0);
		PlayerPrefs.SetInt("completeEndless2-3", 0);
		PlayerPrefs.SetInt("completeEndless3-3", 0);
		PlayerPrefs.SetInt("completeEndless1-4", 0);
		PlayerPrefs.SetInt("completeEndless2-4", 0);
		PlayerPrefs.SetInt("completeEndless3-4", 0);
		
	}
	
	//-------------------------------------------------------------------------------------------------------------------------------------

	public static void Check()	{

		// This is the number of circuits in each row. Every inner array of readScore and
		// readCheckpoints must hold exactly this many entries, or the loops below index out of
		// range.
		const int totLevels = 8; //celle
		// readScore[row][circuit] has row 0 to 3 for suffixes -1 to -4 and circuits in the order
		// Cosenz, Cavour, Cairoli, Carducci, Cadorna, Moscova, BandeNere, Memorie. A cell is true
		// when the stored score is at least 10000. A key that was never saved reads as
		// PlayerPrefs' default of 0, so its cell is false.
		bool[][] readScore = new bool[][] {new bool[] {PlayerPrefs.GetInt("scoreCosenz-1") >= 10000,
			PlayerPrefs.GetInt("scoreCavour-1") >= 10000,
			PlayerPrefs.GetInt("scoreCairoli-1") >= 10000,
			PlayerPrefs.GetInt("scoreCarducci-1") >= 10000,
			PlayerPrefs.GetInt("scoreCadorna-1") >= 10000,
			PlayerPrefs.GetInt("scoreMoscova-1") >= 10000,
			PlayerPrefs.GetInt("scoreBandeNere-1") >= 10000,
			PlayerPrefs.GetInt("scoreMemorie-1") >= 10000},
			
			new bool[] {PlayerPrefs.GetInt("scoreCosenz-2") >= 10000,
			PlayerPrefs.GetInt("scoreCavour-2") >= 10000,
			PlayerPrefs.GetInt("scoreCairoli-2") >= 10000,
			PlayerPrefs.GetInt("scoreCarducci-2") >= 10000,
			PlayerPrefs.GetInt("scoreCadorna-2") >= 10000,
			PlayerPrefs.GetInt("scoreMoscova-2") >= 10000,
			PlayerPrefs.GetInt("scoreBandeNere-2") >= 10000,
			PlayerPrefs.GetInt("scoreMemorie-2") >= 10000
			},

			new bool[] {PlayerPrefs.GetInt("scoreCosenz-3") >= 10000,
			PlayerPrefs.GetInt("scoreCavour-3") >= 10000,
			PlayerPrefs.GetInt("scoreCairoli-3") >= 10000,
			PlayerPrefs.GetInt("scoreCarducci-3") >= 10000,
			PlayerPrefs.GetInt("scoreCadorna-3") >= 10000,
			PlayerPrefs.GetInt("scoreMoscova-3") >= 10000,
			PlayerPrefs.GetInt("scoreBandeNere-3") >= 10000,
			PlayerPrefs.GetInt("scoreMemorie-3") >= 10000
			},

			new bool[] {PlayerPrefs.GetInt("scoreCosenz-4") >= 10000,
			PlayerPrefs.GetInt("scoreCavour-4") >= 10000,
			PlayerPrefs.GetInt("scoreCairoli-4") >= 10000,
			PlayerPrefs.GetInt("scoreCarducci-4") >= 10000,
			PlayerPrefs.GetInt("scoreCadorna-4") >= 10000,
			PlayerPrefs.GetInt("scoreMoscova-4") >= 10000,
			PlayerPrefs.GetInt("scoreBandeNere-4") >= 10000,
			PlayerPrefs.GetInt("scoreMemorie-4") >= 10000
			}	//Score Achievement
		};
		
		// Same row and circuit layout as readScore. A cell is true only when the stored value is
		// exactly 1, so any other value counts as not complete.
		bool[][] readCheckpoints = new bool[][] {new bool[] {PlayerPrefs.GetInt("completeCosenz-1") == 1,
			PlayerPrefs.GetInt("completeCavour-1") == 1,
			PlayerPrefs.GetInt("completeCairoli-1") == 1,
			PlayerPrefs.GetInt("completeCarducci-1") == 1,
			PlayerPrefs.GetInt("completeCadorna-1") == 1,
			PlayerPrefs.GetInt("completeMoscova-1") == 1,
			PlayerPrefs.GetInt("completeBandeNere-1") == 1,
			PlayerPrefs.GetInt("completeMemorie-1") == 1},
			
			new bool[] {PlayerPrefs.GetInt("completeCosenz-2") == 1,
			PlayerPrefs.GetInt("completeCavour-2") == 1,
			PlayerPrefs.GetInt("completeCairoli-2") == 1,
			PlayerPrefs.GetInt("completeCarducci-2") == 1,
			PlayerPrefs.GetInt("completeCadorna-2") == 1,
			PlayerPrefs.GetInt("completeMoscova-2") == 1,
			PlayerPrefs.GetInt("completeBandeNere-2") == 1,
			PlayerPrefs.GetInt("completeMemorie-2") == 1
			},

			new bool[] {PlayerPrefs.GetInt("completeCosenz-3") == 1,
			PlayerPrefs.GetInt("completeCavour-3") == 1,
			PlayerPrefs.GetInt("completeCairoli-3") == 1,
			PlayerPrefs.GetInt("completeCarducci-3") == 1,
			PlayerPrefs.GetInt("completeCadorna-3") == 1,
			PlayerPrefs.GetInt("completeMoscova-3") == 1,
			PlayerPrefs.GetInt("completeBandeNere-3") == 1,
			PlayerPrefs.GetInt("completeMemorie-3") == 1
			},

			new bool[] {PlayerPrefs.GetInt("completeCosenz-4") == 1,
			PlayerPrefs.GetInt("completeCavour-4") == 1,
			PlayerPrefs.GetInt("completeCairoli-4") == 1,
			PlayerPrefs.GetInt("completeCarducci-4") == 1,
			PlayerPrefs.GetInt("completeCadorna-4") == 1,
			PlayerPrefs.GetInt("completeMoscova-4") == 1,
			PlayerPrefs.GetInt("completeBandeNere-4") == 1,
			PlayerPrefs.GetInt("completeMemorie-4") == 1
			}	//Checkpoint Achievement
		};

		
		// Key scoreEndlessN-M sits at index (N-1)*4 + (M-1). For example, scoreEndless3-2 is index
		// 9. A cell is true at 20000 or more.
		bool[] readEND = new bool[12] {PlayerPrefs.GetInt("scoreEndless1-1") >= 20000,
			PlayerPrefs.GetInt("scoreEndless1-2") >= 20000,
			PlayerPrefs.GetInt("scoreEndless1-3") >= 20000,
			PlayerPrefs.GetInt("scoreEndless1-4") >= 20000,
			PlayerPrefs.GetInt("scoreEndless2-1") >= 20000,
			PlayerPrefs.GetInt("scoreEndless2-2") >= 20000,
			PlayerPrefs.GetInt("scoreEndless2-3") >= 20000,
			PlayerPrefs.GetInt("scoreEndless2-4") >= 20000,
			PlayerPrefs.GetInt("scoreEndless3-1") >= 20000,
			PlayerPrefs.GetInt("scoreEndless3-2") >= 20000,
			PlayerPrefs.GetInt("scoreEndless3-3") >= 20000,
			PlayerPrefs.GetInt("scoreEndless3-4") >= 20000};	//Score Endless Achievement
		

		
		//Achievement Standards

		
		
		//ACH_UNSPOKENRUNNER	Finish 1 million cumulative meters
		if (PlayerPrefs.GetInt("stat_totalDistance") >= 1000000)	
		{	
			UnlockAchievement("ACH_UNSPOKENRUNNER");
		}
		
		
		
		//ACH_THEGOLDNGUN	Reach 3000 Cumulative Ionites in a run
		if (PlayerPrefs.GetInt("stat_bestGold") >= 3000)	
		{   
			UnlockAchievement("ACH_THEGOLDENGUN");
		}
	
	

		//ACH_LIGHTSPEED	Reach 100m/s of speed
		if (PlayerPrefs.GetFloat("stat_topSpeed") >= 100)	
		{	
			UnlockAchievement("ACH_LIGHTSPEED");
		}
		
		
		
		//ACH_KILLERRUN	Survive a whole run in any circuit
		
		bool readSurvive = false;	

			// This is an OR over all 32 score cells, so a single circuit in any row at 10000 or
			// more is enough. Once readSurvive is true it stays true, and the order the rows are
			// visited in does not matter.
			for (int i = 0; i < totLevels; i++)	{
				readSurvive = readScore[1][i] || readSurvive;
				readSurvive = readScore[2][i] || readSurvive;
			readSurvive = readScore[0][i] || readSurvive;
			readSurvive = readScore[3][i] || readSurvive;
			}
		
		if (readSurvive)	{
			UnlockAchievement("ACH_KILLERRUN");
		}
		
		

		//ACH_LASTSTATION	Reach the last checkpoint in all circuits
		bool readLaststation = true;	
			// This is an AND over all 32 completion flags, so every circuit in every row must be
			// stored as 1. A single false cell keeps the result false.
			for (int i = 0; i < totLevels; i++)	{
				readLaststation = readCheckpoints[1][i] && readLaststation;
				readLaststation = readCheckpoints[2][i] && readLaststation;
			readLaststation = readCheckpoints[0][i] && readLaststation;
			readLaststation = readCheckpoints[3][i] && readLaststation;
			}
		
		if (readLaststation)	{
			UnlockAchievement("ACH_LASTSTATION");
		}
		
		

		//ACH_SILENTSAGE	Reach the last checkpoint in a cricuit in Introspective
		bool readScholar = true;
		
		// The result is true when at least one whole row has all eight circuits complete. Rows are
		// tried in the order 1, 2, 0, 3, and each later row is tested only if the earlier ones
		// failed. For example, if row 1 lacks Cavour but row 2 is all complete, the first loop
		// gives false, the second gives true, and the remaining checks are skipped.
		for (int i = 0; i < totLevels; i++)	{
			readScholar = readCheckpoints[1][i] && readScholar;
		}
		
		if (!readScholar)	{
			readScholar = true;
			for (int i = 0; i < totLevels; i++)	{
				readScholar = readCheckpoints[2][i] && readScholar;
			}
		}
		
		if (!readScholar)	{
			readScholar = true;
			for (int i = 0; i < totLevels; i++)	{
				readScholar = readCheckpoints[0][i] && readScholar;
			}
		}
		
		if (!readScholar)	{
			readScholar = true;
			for (int i = 0; i < totLevels; i++)	{
				readScholar = readCheckpoints[3][i] && readScholar;
			}
		}
		
		if (readScholar)	{
			UnlockAchievement("ACH_SILENTSAGE");
		}
		
		

		//ACH_GOLDENSAGE	Score at least 10.000 points in a cricuit in Introspective
		bool readLearned = true;
		
		// Same row-by-row search as above, but over readScore: at least one row must have all
		// eight circuits at 10000 or more.
		for (int i = 0; i < totLevels; i++)	{
			readLearned = readScore[1][i] && readLearned;
		}
		
		if (!readLearned)	{
			readLearned = true;
			for (int i = 0; i < totLevels; i++)	{
				readLearned = readScore[2][i] && readLearned;
			}
		}
		
		if (!readLearned)	{
			readLearned = true;
			for (int i = 0; i < totLevels; i++)	{
				readLearned = readScore[0][i] && readLearned;
			}
		}
		
		if (!readLearned)	{
			readLearned = true;
			for (int i = 0; i < totLevels; i++)	{
				readLearned = readScore[3][i] && readLearned;
			}
		}
		
		if (readLearned)	{
			UnlockAchievement("ACH_GOLDENSAGE");
		}
		
		

		//ACH_THEFARMER	Get into Nature
		if (PlayerPrefs.GetInt("nature") == 1)	{
			UnlockAchievement("ACH_THEFARMER");
		}
		
		
		
		//ACH_RANDOMMIND	Score at least 20.000 points in Endless modes
		bool readRandom = false;
		// True if any of the twelve endless scores reaches 20000.
		for (int i = 0; i < readEND.Length ; i++)	{
			readRandom = readEND[i] || readRandom;
		}

		if (readRandom)	{
			UnlockAchievement("ACH_RANDOMMIND");
		}
		
		
		
		//ACH_LOVEPILLS Collect at least 1000 Dots in your running career (a run can lead to just a part of the collections)
		if (PlayerPrefs.GetInt("stat_totalDots") > 999)	{
			// For an integer, a value above 999 is the same as 1000 or more.
			UnlockAchievement("ACH_LOVEPILLS");
		}
		
		
		
		//ACH_AGON	Finish Competitive mode once
		if (PlayerPrefs.GetInt("multiComplete") == 1)	{
			UnlockAchievement("ACH_AGON");
		}
		
		
		
		//ACH_TERMINAL	Complete all previous Achievements
		
		bool readGeneral = true;
		
		// This requires all 32 circuit scores to be at 10000 or more and all 12 endless scores to
		// be at 20000 or more. It reads only those tables, not the unlocked array or the
		// stat-based achievements.
		for (int i = 0; i < totLevels; i++)	{
			readGeneral = readScore[1][i] && readGeneral;
			readGeneral = readScore[2][i] && readGeneral;
		readGeneral = readScore[0][i] && readGeneral;
		readGeneral = readScore[3][i] && readGeneral;

		}
		
		for (int i = 0; i < readEND.Length; i++)	{
			readGeneral = readEND[i] && readGeneral;
		}
		
		if (readGeneral)	{
			UnlockAchievement("ACH_TERMINAL");
		}
		
		
		//Complement Achievement with points	//CheckStats not included in Terminal
		int setUnlockedAchievements = 0;
		// Counts the true cells in readScore (rows j from 0 to 3, circuits i) and in readEND,
		// giving a value from 0 to 44. For example, 5 circuit cells and 2 endless cells give 7.
		// The count is sent on every Check, including when it is 0.
		for (int i = 0; i < totLevels; i++)	{
		for (int j = 0; j < 4; j++)	{		//4 primi check point levels
		if (readScore[j][i])	{setUnlockedAchievements = setUnlockedAchievements + 1;}
		}
		}
		for (int j = 0; j < readEND.Length; j++)	{
		if (readEND[j])	{setUnlockedAchievements = setUnlockedAchievements + 1;}
		}
		
		FotonicaSteamStats.SetComplete(setUnlockedAchievements);

		

		//ACH_ETERNALMIND	Score at least 50.000 points in Endless-Mortal (ad es Tutankamon, Agorà)
		bool readInfanity = PlayerPrefs.GetInt("scoreEndless3-1") >= 50000
		|| PlayerPrefs.GetInt("scoreEndless3-2") >= 50000 
		|| PlayerPrefs.GetInt("scoreEndless3-3") >= 50000 
		|| PlayerPrefs.GetInt("scoreEndless3-4") >= 50000;
		
		// Only the four scoreEndless3 keys are tested, and they are read directly at a 50000
		// threshold rather than through readEND's 20000 test.
		if (readInfanity)	{
			UnlockAchievement("ACH_ETERNALMIND");
		}
		
		
		
		//ACH_IRONFACE	Destroy at least 100 obstacles of any shape in a run
		if (PlayerPrefs.GetInt("facciata") > 99)	{
			// This unlocks at 100 or more on the facciata counter.
			UnlockAchievement("ACH_IRONFACE");
		}
		
		
		
		//ACH_PINKDAISY	Kill 8 Chasers in a run
		if (PlayerPrefs.GetInt("pinkdaisy") == 1)	{
			// This and each of the flag achievements after it unlock only when the key holds
			// exactly 1. Any other value, such as 2, leaves the achievement locked.
			UnlockAchievement("ACH_PINKDAISY");
		}	
		
		

		//ACH_WELLDONE	Complete a circuit never touching the backward pad in that run
		if (PlayerPrefs.GetInt("welldone") == 1)	{
			UnlockAchievement("ACH_WELLDONE");
		}	
		
		

		//ACH_CONTROL	Change route precisely a number of times in a run without ever losing control of the JC
		if (PlayerPrefs.GetInt("control") == 1)	{
			UnlockAchievement("ACH_CONTROL");
		}	
		
		
		
		//ACH_APPRENTICE	Get more than 10.000 points without ever using the eMotor in a run
		if (PlayerPrefs.GetInt("apprentice") == 1)	{
			UnlockAchievement("ACH_APPRENTICE");
		}
		
		
		
		//ACH_MINIMALIST	Complete a circuit without changing route in that run
		if (PlayerPrefs.GetInt("minimalist") == 1)	{
			UnlockAchievement("ACH_MINIMALIST");
		}
		
		
		
		//ACH_PERVERSE	Destroy a Chaser going in the opposite direction
		if (PlayerPrefs.GetInt("perverse") == 1)	{
			UnlockAchievement("ACH_PERVERSE");
		}	
		
		
		
	}
	
}
