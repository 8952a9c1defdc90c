using UnityEngine;

/// <summary>
/// Base of all actions: start binds a sprite, step advances by seconds, update applies a normalized
/// progress t.
/// </summary>
public class VALVIVEXAction
{
	public VALVIVEXSprite target;

	public VALVIVEXAction(){}

	public virtual void start(VALVIVEXSprite target)
	{
		this.target = target;
	}

	public virtual void stop()
	{
		target = null;
	}

	public virtual bool isDone()
	{
		return true;
	}

	public virtual void step(float dt){ throw new System.Exception("Overide Me"); }

	public virtual void update(float t) { throw new System.Exception("Overide Me"); }

}
public class VALVIVEXRepeatForever : VALVIVEXAction
{
	private VALVIVEXActionInterval other;

	public VALVIVEXRepeatForever(VALVIVEXActionInterval action)
	{
		other = action;
	}

	public override void start(VALVIVEXSprite target)
	{
		base.start(target);
		other.start(target);
	}

	public override void step(float dt)
	{
		other.step(dt);
		if(other.isDone())
		{
			// Carries the time overshoot into the next cycle so repeats don't drift. Duration 1,
			// elapsed 1.2 gives diff 0.2; the restarted action's first tick takes 0, the next the diff.
			float diff = other.elapsed - other.duration;
			other.start(target);
			other.step(0f);
			other.step(diff);
		}
	}

	//Override VALVIVEXAction.isDone()
	public override bool isDone()
	{
		// Never finishes, so a sequence containing it never moves past it.
		return false;
	}
}
