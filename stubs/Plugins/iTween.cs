// Stand-in for iTween (the public Unity tween library): a small replacement written for this project
// from the game's own calls, not the library's code. Each call adds an iTween component to the tweened
// GameObject; the component runs the tween over engine frames in Update (Time.deltaTime, or the engine's
// unscaled frame step with "ignoretimescale"), then sends "oncomplete" by name and removes itself.
// Only the calls and Hashtable keys the game uses are handled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private enum Kind
	{
		MoveTo,
		MoveBy,
		ScaleTo,
		ScaleFrom,
		RotateTo,
		FadeTo,
		ColorTo,
		ValueTo,
		PunchPosition,
		ShakePosition
	}

	// Every running tween, so a new tween of the same kind on the same object can replace the old one.
	private static readonly List<iTween> running = new List<iTween>();

	private static readonly Dictionary<string, Func<float, float>> easings = new Dictionary<string, Func<float, float>>(StringComparer.OrdinalIgnoreCase)
	{
		{ "linear", t => t },
		{ "easeInSine", t => 1f - (float)Math.Cos(t * Math.PI / 2) },
		{ "easeOutSine", t => (float)Math.Sin(t * Math.PI / 2) },
		{ "easeInOutSine", t => (float)(1 - Math.Cos(t * Math.PI)) / 2f },
		{ "easeInOutQuad", t => t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t) },
		{ "easeInExpo", t => t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1)) },
		{ "easeOutExpo", t => t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t) },
		{ "easeInCirc", t => 1f - (float)Math.Sqrt(Math.Max(0.0, 1 - t * t)) },
		{ "easeOutCirc", t => (float)Math.Sqrt(Math.Max(0.0, 1 - (t - 1) * (t - 1))) },
		{ "easeInBack", t => t * t * ((BackOvershoot + 1f) * t - BackOvershoot) },
		{ "easeOutBack", t => 1f + (t - 1f) * (t - 1f) * ((BackOvershoot + 1f) * (t - 1f) + BackOvershoot) },
	};

	private const float BackOvershoot = 1.70158f;
	private const float DefaultTime = 1f;
	private const string DefaultEase = "easeOutExpo";

	private Kind kind;
	private Dictionary<string, object> args;
	private Func<float, float> ease;
	private float duration;
	private float elapsed;
	private bool ignoreTimeScale;
	private bool started;
	private bool finished;
	private Vector3 from3;
	private Vector3 to3;
	private Vector3 movedBy;
	private Color fromRendererColor;
	private Color fromGuiColor;
	private Color toColor;
	private float fromValue;
	private float toValue;
	private System.Random shakeRandom;

	/// <summary>Builds the argument table from name/value pairs: Hash("time", 1f, "y", 0).</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.MoveTo, args);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Launch(target, Kind.MoveTo, Hash("position", position, "time", time));
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, Kind.MoveBy, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.ScaleTo, args);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Kind.ScaleTo, Hash("scale", scale, "time", time));
	}

	/// <summary>Sets the given scale at once and tweens back to the object's present scale.</summary>
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, Kind.ScaleFrom, args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.RotateTo, args);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.FadeTo, args);
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Launch(target, Kind.FadeTo, Hash("alpha", alpha, "time", time));
	}

	public static void ColorTo(GameObject target, Color color, float time)
	{
		Launch(target, Kind.ColorTo, Hash("color", color, "time", time));
	}

	/// <summary>Tweens a number from "from" to "to", sending "onupdate" with the value every frame.</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.ValueTo, args);
	}

	/// <summary>Knocks the object by "amount" and lets it swing back to where it was.</summary>
	public static void PunchPosition(GameObject target, Hashtable args)
	{
		Launch(target, Kind.PunchPosition, args);
	}

	/// <summary>Shakes the object within "amount", less and less, and puts it back where it was.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, Kind.ShakePosition, args);
	}

	private static void Launch(GameObject target, Kind kind, Hashtable table)
	{
		if (target == null)
		{
			throw new NullReferenceException("iTween." + kind + ": the GameObject to tween is null");
		}
		Dictionary<string, object> a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry entry in table)
		{
			a[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = entry.Value;
		}

		// A tween of the same kind already running on the object: the same arguments keep it going,
		// other arguments replace it (its oncomplete is then never sent).
		running.RemoveAll(t => t == null);
		foreach (iTween old in running.ToArray())
		{
			if (old.finished || old.kind != kind || old.gameObject != target)
			{
				continue;
			}
			if (SameArgs(old.args, a))
			{
				return;
			}
			old.Stop();
		}

		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = a;
		tween.duration = Math.Max(0f, Number(a, "time", DefaultTime));
		tween.ignoreTimeScale = Flag(a, "ignoretimescale");
		tween.ease = EaseFor(a);
		if (kind == Kind.ScaleFrom)
		{
			Transform t = target.transform;
			tween.to3 = t.localScale;
			tween.from3 = Vector(a, "scale", t.localScale);
			t.localScale = tween.from3;
			tween.started = true;
		}
		running.Add(tween);
	}

	private void Update()
	{
		if (finished)
		{
			return;
		}
		if (!started)
		{
			Begin();
			started = true;
		}
		elapsed += ignoreTimeScale ? EngineLoop.FrameStep : Time.deltaTime;
		float p = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		if (p > 0.9999f)
		{
			// summed float frame steps fall just short of the time (5 x 0.02f < 0.1f): that is the end
			p = 1f;
		}
		Apply(p);
		if (p >= 1f)
		{
			Complete();
		}
	}

	/// <summary>Reads the start values when the tween begins.</summary>
	private void Begin()
	{
		Transform t = transform;
		switch (kind)
		{
			case Kind.MoveTo:
				from3 = transform.position;
				to3 = Vector(args, "position", from3);
				break;
			case Kind.MoveBy:
				from3 = Vector3.zero;
				to3 = Vector(args, "amount", Vector3.zero);
				movedBy = Vector3.zero;
				break;
			case Kind.ScaleTo:
				from3 = t.localScale;
				to3 = Vector(args, "scale", from3);
				break;
			case Kind.RotateTo:
				from3 = t.eulerAngles;
				to3 = new Vector3(from3.x + ShortestTurn(from3.x, Number(args, "x", from3.x)), from3.y + ShortestTurn(from3.y, Number(args, "y", from3.y)), from3.z + ShortestTurn(from3.z, Number(args, "z", from3.z)));
				break;
			case Kind.FadeTo:
			case Kind.ColorTo:
				Material m = RendererMaterial();
				GUITexture g = gameObject.guiTexture;
				if (m != null)
				{
					fromRendererColor = m.color;
				}
				if (g != null)
				{
					fromGuiColor = g.color;
				}
				Color baseColor = m != null ? fromRendererColor : fromGuiColor;
				if (kind == Kind.FadeTo)
				{
					toColor = new Color(baseColor.r, baseColor.g, baseColor.b, Number(args, "alpha", 0f));
				}
				else
				{
					toColor = args.ContainsKey("color") ? (Color)args["color"] : baseColor;
				}
				break;
			case Kind.ValueTo:
				fromValue = Number(args, "from", 0f);
				toValue = Number(args, "to", 0f);
				break;
			case Kind.PunchPosition:
			case Kind.ShakePosition:
				from3 = transform.position;
				to3 = Vector(args, "amount", Vector3.zero);
				shakeRandom = new System.Random(0);
				break;
		}
	}

	/// <summary>Puts the tweened property at progress p (0 to 1).</summary>
	private void Apply(float p)
	{
		float e = ease(p);
		switch (kind)
		{
			case Kind.MoveTo:
				transform.position = Lerp(from3, to3, e);
				break;
			case Kind.MoveBy:
				Vector3 now = to3 * e;
				transform.Translate(now - movedBy, Space.Self);
				movedBy = now;
				break;
			case Kind.ScaleTo:
			case Kind.ScaleFrom:
				transform.localScale = Lerp(from3, to3, e);
				break;
			case Kind.RotateTo:
				transform.eulerAngles = Lerp(from3, to3, e);
				break;
			case Kind.FadeTo:
			case Kind.ColorTo:
				Material material = RendererMaterial();
				GUITexture g = gameObject.guiTexture;
				if (material != null)
				{
					material.color = Lerp(fromRendererColor, kind == Kind.FadeTo ? WithAlpha(fromRendererColor, toColor.a) : toColor, e);
				}
				if (g != null)
				{
					g.color = Lerp(fromGuiColor, kind == Kind.FadeTo ? WithAlpha(fromGuiColor, toColor.a) : toColor, e);
				}
				break;
			case Kind.ValueTo:
				break;
			case Kind.PunchPosition:
				// A swing that starts towards amount, overshoots back, and dies away by the end.
				float swing = p >= 1f ? 0f : (float)Math.Sin(p * Math.PI * 4) * (1f - p);
				transform.position = from3 + to3 * swing;
				break;
			case Kind.ShakePosition:
				if (p >= 1f)
				{
					transform.position = from3;
				}
				else
				{
					float fade = 1f - p;
					transform.position = from3 + new Vector3(to3.x * Jitter(), to3.y * Jitter(), to3.z * Jitter()) * fade;
				}
				break;
		}
		string onupdate = Text(args, "onupdate");
		if (onupdate != null)
		{
			object value = kind == Kind.ValueTo ? (object)(fromValue + (toValue - fromValue) * e) : null;
			gameObject.SendMessage(onupdate, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void Complete()
	{
		finished = true;
		running.Remove(this);
		string oncomplete = Text(args, "oncomplete");
		if (oncomplete != null)
		{
			gameObject.SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
		}
		Destroy(this);
	}

	private void Stop()
	{
		finished = true;
		running.Remove(this);
		Destroy(this);
	}

	private Material RendererMaterial()
	{
		Renderer r = gameObject.renderer;
		return r != null ? r.material : null;
	}

	private float Jitter()
	{
		return (float)(shakeRandom.NextDouble() * 2 - 1);
	}

	/// <summary>
	/// The vector under key (a Vector3), else current; then the single "x", "y", "z" keys override
	/// their component.
	/// </summary>
	private static Vector3 Vector(Dictionary<string, object> a, string key, Vector3 current)
	{
		object v;
		Vector3 result = a.TryGetValue(key, out v) && v is Vector3 ? (Vector3)v : current;
		return new Vector3(Number(a, "x", result.x), Number(a, "y", result.y), Number(a, "z", result.z));
	}

	private static float Number(Dictionary<string, object> a, string key, float fallback)
	{
		object v;
		if (!a.TryGetValue(key, out v) || v == null)
		{
			return fallback;
		}
		return Convert.ToSingle(v, CultureInfo.InvariantCulture);
	}

	private static bool Flag(Dictionary<string, object> a, string key)
	{
		object v;
		return a.TryGetValue(key, out v) && v != null && Convert.ToBoolean(v, CultureInfo.InvariantCulture);
	}

	private static string Text(Dictionary<string, object> a, string key)
	{
		object v;
		return a.TryGetValue(key, out v) && v != null ? v.ToString() : null;
	}

	private static Func<float, float> EaseFor(Dictionary<string, object> a)
	{
		string name = Text(a, "easetype") ?? DefaultEase;
		Func<float, float> f;
		if (easings.TryGetValue(name, out f))
		{
			return f;
		}
		Debug.LogWarning("iTween: unknown easetype " + name + ", " + DefaultEase + " is used");
		return easings[DefaultEase];
	}

	private static bool SameArgs(Dictionary<string, object> x, Dictionary<string, object> y)
	{
		if (x.Count != y.Count)
		{
			return false;
		}
		foreach (KeyValuePair<string, object> pair in x)
		{
			object other;
			if (!y.TryGetValue(pair.Key, out other) || !Equals(pair.Value, other))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>The signed turn of at most 180 degrees from one angle to another.</summary>
	private static float ShortestTurn(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f)
		{
			d -= 360f;
		}
		else if (d < -180f)
		{
			d += 360f;
		}
		return d;
	}

	private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return a + (b - a) * t;
	}

	private static Color Lerp(Color a, Color b, float t)
	{
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}

	private static Color WithAlpha(Color c, float alpha)
	{
		return new Color(c.r, c.g, c.b, alpha);
	}
}
