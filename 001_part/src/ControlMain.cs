/*
 * Holds game-wide static state (a drag flag and id, a four-slot SkillId array and the coin count)
 * and, on Awake, seeds saved player data in PlayerPrefs. Coins are read back when a "Coin" key
 * exists, otherwise started at 10000 and saved at once. Eighteen objectives then get zeroed
 * progress counters, their display texts and ObjectiveLevel 1, all in one block guarded by the
 * InitObjective flag.
 */
using UnityEngine;

[System.Serializable]
public class ControlMain : MonoBehaviour {
	public static bool dragSkill = false;
	public static int dragId = 1;
	public static int[] SkillId = new int[] { -1, 0, 0, 0 };
	/// <summary>
	/// Static, so all scripts share one count; each ControlMain Awake reloads it from PlayerPrefs,
	/// replacing whatever value was held in memory.
	/// </summary>
	public static int coin = 0;

	public void Awake () {
		
		if(PlayerPrefs.HasKey("Coin"))
			coin = PlayerPrefs.GetInt("Coin");
		else
		{
			coin = 10000;
			PlayerPrefs.SetInt("Coin", coin);
			// Written to disk at once, so the 10000 start is kept even if the game ends before
			// PlayerPrefs would save by itself.
			PlayerPrefs.Save();
		}
		
		// resetObjectives is 0 until the objectives are first set up, so the block below runs on
		// the first run only and later progress is kept.
		int resetObjectives = PlayerPrefs.GetInt("InitObjective", 0);
		if(resetObjectives == 0)
		{
			PlayerPrefs.SetInt("InitObjective", 1);
			PlayerPrefs.SetInt("ObjectiveLevel", 1);

			// Each objective is a pair of keys: ObjectiveNN, an int counter starting at 0, and
			// ObjectiveNN_text, its text; NN runs from 01 to 18.
			PlayerPrefs.SetInt("Objective01", 0);
			PlayerPrefs.SetString("Objective01_text", "Kill 25 zombies.");
			
			PlayerPrefs.SetInt("Objective02", 0);
			PlayerPrefs.SetString("Objective02_text", "Kill 10 normalzombies.");

			PlayerPrefs.SetInt("Objective03", 0);
			PlayerPrefs.SetString("Objective03_text", "Rescue 1 civilian.");

			PlayerPrefs.SetInt("Objective04", 0);
			PlayerPrefs.SetString("Objective04_text", "Rescue 2 civilian.");

			PlayerPrefs.SetInt("Objective05", 0);
			PlayerPrefs.SetString("Objective05_text", "Kill 10 runningzombies.");

			PlayerPrefs.SetInt("Objective06", 0);
			PlayerPrefs.SetString("Objective06_text", "Perform 5 combos.");

			PlayerPrefs.SetInt("Objective07", 0);
			PlayerPrefs.SetString("Objective07_text", "Kill 50 zombies.");

			PlayerPrefs.SetInt("Objective08", 0);
			PlayerPrefs.SetString("Objective08_text", "kill 20 bigZombies.");

			PlayerPrefs.SetInt("Objective09", 0);
			PlayerPrefs.SetString("Objective09_text", "pick 3 powerup.");

			PlayerPrefs.SetInt("Objective10", 0);
			PlayerPrefs.SetString("Objective10_text", "kill 20 with cannonball.");
	
			PlayerPrefs.SetInt("Objective11", 0);
			PlayerPrefs.SetString("Objective11_text", "kill 20 runningzombies.");

			PlayerPrefs.SetInt("Objective12", 0);
			PlayerPrefs.SetString("Objective12_text", "perform 10 combos");

			PlayerPrefs.SetInt("Objective13", 0);
			PlayerPrefs.SetString("Objective13_text", "get 5000 score.");

			PlayerPrefs.SetInt("Objective14", 0);
			PlayerPrefs.SetString("Objective14_text", "get 100 coins.");
		
			PlayerPrefs.SetInt("Objective15", 0);
			PlayerPrefs.SetString("Objective15_text", "Kill 66 zombies.");

			PlayerPrefs.SetInt("Objective16", 0);
			PlayerPrefs.SetString("Objective16_text", "freeze 10 zombie with iceBall.");

			PlayerPrefs.SetInt("Objective17", 0);
			PlayerPrefs.SetString("Objective17_text", "kill 10 armor zombie.");
			
			PlayerPrefs.SetInt("Objective18", 0);
			PlayerPrefs.SetString("Objective18_text", "get 10000 score.");

			PlayerPrefs.Save();
		}
		
	}
}
