using UnityEngine;

/**
 * 制作二维码扫描框内的，上下滚动的扫描线动态效果
 */
public class ScanlineUI : MonoBehaviour {
	public RectTransform lineRectTransform;

	private float currentY;
	private float speedY;

	public float topY = 436;
	public float bottomY = -142;
	public float scanSeconds = 2.0f; // scan line's moving speed.

	// Use this for initialization
	void Start () {
		currentY = topY;
		// With the defaults, (436 - -142) / 2 = 289 units per second; scanSeconds must be
		// positive.
		speedY = (topY - bottomY) / scanSeconds;
		UpdatePositionY (currentY, lineRectTransform);
	}
	
	// Update is called once per frame
	void Update () {
		currentY -= speedY * Time.deltaTime;
		if(currentY < bottomY) {
			// Overshoot is dropped; the line restarts exactly at the top.
			currentY = topY;
		}
		UpdatePositionY(currentY, lineRectTransform);
	}

	private void UpdatePositionY(float y, RectTransform rTransform) {
		Vector2 v2 = rTransform.anchoredPosition;
		v2.y = y;
		rTransform.anchoredPosition = v2;
	}
}
