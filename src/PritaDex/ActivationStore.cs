using UnityEngine;

namespace PritaDex
{
	/// <summary>
	/// Whether the product is activated, kept in PlayerPrefs. Only ActivationController marks it,
	/// once the licence server accepts a code.
	/// </summary>
	public class ActivationStore
	{
		static ActivationStore instance;
		
		public static ActivationStore Instance
		{
			get
			{
				if (instance == null)
					instance = new ActivationStore();
				return instance;
			}
		}
		
		public bool isActivated
		{
			get { return PlayerPrefs.GetInt("Activated", 0) == 1; }
		}
		
		internal void SetActivated()
		{
			PlayerPrefs.SetInt("Activated", 1);
		}
	}
}
