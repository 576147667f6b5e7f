// Stand-in for the NGUI widgets, button message and tweens that the game's scripts use: no drawing,
// only the values that a player would see, tweened over game time.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UILabel : UIWidget {
	public string text;
}

public class UIButton : MonoBehaviour {
}

public class UIButtonScale : MonoBehaviour {
}

public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick () {
		if (enabled) target.SendMessage(functionName, gameObject);
	}
}

/// <summary>
/// Moves a value from where it was at Begin to the given one over duration seconds, then switches off.
/// </summary>
public abstract class UITweener : MonoBehaviour {
	public float duration;
	float elapsed;

	/// <summary>
	/// Sampling is linear and runs once with no delay, where an NGUI tweener can also ease, loop,
	/// ping-pong or wait before starting.
	/// </summary>
	protected void Update () {
		elapsed += Time.deltaTime;
		float factor = duration > 0 ? System.Math.Min(elapsed / duration, 1f) : 1f;
		Sample(factor);
		if (factor >= 1) enabled = false;
	}
	protected abstract void Sample (float factor);

	protected static T Begin<T> (GameObject go, float duration) where T : UITweener {
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}
}

public class TweenAlpha : UITweener {
	public float from, to;

	protected override void Sample (float factor) { GetComponent<UIWidget>().alpha = from + (to - from) * factor; }

	public static TweenAlpha Begin (GameObject go, float duration, float alpha) {
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = go.GetComponent<UIWidget>().alpha;
		tween.to = alpha;
		return tween;
	}
}

public class TweenColor : UITweener {
	public Color from, to;

	protected override void Sample (float factor) {
		GetComponent<UIWidget>().color = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
			from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
	}

	public static TweenColor Begin (GameObject go, float duration, Color color) {
		TweenColor tween = Begin<TweenColor>(go, duration);
		tween.from = go.GetComponent<UIWidget>().color;
		tween.to = color;
		return tween;
	}
}

public class TweenScale : UITweener {
	public Vector3 from, to;

	protected override void Sample (float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale) {
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}
