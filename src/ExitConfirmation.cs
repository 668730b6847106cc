/*
 * Shows a modal confirm dialog from Resources under the first Canvas found, or under a new 1080 by
 * 1920 one, scales its plate in, and pauses game time when that animation ends. Confirm loads the
 * level stored by Show and Cancel destroys the dialog; both play the button sound, restore time
 * scale 1 and wait for the clip's length first.
 */
using UnityEngine;
using System.Collections;

public class ExitConfirmation : MonoBehaviour
{

    public Transform plate;
    public AudioClip btnSound;

    /// <summary>
    /// Static, so a second Show overwrites the level that any dialog already open will load.
    /// </summary>
    private static string levelName;

    bool closing;

    internal static void Show(string targetLevelName)
    {
        levelName = targetLevelName;
        // Load asset
        ExitConfirmation exit = (Instantiate(Resources.Load<GameObject>("GameExit")) as GameObject).GetComponent<ExitConfirmation>();

        Canvas canvas = GameObject.FindObjectOfType<Canvas>();
        if (!canvas)
        {
            canvas = BTool.CreateCanvas(1080, 1920);
        }

        exit.transform.SetParent(canvas.transform);
        exit.transform.localPosition = Vector3.zero;
        exit.transform.localScale = Vector3.one;

        RectTransform rt = exit.GetComponent<RectTransform>();
        // With sizeDelta zero the rect takes exactly the size spanned by its anchors.
        rt.sizeDelta = Vector2.zero;

        exit.In();
    }

    void In()
    {
        BTool.Scale(plate, Vector3.zero);
        BTool.Scale(plate, Vector3.one * 2.4f, 0.3f, BTween.EaseType.BackEaseOut, ScaleEnd);
    }

    void ScaleEnd()
    {
        // Game time pauses only once the scale-in has ended, unless a button already closes the dialog.
        if (!closing)
        {
            Time.timeScale = 0;
        }
    }

    void Out()
    {
        Time.timeScale = 1;
        Destroy(gameObject);
    }


    public void Confirm()
    {
        SoundPlayer.Play(btnSound);
        closing = true;
        // Time must run again before the delay starts, because WaitForSeconds counts scaled time
        // and would never finish at scale 0.
        Time.timeScale = 1;
        StartCoroutine(ConfirmDelay());
    }

    IEnumerator ConfirmDelay()
    {
        yield return new WaitForSeconds(btnSound.length);
        Application.LoadLevel(levelName);
    }

    public void Cancel()
    {
        SoundPlayer.Play(btnSound);
        closing = true;
        Time.timeScale = 1;
        StartCoroutine(CancelDelay());
    }

    IEnumerator CancelDelay()
    {
        yield return new WaitForSeconds(btnSound.length);
        Out();
    }
}
