/*
 * Static helpers that move, scale and swing transforms, either at once by setting the value or
 * over time by handing the target to BTween, which replaces a running tween of the same kind on
 * that transform and calls back when it ends. The timed Move picks world or local position by its
 * flag. It also reports network reachability and creates a canvas with a scaler.
 */
using UnityEngine;
using UnityEngine.UI;

public static class BTool
{
	public static void Move(Transform trans, Vector3 to, float seconds, bool world, System.Action callback)
	{
		BTween.Begin(trans, world ? BTween.Kind.MoveWorld : BTween.Kind.Move, to, seconds, BTween.EaseType.Linear, callback);
	}
	
	public static void MoveUIAnchored(Transform trans, Vector2 to)
	{
		trans.GetComponent<RectTransform>().anchoredPosition = to;
	}
	
	public static void MoveUIAnchored(Transform trans, Vector2 to, float seconds)
	{
		BTween.Begin(trans, BTween.Kind.MoveAnchored, to, seconds, BTween.EaseType.Linear, null);
	}
	
	public static void Scale(Transform trans, Vector3 to)
	{
		trans.localScale = to;
	}
	
	public static void Scale(Transform trans, Vector3 to, float seconds, BTween.EaseType ease, System.Action callback)
	{
		BTween.Begin(trans, BTween.Kind.Scale, to, seconds, ease, callback);
	}
	
	public static void Swing(Transform trans, float angle, float speed, int times, System.Action callback)
	{
		BTween.BeginSwing(trans, angle, speed, times, callback);
	}
	
	public static bool IsNetWorkOK
	{
		// Carrier and LAN connections both count; only NotReachable means offline.
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}
	
	public static Canvas CreateCanvas(int width, int height)
	{
		GameObject go = new GameObject("Canvas", typeof(Canvas), typeof(CanvasScaler));
		go.GetComponent<CanvasScaler>().referenceResolution = new Vector2(width, height);
		return go.GetComponent<Canvas>();
	}
}
