/*
 * Bottom-sheet editor for the baby's birthday. It slides its plate up, loads any saved date into
 * the three scroll selectors, and on confirm saves them and refreshes the baby info page.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置宝宝生日
/// </summary>
public class PanelSetBirthday : MonoBehaviour {

	public Transform plate;

	public DateSelector dateSelector;

	internal void In()
	{
		gameObject.SetActive(true);
		
		// Snaps the plate 800 units down, then animates it back to place over 0.2 seconds.
		BTool.MoveUIAnchored(plate, new Vector3(0, -800, 0));
		BTool.MoveUIAnchored(plate, Vector2.zero, 0.2f);
		
		int year = PlayerPrefs.GetInt(SceneParentsCenter.SAVE_BIRTHDAY_YEAR, 0);
		// With no saved year, the selectors keep whatever position they last had.
		if (year != 0)
		{
			dateSelector.yearScroll.SetCurr(year);
			dateSelector.monthScroll.SetCurr(PlayerPrefs.GetInt(SceneParentsCenter.SAVE_BIRTHDAY_MONTH));
			dateSelector.dayScroll.SetCurr(PlayerPrefs.GetInt(SceneParentsCenter.SAVE_BIRTHDAY_DAY));
		}
	}

	internal void Out()
	{
		gameObject.SetActive(false);
	}

	public void Cancel()
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
		
		Out();
	}

	/// <summary>
	/// Saves all three values with no validation, then updates the info page labels before closing.
	/// </summary>
	public void Confirm()
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);
		
		int year = dateSelector.yearScroll.GetCurr();
		int month = dateSelector.monthScroll.GetCurr();
		int day = dateSelector.dayScroll.GetCurr();
		
		PlayerPrefs.SetInt(SceneParentsCenter.SAVE_BIRTHDAY_YEAR, year);
		PlayerPrefs.SetInt(SceneParentsCenter.SAVE_BIRTHDAY_MONTH, month);
		PlayerPrefs.SetInt(SceneParentsCenter.SAVE_BIRTHDAY_DAY, day);
		
		SceneParentsCenter.instance.panelBabyInfo.Refresh();
		
		Out();
	}
}
