/*
 * Drives the coin, score and life HUD counters. Every frame each shown value steps toward its
 * source: UserData coins, Control.score and Control.life. Changes therefore count visibly instead
 * of jumping.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class UI_TextMeshManager : MonoBehaviour
{
    private int coin;

    private int score;

    private int life;

    public TextMesh coinTextMesh;

    public TextMesh scoreTextMesh;

    public TextMesh lifeTextMesh;

    public virtual void Start()
    {
        // score and life are not reset here and start at the field default of 0.
        coin = 0;
        coinTextMesh.text = "0";
        scoreTextMesh.text = "0";
        lifeTextMesh.text = "0";
    }

    public virtual void Update()
    {
        ShowCoin();
        ShowScore();
        ShowLife();
    }

    public virtual void ShowCoin()
    {
        // Coins rise one per frame whatever the gap, and a drop is shown at once.
        if (coin < UserData.Instance().GetCoins())
        {
            int behind = UserData.Instance().GetCoins() - coin;
            if (behind < 10)
            {
                coin++;
            }
            else
            {
                coin++;
                coin = Mathf.Clamp(coin, 0, UserData.Instance().GetCoins());
            }

            coinTextMesh.text = string.Empty + coin;
        }
        else
        {
            coin = UserData.Instance().GetCoins();
            coinTextMesh.text = string.Empty + coin;
        }
    }

    public virtual void ShowScore()
    {
        // Score climbs by 1, 10 or 20 per frame depending on the gap, clamped so it never
        // overshoots. For example, a gap of 120 adds 10 per frame. A lower Control.score is never
        // shown.
        if (score < Control.score)
        {
            int behind = Control.score - score;
            if (behind < 50)
            {
                score++;
            }
            else if (behind < 500)
            {
                score += 10;
                score = Mathf.Clamp(score, 0, Control.score);
            }
            else
            {
                score += 20;
                score = Mathf.Clamp(score, 0, Control.score);
            }

            scoreTextMesh.text = string.Empty + score;
        }
    }

    public virtual void ShowLife()
    {
        // Life moves one step per frame toward Control.life in either direction.
        if (life == Control.life)
        {
            return;
        }

        if (life < Control.life)
        {
            life++;
        }
        else if (life > Control.life)
        {
            life--;
        }

        lifeTextMesh.text = string.Empty + life;
    }

    public virtual void Main()
    {
    }
}
