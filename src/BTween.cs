using UnityEngine;

/// <summary>
/// Moves, scales or swings its transform over time, then calls back and removes itself.
/// </summary>
public class BTween : BMonoBehaviour
{
	public enum EaseType { Linear, BackEaseOut }
	
	internal enum Kind { Move, MoveWorld, MoveAnchored, Scale, Swing }
	
	Kind kind;
	EaseType ease;
	Vector3 from, to;
	float seconds, time;
	float angle, speed;
	Quaternion startRotation;
	System.Action callback;
	
	internal static BTween Begin(Transform trans, Kind kind, Vector3 to, float seconds, EaseType ease, System.Action callback)
	{
		Quaternion startRotation = trans.localRotation;
		foreach (BTween old in trans.GetComponents<BTween>())
		{
			// A new tween replaces the running one of the same kind; all moves are one kind.
			if (old.enabled && (old.kind == kind || (old.kind < Kind.Scale && kind < Kind.Scale)))
			{
				if (old.kind == Kind.Swing)
					startRotation = old.startRotation;
				old.enabled = false;
				Destroy(old);
			}
		}
		
		BTween tween = trans.gameObject.AddComponent<BTween>();
		tween.kind = kind;
		tween.ease = ease;
		tween.to = to;
		tween.seconds = seconds;
		tween.callback = callback;
		tween.startRotation = startRotation;
		if (kind != Kind.Swing)
			tween.from = tween.Value;
		return tween;
	}
	
	/// <summary>
	/// Swings around the local z axis: speed is in radians per second, each swing is one period,
	/// and the amplitude dies down to the start rotation.
	/// </summary>
	internal static void BeginSwing(Transform trans, float angle, float speed, int times, System.Action callback)
	{
		BTween tween = Begin(trans, Kind.Swing, Vector3.zero, times * 2 * Mathf.PI / speed, EaseType.Linear, callback);
		tween.angle = angle;
		tween.speed = speed;
	}
	
	Vector3 Value
	{
		get
		{
			switch (kind)
			{
			case Kind.MoveWorld:
				return transform.position;
			case Kind.MoveAnchored:
				return GetComponent<RectTransform>().anchoredPosition;
			case Kind.Scale:
				return transform.localScale;
			default:
				return transform.localPosition;
			}
		}
		set
		{
			switch (kind)
			{
			case Kind.MoveWorld:
				transform.position = value;
				break;
			case Kind.MoveAnchored:
				GetComponent<RectTransform>().anchoredPosition = value;
				break;
			case Kind.Scale:
				transform.localScale = value;
				break;
			default:
				transform.localPosition = value;
				break;
			}
		}
	}
	
	float Ease(float t)
	{
		if (ease == EaseType.BackEaseOut)
		{
			t -= 1;
			return t * t * (2.70158f * t + 1.70158f) + 1;
		}
		return t;
	}
	
	protected override void BUpdate()
	{
		time += Time.deltaTime;
		if (time < seconds)
		{
			float t = time / seconds;
			if (kind == Kind.Swing)
				transform.localRotation = startRotation * Quaternion.Euler(0, 0, angle * (1 - t) * Mathf.Sin(time * speed));
			else
				Value = from + (to - from) * Ease(t);
			return;
		}
		
		if (kind == Kind.Swing)
			transform.localRotation = startRotation;
		else
			Value = to;
		enabled = false;
		if (callback != null)
			callback();
		Destroy(this);
	}
}
