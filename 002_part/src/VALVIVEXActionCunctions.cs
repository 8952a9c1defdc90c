/*
 * Runs timed actions on a sprite. VALVIVEXActionInterval turns per-frame time deltas into a
 * progress value from 0 to 1 and passes it to update, which each subclass overrides.
 * VALVIVEXSequence runs its children one after another inside its own progress range. The scale
 * and tint actions blend from values read in start, so start must run before the first step.
 */
using UnityEngine;

public class VALVIVEXActionInterval : VALVIVEXFiniteTimeAction
{
	public float elapsed;
	private bool firstTick;

	public VALVIVEXActionInterval(float duration)
	{
		elapsed = 0f;
		firstTick = true;
		this.duration = duration;
		// A zero duration is raised to a tiny value so elapsed / duration in step never divides by
		// zero.
		if(duration == 0f)
		{
			this.duration = 0.000001f;
		}
	}

	public override void start(VALVIVEXSprite target)
	{
		base.start(target);
		elapsed = 0f;
		firstTick = true;
	}

	public override bool isDone()
	{
		return elapsed >= duration;
	}

	public override void step(float dt)
	{
		// The first step after start ignores dt and reports progress 0, so the action shows its
		// start state once before time moves on.
		if(firstTick)
		{
			firstTick = false;
			elapsed = 0f;
		}
		else
		{
			elapsed += dt;
		}
		// With duration 2 and elapsed 1, update gets 0.5; overshoot is clamped, so update never
		// sees more than 1.
		update(Mathf.Min(1f, elapsed / duration));
	}
}

public class VALVIVEXSequence : VALVIVEXActionInterval
{
	private VALVIVEXFiniteTimeAction[] actions;
	private int currentActionIndex;
	private float prevT;
	private float baseT;

	public VALVIVEXSequence(params VALVIVEXFiniteTimeAction[] actions) : base(1f)
	{
		float total = 0f;
		this.actions = actions;
		for(int i = 0; i < actions.Length; i++)
		{
			total += actions[i].duration;
		}
		duration = total;
		if(duration == 0f)
		{
			duration = 0.000001f;
		}
		currentActionIndex = 0;
		prevT = 0f;
		baseT = 0f;
	}

	public override void start(VALVIVEXSprite target)
	{
		base.start(target);
		prevT = 0f;
		baseT = 0f;
		currentActionIndex = 0;
		if(currentActionIndex < actions.Length)
		{
			actions[currentActionIndex].start(target);
		}
	}

	public override void update(float t)
	{
		// t is the sequence's own progress, so dt is a fraction of the whole and is multiplied by
		// duration to get seconds for the child.
		float dt = t - prevT;
		prevT = t;
		if(currentActionIndex >= actions.Length)
		{
			return;
		}
		VALVIVEXFiniteTimeAction action = actions[currentActionIndex];
		while(action != null)
		{
			action.step(dt * duration);
			if(!action.isDone())
			{
				break;
			}
			// Progress left over after the finished child's share carries into the next child.
			// With two 1-second children (duration 2), baseT 0 and t 0.6, dt becomes 0.6 - 0 - 0.5
			// = 0.1 and baseT becomes 0.5. The second child then takes its zero first tick and
			// steps 0.2 seconds.
			dt = t - baseT - action.duration / duration;
			baseT += action.duration / duration;
			currentActionIndex++;
			if(currentActionIndex >= actions.Length)
			{
				break;
			}
			action = actions[currentActionIndex];
			action.start(target);
			action.step(0f);
		}
	}
}

public class VALVIVEXScaleTo : VALVIVEXActionInterval
{
	protected float startScaleX;
	protected float startScaleY;
	protected float endScaleX;
	protected float endScaleY;
	protected float deltaX;
	protected float deltaY;

	public VALVIVEXScaleTo(float duration, float scale) : base(duration)
	{
		endScaleX = scale;
		endScaleY = scale;
	}

	public VALVIVEXScaleTo(float duration, float scaleX, float scaleY) : base(duration)
	{
		endScaleX = scaleX;
		endScaleY = scaleY;
	}

	public override void start(VALVIVEXSprite target)
	{
		base.start(target);
		startScaleX = target.scaleX;
		startScaleY = target.scaleY;
		deltaX = endScaleX - startScaleX;
		deltaY = endScaleY - startScaleY;
	}

	public override void update(float t)
	{
		target.scaleX = startScaleX + deltaX * t;
		target.scaleY = startScaleY + deltaY * t;
	}
}

public class VALVIVEXScaleBy : VALVIVEXScaleTo
{
	public VALVIVEXScaleBy(float duration, float scale) : base(duration, scale) {}

	public VALVIVEXScaleBy(float duration, float scaleX, float scaleY) : base(duration, scaleX, scaleY) {}

	public override void start(VALVIVEXSprite target)
	{
		base.start(target);
		// The end scale is a multiple of the start scale: a start of 2 with factor 1.5 gives delta
		// 1 and ends at 3.
		deltaX = startScaleX * endScaleX - startScaleX;
		deltaY = startScaleY * endScaleY - startScaleY;
	}
}

public class VALVIVEXTintTo : VALVIVEXActionInterval
{
	protected Color fromColor;
	protected Color toColor;

	public VALVIVEXTintTo(float duration, Color toColor) : base(duration)
	{
		this.toColor = toColor;
	}

	public override void start(VALVIVEXSprite target)
	{
		base.start(target);
		fromColor = target.color;
	}

	public override void update(float t)
	{
		target.color = new Color(
			fromColor.r + (toColor.r - fromColor.r) * t,
			fromColor.g + (toColor.g - fromColor.g) * t,
			fromColor.b + (toColor.b - fromColor.b) * t,
			fromColor.a + (toColor.a - fromColor.a) * t);
	}
}
