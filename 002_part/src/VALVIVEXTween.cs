/*
 * Wraps an interval action and reshapes its progress. The wrapper's own step drives the clock, and
 * each update passes an eased t to the inner action's update; the inner step is not called. The
 * inner start still runs so the inner action captures its start values.
 */
using UnityEngine;

public class VALVIVEXActionEase : VALVIVEXActionInterval
{
	protected VALVIVEXActionInterval other;

	public VALVIVEXActionEase(VALVIVEXActionInterval action) : base(action.duration)
	{
		other = action;
	}

	public override void start(VALVIVEXSprite target)
	{
		base.start(target);
		other.start(target);
	}

	public override void update(float t)
	{
		other.update(t);
	}
}

public class VALVIVEXEaseSineIn : VALVIVEXActionEase
{
	public VALVIVEXEaseSineIn(VALVIVEXActionInterval action) : base(action) {}

	public override void update(float t)
	{
		// t 0.5 gives 1 - cos(π/4), about 0.29, so the motion starts slowly.
		other.update(-1f * Mathf.Cos(t * Mathf.PI / 2f) + 1f);
	}
}

public class VALVIVEXEaseSineOut : VALVIVEXActionEase
{
	public VALVIVEXEaseSineOut(VALVIVEXActionInterval action) : base(action) {}

	public override void update(float t)
	{
		other.update(Mathf.Sin(t * Mathf.PI / 2f));
	}
}

public class VALVIVEXEaseSineInOut : VALVIVEXActionEase
{
	public VALVIVEXEaseSineInOut(VALVIVEXActionInterval action) : base(action) {}

	public override void update(float t)
	{
		other.update(-0.5f * (Mathf.Cos(Mathf.PI * t) - 1f));
	}
}

public class VALVIVEXEaseExponentialIn : VALVIVEXActionEase
{
	public VALVIVEXEaseExponentialIn(VALVIVEXActionInterval action) : base(action) {}

	public override void update(float t)
	{
		// t 0.5 gives 2^-5 - 0.001 = 0.03025; t 0 is special-cased to exactly 0.
		other.update(t == 0f ? 0f : Mathf.Pow(2f, 10f * (t / 1f - 1f)) - 0.001f);
	}
}

public class VALVIVEXEaseExponentialOut : VALVIVEXActionEase
{
	public VALVIVEXEaseExponentialOut(VALVIVEXActionInterval action) : base(action) {}

	public override void update(float t)
	{
		other.update(t == 1f ? 1f : -Mathf.Pow(2f, -10f * t / 1f) + 1f);
	}
}

public class VALVIVEXEaseExponentialInOut : VALVIVEXActionEase
{
	public VALVIVEXEaseExponentialInOut(VALVIVEXActionInterval action) : base(action) {}

	public override void update(float t)
	{
		// Doubling t splits the range into two halves; both branches give 0.5 at t 0.5, so the
		// curve has no jump.
		t /= 0.5f;
		if(t < 1f)
		{
			t = 0.5f * Mathf.Pow(2f, 10f * (t - 1f));
		}
		else
		{
			t = 0.5f * (-Mathf.Pow(2f, -10f * (t - 1f)) + 2f);
		}
		other.update(t);
	}
}
