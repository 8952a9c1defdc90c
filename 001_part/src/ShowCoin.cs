/*
 * Shows the coin total saved in PlayerPrefs under "Coin" as text, refreshing it on start, on each
 * enable and whenever UpdateCoin is called.
 */
using UnityEngine;

  [System.Serializable]
public class ShowCoin : UnityEngine.MonoBehaviour
{
        public virtual void Start()
        {
                guiText.text=string.Empty+PlayerPrefs.GetInt("Coin");
        }

        public virtual void OnEnable()
        {
                guiText.text=string.Empty+PlayerPrefs.GetInt("Coin");
        }

        public virtual void UpdateCoin()
        {
                guiText.text=string.Empty+PlayerPrefs.GetInt("Coin");
        }
}
