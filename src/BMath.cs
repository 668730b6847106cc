public static class BMath
{
	public struct KB
	{
		public float k;
		public float b;
	}
	
	/// <summary>
	/// k and b of the line y = kx + b through (x1, y1) and (x2, y2).
	/// </summary>
	public static KB GetKB(float x1, float y1, float x2, float y2)
	{
		KB kb;
		kb.k = (y2 - y1) / (x2 - x1);
		kb.b = y1 - kb.k * x1;
		return kb;
	}
}
