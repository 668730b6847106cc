/*
 * Main menu that lays out its buttons by activation state on Start and then starts the statistics,
 * child time lock and social share helpers. Every navigation button goes through
 * LoadSceneWithMethodName, which plays the click sound and invokes the named private loader once
 * the clip finishes, while _isLoading ignores any further taps.
 */
using UnityEngine;

public class MainMenuUI : MonoBehaviour {

	public AudioSource source;
	public AudioClip buttonSound;
	public GameObject scanCardsButton;
	public GameObject riddlesButton;
	public GameObject findCardsButton;
	public GameObject runningButton;
	public GameObject activationButton;

	private bool _isLoading;


	void Start() {
		// Without activation the three feature buttons are hidden and only scanning plus the
		// activation button remain.
		if (!PritaDex.ActivationStore.Instance.isActivated) { //显示激活图标是，改变“扫魔法卡”按钮的位置。
			RectTransform rectTransform = scanCardsButton.GetComponent<RectTransform>();
			rectTransform.anchoredPosition = new Vector2 (-340, 0);

			riddlesButton.SetActive (false);
			findCardsButton.SetActive (false);
			runningButton.SetActive (false);
			activationButton.SetActive (true);
		} else {
			activationButton.SetActive (false);
		}



		UmengUserStatistics.Run(false);
		ChildTimeLock.Create();
		
		Fancy.SocialShare.Instance();

	}

	public void OpenParentsCenter() {
		LoadSceneWithMethodName("LoadParentsCenter");
	}

	public void OpenAbout() {
		Application.LoadLevel ("About");
	}
	
	public void GoToMainPlay() {
		LoadSceneWithMethodName("LoadMainPlay");
	}

	public void GoToRunningBunny() {
		LoadSceneWithMethodName("LoadRunningBunny");
	}

	public void GoToRiddles() {
		LoadSceneWithMethodName("LoadRiddles");
	}

	public void GoToFindCards() {
		LoadSceneWithMethodName("LoadFindCards");
	}

	public void GoToActivation() {
		// The static flag makes MainPlay open straight into activation and, on success, return to
		// this menu.
		MainPlayController.defaultShowActive = true;
		LoadSceneWithMethodName ("LoadMainPlay");
	}

	/// <summary>
	/// Invoke looks up the method by its name string, so renaming a loader below without updating
	/// its caller silently breaks navigation.
	/// </summary>
	private void LoadSceneWithMethodName(string name) {
		if (_isLoading) {
			return;
		}
		_isLoading = true;
		source.PlayOneShot(buttonSound);
		Invoke(name, buttonSound.length);
	}


	#region Actual Load Scene Methods

	private void LoadParentsCenter() {
		Application.LoadLevel ("ParentsCenter");
	}
	
	private void LoadMainPlay() {
		Global.LoadScene("MainPlay");
	}

	private void LoadRunningBunny() {
		Global.LoadScene("RunningBunny", Loading.TextType.Loading);
	}

	private void LoadRiddles() {
		Global.LoadScene("Riddles");
	}

	private void LoadFindCards() {
		Global.LoadScene("FindCards");
	}

	#endregion

}
