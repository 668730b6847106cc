/*
 * Short-lived message bubble. It sets the text, enlarges its background for long messages, and
 * destroys itself after a delay that depends on length unless auto-dismiss is off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ToastPanelUI : MonoBehaviour
{
    public Image toastBg;
    public Text toastText;

    public const int kToastShortLifeMaxTextLength = 15;
    public const float kToastShortLifeTime = 1.5f;
    public const float kToastLongLifeTime = 3f;

    public const float kTextVerticalMargin = 20.0f;
    public const float kTextHorizontalMargin = 40f;
    public const float kLineSpace = 10.0f;

    // show text.
    public void ShowTextContent(string content)
    {
        ShowTextContent(content, true);
    }

    // show text with dismiss place or not.
    public void ShowTextContent(string content, bool autoDismiss)
    {
        toastText.text = content;
        AutoResizeForText(content);
        if (autoDismiss)
        {
            // calculate dismiss time.
            float delay = content.Length > kToastShortLifeMaxTextLength ? kToastLongLifeTime : kToastShortLifeTime;

            StartCoroutine(HideToastWithDelay(delay));
        }
    }

    //  auto resize for text content.
    private void AutoResizeForText(string text)
    {
        // Messages of 15 characters or fewer keep the prefab's size and alignment.
        if (text.Length > kToastShortLifeMaxTextLength)
        {
            RectTransform bgRect = toastBg.GetComponent<RectTransform>();
            // For example, a 600-wide background leaves 520 for text.
            float width = bgRect.sizeDelta.x - 2 * kTextHorizontalMargin;
            Vector2 textRectInBg = SizeForText(text, width, toastText.fontSize);
            // Continuing the example: 520 by 150 for the text gives a 600 by 190 background.
            Vector2 bgSize = new Vector2(textRectInBg.x + 2 * kTextHorizontalMargin, textRectInBg.y + kTextHorizontalMargin);
            bgRect.sizeDelta = bgSize;
            toastText.alignment = TextAnchor.MiddleLeft;
        }
    }

    private Vector2 SizeForText(string text, float width, int fontSize)
    {
        // The width is truncated before dividing: 520 / 40 gives 13, plus 1 is 14 characters; 30
        // characters then give 30 / 14 = 2, plus 1 is 3 lines, and (40 + 10) * 3 is 150.
        int charPerLine = (int)width / fontSize + 1;
        int lines = text.Length / charPerLine + 1;
        return new Vector2(width, (fontSize + kLineSpace) * lines);
    }

    // hide self after delay.
    IEnumerator HideToastWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Removes the whole toast object, so each toast is used only once.
        Destroy(gameObject);
    }

}
