/*
 * Adds the duration field that timed actions share, and two interval actions: one that only lets
 * time pass, and one that destroys the target's game object once progress reaches 1.
 */
using UnityEngine;

public class VALVIVEXFiniteTimeAction : VALVIVEXAction
{
	public float duration;

	public VALVIVEXFiniteTimeAction(){}
}

public class VALVIVEXDelayTime : VALVIVEXActionInterval
{
	public VALVIVEXDelayTime(float duration) : base(duration) {}

	public override void update(float t)
	{
	}
}

public class VALVIVEXDestroy : VALVIVEXActionInterval
{
	public VALVIVEXDestroy(float duration) : base(duration) {}

	public override void start(VALVIVEXSprite target)
	{
		base.start(target);
	}

	public override void update(float t)
	{
		if(t >= 1f)
		{
			Object.Destroy(target.gameObject);
		}
	}
}
