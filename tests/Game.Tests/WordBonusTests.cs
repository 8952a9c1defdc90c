using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 39: word-letter bonus (WordRandomCheck: letters spawned, collected, reward).</summary>
public class WordBonusTests : GameTest
{
	[Fact]
	public void LettersOfTheWordAreSpawnedCollectedAndPaid()
	{
		ScoreTests.InGame();
		var word = Make("AlphabetGroup", g => {
			var w = g.AddComponent<WordRandomCheck>();
			w.alphabetVALVIVEXSprite = Sprite("alphabet");
			w.letterSprite = Enumerable.Range(0, 13).Select(i => Sprite("letter" + i)).ToArray();
			w.bgLTrans = new GameObject("bgL").transform;
			w.bgCTrans = new GameObject("bgC").transform;
			w.bgRTrans = new GameObject("bgR").transform;
			w.groupProgress = new GameObject("progress");
		}, false).GetComponent<WordRandomCheck>();
		var ball = new GameObject("Ball") { layer = 11 }.AddComponent<BoxCollider>();
		var other = new GameObject("Enemy") { layer = 8 }.AddComponent<BoxCollider>();
		Run(0.1f);                                                     // Start picks the word from the saved list (one word)
		Assert.Equal("ZOMBIE", WordRandomCheck.inputWord);
		Assert.Equal(new[] { true, true, true, true, true, true, false }, word.letterRend.Take(7).Select(r => r.enabled));
		Assert.Equal(Color.white, word.letterSprite[0].color);
		Assert.Equal(0.2f, word.letterSprite[1].color.r);
		Assert.Equal(-1f, word.letterTrans[0].localPosition.x, 3);     	// 6 letters centred, 0.4 apart

		for (int i = 0; i < 6; i++)
		{
			float z = word.transform.position.z;                       // a letter is out while playing
			Assert.InRange(z, 105f, 112f);
			Run(0.1f);                                                 // one letter at a time
			Assert.Equal(z, word.transform.position.z);
			word.gameObject.SendMessage("OnTriggerEnter", other);                 // only a ball picks it up
			Run(0.1f);
			Assert.Equal(i, WordRandomCheck.indexOfNowChar);
			word.gameObject.SendMessage("OnTriggerEnter", ball);
			Run(0.1f);
			Assert.Equal(i + 1, WordRandomCheck.indexOfNowChar);
			Assert.Equal(-1000f, word.transform.position.y);
			Assert.Equal(Color.white, word.letterSprite[i].color);
			if (i == 1)
			{
				Assert.True(word.groupProgress.active);
				Control.pause = true;                                  // no letter comes while paused
				Run(10f);
				Assert.Equal(-1000f, word.transform.position.y);
				Control.pause = false;
				EngineLoop.Frame();                                    // and one comes when play goes on
			}
			else if (i < 5) Run(10f);                             // the next letter comes 10 s after a pickup
		}
		// The whole word pays 50 x 2 per letter, once.
		Assert.False(WordRandomCheck.isDoing);
		Assert.Equal(600, UserData.Instance().GetCoins());
		Assert.Equal(600, PlayerPrefs.GetInt("COIN"));
		Assert.Equal("WORD COMPLETED, YOU GOT 600 COINS!", ((ObjectiveText)Object.FindObjectOfType(typeof(ObjectiveText))).textMesh.text);
		Run(3.5f);
		Assert.Equal(600, UserData.Instance().GetCoins());
		Assert.False(word.groupProgress.active);
	}
}
