// Stand-in for the NGUI plugin (widgets, buttons, slider, table, drag camera and tweens): the
// widgets hold what the scripts set, since nothing is drawn; a slider tells its receiver of a
// change; the tweens move over their duration.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public void MarkAsChanged()
	{
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
}

public class UIImageButton : MonoBehaviour
{
	public bool isEnabled = true;
	public string normalSprite = string.Empty;
}

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float mValue = 1f;

	/// <summary>0 to 1; a change is sent to the event receiver as functionName(value).</summary>
	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue)
				return;
			mValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UITable : MonoBehaviour
{
	public float rowHeight = 100f;

	/// <summary>Lays the children out in one column, from the top down.</summary>
	public void Reposition()
	{
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).localPosition = new Vector3(0f, -i * rowHeight, 0f);
	}
}

public class UIDraggableCamera : MonoBehaviour
{
	public void Press(bool isPressed)
	{
	}
}

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}

public class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public Method method = Method.Linear;
	public float duration = 1f;
	float mFactor;

	void Update()
	{
		mFactor = Mathf.Clamp01(mFactor + Time.deltaTime / duration);
		Sample(mFactor);
		if (mFactor >= 1f)
			enabled = false;
	}

	/// <summary>Back to the start of the tween.</summary>
	public void Reset()
	{
		mFactor = 0f;
		Sample(0f);
	}

	protected virtual void Sample(float factor)
	{
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
			w.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}

	/// <summary>Moves the object from where it is to pos over the duration.</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.duration = duration;
		tween.Reset();
		tween.enabled = true;
		return tween;
	}
}
