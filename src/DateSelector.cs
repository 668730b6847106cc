using UnityEngine;

public class DateSelector : MonoBehaviour
{
	public NumberScroll yearScroll;
	public NumberScroll monthScroll;
	public NumberScroll dayScroll;
}

public class NumberScroll : MonoBehaviour
{
	public int min;
	public int max;
	
	private int curr;
	
	public void SetCurr(int value)
	{
		curr = value;
	}
	
	/// <summary>
	/// Always within [min, max], also before the first SetCurr.
	/// </summary>
	public int GetCurr()
	{
		return Mathf.Clamp(curr, min, max);
	}
}
