// Stand-in for the iTween tweening plug-in: a small working replacement written from the game's callers.
// Each tween is an iTween component on its target: after its delay it takes its start value, moves the value
// over the following frames and ends exactly at the target, then sends its oncomplete message to the object.
using System;
using System.Collections;
using UnityEngine;

public enum EaseType { linear, easeOutCubic, easeInOutQuad, easeInOutSine, easeOutBounce }

public class iTween : MonoBehaviour
{
	Func<Action<float>> begin;
	Action<float> apply;
	float time, delay, elapsed;
	EaseType ease;
	string oncomplete, loop;
	bool back;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	// Keys: x, y, z, position, time (1), delay, easetype, oncomplete, islocal.
	public static void MoveTo(GameObject go, Hashtable h)
	{
		bool local = h["islocal"] is bool && (bool)h["islocal"];
		Add(go, Num(h, "time", 1), Num(h, "delay", 0), h["easetype"], h["oncomplete"] as string, null, () => {
			Transform t = go.transform;
			Vector3 a = local ? t.localPosition : t.position;
			Vector3 b = h.ContainsKey("position") ? (Vector3)h["position"] : a;
			b = new Vector3(Num(h, "x", b.x), Num(h, "y", b.y), Num(h, "z", b.z));
			return k => { if (local) t.localPosition = Lerp(a, b, k); else t.position = Lerp(a, b, k); };
		});
	}

	// Keys: alpha, time (1), delay, looptype ("pingPong", "loop" or "none").
	public static void FadeTo(GameObject go, Hashtable h)
	{
		float alpha = Num(h, "alpha", 0);
		Add(go, Num(h, "time", 1), Num(h, "delay", 0), h["easetype"], null, h["looptype"] as string,
			Colors(go, c => new Color(c.r, c.g, c.b, alpha)));
	}

	internal static void Add(GameObject go, float time, float delay, object ease, string oncomplete, string loop, Func<Action<float>> begin)
	{
		iTween tween = go.AddComponent<iTween>();
		tween.time = time;
		tween.delay = delay;
		tween.ease = ease == null ? EaseType.easeOutCubic : (EaseType)Enum.Parse(typeof(EaseType), ease.ToString());
		tween.oncomplete = oncomplete;
		tween.loop = loop;
		tween.begin = begin;
	}

	// The colour of every label and control on the object and its children.
	internal static Func<Action<float>> Colors(GameObject go, Func<Color, Color> target)
	{
		return () => {
			Action<float> all = delegate { };
			foreach (UIColored c in go.GetComponentsInChildren<UIColored>())
			{
				UIColored o = c;
				Color a = o.color, b = target(a);
				all += k => o.color = k >= 1 ? b : new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k);
			}
			return all;
		};
	}

	internal static Vector3 Lerp(Vector3 a, Vector3 b, float k)
	{
		return k >= 1 ? b : a + (b - a) * k;
	}

	static float Num(Hashtable h, string key, float value)
	{
		return h.ContainsKey(key) ? Convert.ToSingle(h[key]) : value;
	}

	static float Ease(EaseType e, float k)
	{
		switch (e)
		{
			case EaseType.easeOutCubic: return 1 - (1 - k) * (1 - k) * (1 - k);
			case EaseType.easeInOutQuad: return k < 0.5f ? 2 * k * k : 1 - 2 * (1 - k) * (1 - k);
			case EaseType.easeInOutSine: return (1 - Mathf.Cos(Mathf.PI * k)) / 2;
			case EaseType.easeOutBounce:
				if (k < 1 / 2.75f) return 7.5625f * k * k;
				if (k < 2 / 2.75f) { k -= 1.5f / 2.75f; return 7.5625f * k * k + 0.75f; }
				if (k < 2.5f / 2.75f) { k -= 2.25f / 2.75f; return 7.5625f * k * k + 0.9375f; }
				k -= 2.625f / 2.75f; return 7.5625f * k * k + 0.984375f;
			default: return k;
		}
	}

	void Update()
	{
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (apply == null)
			apply = begin();
		elapsed += Time.deltaTime;
		float k = time > 0 ? elapsed / time : 1;
		if (k < 1)
		{
			float e = Ease(ease, k);
			apply(back ? 1 - e : e);
			return;
		}
		apply(back ? 0 : 1);
		if (loop == "pingPong" || loop == "loop")
		{
			elapsed = 0;
			back = loop == "pingPong" && !back;
			return;
		}
		Destroy(this);
		if (oncomplete != null)
			gameObject.SendMessage(oncomplete);
	}
}

public static class iTweenExtensions
{
	public static void MoveTo(this GameObject go, Vector3 position, float time, float delay = 0, EaseType easeType = EaseType.easeOutCubic)
	{
		iTween.MoveTo(go, iTween.Hash("position", position, "time", time, "delay", delay, "easetype", easeType));
	}

	// Starts the object at from now and moves it back to where it stands after the delay.
	public static void MoveFrom(this GameObject go, Vector3 from, float time, float delay, EaseType easeType = EaseType.easeOutCubic)
	{
		Vector3 to = go.transform.position;
		go.transform.position = from;
		go.MoveTo(to, time, delay, easeType);
	}

	public static void ScaleTo(this GameObject go, Vector3 scale, float time, float delay, EaseType easeType = EaseType.easeOutCubic)
	{
		Transform t = go.transform;
		iTween.Add(go, time, delay, easeType, null, null, () => {
			Vector3 a = t.localScale;
			return k => t.localScale = iTween.Lerp(a, scale, k);
		});
	}

	public static void ScaleFrom(this GameObject go, Vector3 scale, float time, float delay, EaseType easeType = EaseType.easeOutCubic)
	{
		Vector3 to = go.transform.localScale;
		go.transform.localScale = scale;
		go.ScaleTo(to, time, delay, easeType);
	}

	public static void ColorTo(this GameObject go, Color color, float time, float delay = 0)
	{
		iTween.Add(go, time, delay, null, null, null, iTween.Colors(go, c => color));
	}
}
