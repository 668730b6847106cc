/*
 * OK destroys this UI object; the link button opens the card download address in a browser.
 */
using UnityEngine;

public class CardDownloadUI : MonoBehaviour {
	public void OKButtonPressed() {
		Destroy (gameObject);
	}

	public void DownloadLinkPressed() {
		Application.OpenURL (ZalveNix.CardStore.cardDownloadLink);
	}
}
