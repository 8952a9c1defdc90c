using UnityEngine;
using Xunit;

/// <summary>Job 8: sprite actions and eases over frames, iTween oncomplete and YieldDelegateCtrl delays.</summary>
public class ActionTests : GameTest
{
	[Fact]
	public void ActionsTweensAndDelayedCallbacksRunOverFrames()
	{
		var pow = Sprite("pow");
		pow.color = Color.white;
		pow.gameObject.AddComponent<FxPow>(); // ScaleTo 0.3 s, FadeTo 0 in 0.5 s, then Destroy
		var mover = Sprite("mover");
		mover.runAction(new VALVIVEXSequence(
			new VALVIVEXEaseExponentialOut(new VALVIVEXMoveTo(0.4f, new Vector2(2f, 0f))),
			new VALVIVEXDelayTime(0.2f),
			new VALVIVEXMoveBy(0.4f, new Vector2(0f, 1f)),
			new VALVIVEXTintTo(0.2f, Color.red),
			new VALVIVEXFadeOut(0.1f),
			new VALVIVEXFadeIn(0.1f)));
		var pulse = Sprite("pulse");
		pulse.runAction(new VALVIVEXRepeatForever(new VALVIVEXScaleBy(0.3f, 2f)));

		var caption = new GameObject("caption");
		var text = caption.AddComponent<fgSpriteTextMesh>();
		var normalCaption = caption.AddComponent<NormalCaption>(); // placed at leftPos -5
		normalCaption.fgText = text;
		normalCaption.key = "caption_seen";
		normalCaption.moveTime = 0.5f;
		normalCaption.InitTime("Tap to shoot", false, 1f); // MoveOut queued for 1 s

		Run(0.2f);
		Assert.InRange(pow.scaleX, 0.001f, 0.0029f);
		Assert.InRange(mover.position.x, 1.8f, 1.99f); // eased: most of the way at 45 % of the time
		Run(0.4f);
		Assert.Equal(0.003f, pow.scaleX, 5);
		Assert.InRange(pow.opacity, 0.1f, 0.9f);
		Assert.Equal(new Vector3(2f, 0f, 0f), mover.position);
		Assert.InRange(pulse.scaleX, 3.5f, 4f); // doubled, then doubling again
		Assert.Equal(0f, caption.transform.position.x, 3); // moved in
		Assert.Equal("Tap to shoot", text.Text);
		Assert.Equal(1, PlayerPrefs.GetInt("caption_seen"));
		Run(0.6f);
		Assert.True(pow == null);
		Assert.InRange(caption.transform.position.x, -4.9f, -0.01f); // moving out
		Run(0.6f);
		Assert.True(caption == null); // Delete sent on completion
		Assert.Equal(new Vector3(2f, 1f, 0f), mover.position);
		Assert.Equal(Color.red, mover.color);
	}
}
