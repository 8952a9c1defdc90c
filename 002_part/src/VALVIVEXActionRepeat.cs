/*
 * Holds frame animation, pooling, movement and fade actions, all driven by VALVIVEXActionInterval
 * progress. VALVIVEXAnimate picks a frame from the progress value. VALVIVEXPool returns the target
 * to the pool at the end. The move and fade actions blend from values captured in start.
 */
using UnityEngine;
using System.Collections;

public class VALVIVEXAnimation
{
	public ArrayList frames;
	public float delay;

	public VALVIVEXAnimation(ArrayList frames, float delay)
	{
		this.frames = frames;
		this.delay = delay;
	}
}

public class VALVIVEXAnimate : VALVIVEXActionInterval
{
	private VALVIVEXAnimation animation;
	private VALVIVEXSpriteFrame originalFrame;

	/// <summary>
	/// Total time is the frame count times the per-frame delay: 4 frames at 0.1 give 0.4 seconds.
	/// </summary>
	public VALVIVEXAnimate(VALVIVEXAnimation animation) : base(animation.frames.Count * animation.delay)
	{
		this.animation = animation;
	}

	public override void start(VALVIVEXSprite target)
	{
		base.start(target);
		originalFrame = target.currentFrame;
	}

	public override void stop()
	{
		base.stop();
	}

	public override void update(float t)
	{
		ArrayList frames = animation.frames;
		int count = frames.Count;
		// Progress maps to a frame slot: with 4 frames, t 0.6 gives index 2, and t 1 gives 4,
		// which is clamped to the last frame, 3.
		int index = (int)(t * count);
		if(index >= count)
		{
			index = count - 1;
		}
		// The reference comparison skips displayFrame when that frame is already shown.
		if((object)target.currentFrame != frames[index])
		{
			target.displayFrame((VALVIVEXSpriteFrame)frames[index]);
		}
	}
}

public class VALVIVEXPool : VALVIVEXActionInterval
{
	public VALVIVEXPool(float duration) : base(duration) {}

	public override void start(VALVIVEXSprite target)
	{
		base.start(target);
	}

	public override void update(float t)
	{
		if(t >= 1f)
		{
			ObjectPool.instance.PoolObject(target.gameObject);
		}
	}
}

public class VALVIVEXMoveTo : VALVIVEXActionInterval
{
	protected Vector2 startPosition;
	protected Vector2 endPosition;
	protected Vector2 delta;

	public VALVIVEXMoveTo(float duration, Vector2 position) : base(duration)
	{
		endPosition = position;
	}

	public override void start(VALVIVEXSprite target)
	{
		base.start(target);
		startPosition = target.position;
		delta = new Vector2(endPosition.x - startPosition.x, endPosition.y - startPosition.y);
	}

	public override void update(float t)
	{
		target.position = new Vector2(startPosition.x + delta.x * t, startPosition.y + delta.y * t);
	}
}

public class VALVIVEXMoveBy : VALVIVEXMoveTo
{
	private float prevT;

	public VALVIVEXMoveBy(float duration, Vector2 position) : base(duration, position)
	{
		delta = position;
		prevT = 0f;
	}

	public override void start(VALVIVEXSprite target)
	{
		prevT = 0f;
		// base.start overwrites delta with endPosition minus the current position, so the relative
		// offset is saved first and restored after it.
		Vector2 savedDelta = delta;
		base.start(target);
		delta = savedDelta;
	}

	public override void update(float t)
	{
		// Only the change in progress since the last update is added to the current position, so
		// other moves on the same sprite stack with it. With delta (10, 0), t going from 0.25 to
		// 0.5 moves the sprite 2.5 on x.
		float dt = t - prevT;
		prevT = t;
		Vector2 current = target.position;
		target.position = new Vector2(current.x + delta.x * dt, current.y + delta.y * dt);
	}
}

public class VALVIVEXFadeTo : VALVIVEXActionInterval
{
	protected float fromOpacity;
	protected float toOpacity;

	public VALVIVEXFadeTo(float duration, float opacity) : base(duration)
	{
		toOpacity = opacity;
	}

	public override void start(VALVIVEXSprite target)
	{
		base.start(target);
		fromOpacity = target.opacity;
	}

	public override void update(float t)
	{
		target.opacity = fromOpacity + (toOpacity - fromOpacity) * t;
	}
}

public class VALVIVEXFadeOut : VALVIVEXFadeTo
{
	public VALVIVEXFadeOut(float duration) : base(duration, 0f) {}
}

public class VALVIVEXFadeIn : VALVIVEXFadeTo
{
	/// <summary>
	/// Opacity is the sprite's color alpha, 0 to 1, so fading in ends at 1.
	/// </summary>
	public VALVIVEXFadeIn(float duration) : base(duration, 1f) {}
}
