/*
 * Bottom-sheet editor for the baby's nickname. It shows the saved name or a placeholder and saves
 * only real input on confirm.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置宝宝小名
/// </summary>
public class PanelSetName : MonoBehaviour {

	public Transform plate;

	public InputField inputField;

	/// <summary>
	/// Placeholder text; Confirm treats it the same as empty input.
	/// </summary>
	private string defaultInput = "输入宝宝小名";

	internal void In()
	{
		gameObject.SetActive(true);
		
		BTool.MoveUIAnchored(plate, new Vector3(0, -800, 0));
		BTool.MoveUIAnchored(plate, Vector2.zero, 0.2f);

		string babyName = PlayerPrefs.GetString(SceneParentsCenter.SAVE_NAME);
		if (string.IsNullOrEmpty(babyName))
		{
			inputField.text = defaultInput;
		}
		else
		{
			inputField.text = babyName;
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

	public void Confirm()
	{
		SoundPlayer.Play(SceneParentsCenter.instance.btnSound);

		// Empty text or the untouched placeholder closes the panel without saving or refreshing.
		if (!string.IsNullOrEmpty(inputField.text) && !inputField.text.Equals(defaultInput))
		{
			PlayerPrefs.SetString(SceneParentsCenter.SAVE_NAME, inputField.text);
			
			SceneParentsCenter.instance.panelBabyInfo.Refresh();
		}

		Out();
	}
}
