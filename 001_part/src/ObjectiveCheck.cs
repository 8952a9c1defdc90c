/*
 * Awards the coin bonus for the current objective tier when all three of its objectives are marked
 * done in PlayerPrefs. Start reads ObjectiveLevel and picks that tier's three objective keys and
 * bonus. On success it advances the level, adds the bonus to Coin, shows the message and saves.
 */
using UnityEngine;

[System.Serializable]
public class ObjectiveCheck : MonoBehaviour
{
    /// <summary>
    /// Flags read from the current tier's three objective keys; zero means not done.
    /// </summary>
    int obj01;
    int obj02;
    int obj03;

    public GUIText coinBounsText;
    int coinBonus;

    // Use this for initialization
	public virtual void Start () 
    {
        int objectiveLevel = PlayerPrefs.GetInt("ObjectiveLevel", 1);
        // Tier n reads Objective keys 3n-2 to 3n; for example, tier 2 reads 04, 05 and 06 for a
        // bonus of 500. A level above 6 matches no case, so the flags stay 0 and nothing is
        // awarded.
        switch (objectiveLevel)
        {
            case 1:
                obj01 = PlayerPrefs.GetInt("Objective01", 0);
                obj02 = PlayerPrefs.GetInt("Objective02", 0);
                obj03 = PlayerPrefs.GetInt("Objective03", 0);
                coinBonus = 100;
                break;
            case 2:
                obj01 = PlayerPrefs.GetInt("Objective04", 0);
                obj02 = PlayerPrefs.GetInt("Objective05", 0);
                obj03 = PlayerPrefs.GetInt("Objective06", 0);
                coinBonus = 500;
                break;
            case 3:
                obj01 = PlayerPrefs.GetInt("Objective07", 0);
                obj02 = PlayerPrefs.GetInt("Objective08", 0);
                obj03 = PlayerPrefs.GetInt("Objective09", 0);
                coinBonus = 1000;
                break;
            case 4:
                obj01 = PlayerPrefs.GetInt("Objective10", 0);
                obj02 = PlayerPrefs.GetInt("Objective11", 0);
                obj03 = PlayerPrefs.GetInt("Objective12", 0);
                coinBonus = 1500;
                break;
            case 5:
                obj01 = PlayerPrefs.GetInt("Objective13", 0);
                obj02 = PlayerPrefs.GetInt("Objective14", 0);
                obj03 = PlayerPrefs.GetInt("Objective15", 0);
                coinBonus = 2000;
                break;
            case 6:
                obj01 = PlayerPrefs.GetInt("Objective16", 0);
                obj02 = PlayerPrefs.GetInt("Objective17", 0);
                obj03 = PlayerPrefs.GetInt("Objective18", 0);
                coinBonus = 2500;
                break;
        }

        if (obj01 != 0 && obj02 != 0 && obj03 != 0)
        {
            objectiveLevel++;
            PlayerPrefs.SetInt("ObjectiveLevel", objectiveLevel);
            // Needs a GUIText component on this object; enabling it shows the result.
            gameObject.guiText.enabled = true;

            int coin = PlayerPrefs.GetInt("Coin", 0);
            coin += coinBonus;
            PlayerPrefs.SetInt("Coin", coin);
            // Appends rather than replaces, so any text already in coinBounsText stays in front.
            coinBounsText.text += "Coin bonus : " + coinBonus;

            PlayerPrefs.Save(); 
        }
	}
}
