/*
 * Sends OnShowCloud true when enabled and false when disabled, which shows or hides listening
 * Cloud objects.
 */
using UnityEngine;

public class InTheSky : MonoBehaviour
{
    private void OnEnable()
    {
        EventManager.SendEvent(CustomEventType.OnShowCloud, true);
    }

    private void OnDisable()
    {
        EventManager.SendEvent(CustomEventType.OnShowCloud, false);
    }
}
