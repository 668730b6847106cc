/*
 * Runs in the Loading scene: it picks the caption texture from the static textType, then loads the
 * scene named by Global.sceneToLoad asynchronously while spinning quan.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public enum TextType
    {
        LoadingCamera,
        Loading
    }

    public RawImage bg;
    public RawImage text;
    public Texture[] randomBgs;
    public Texture loadingCamera;
    public Texture loading;
    public Transform quan;
    public static TextType textType = TextType.LoadingCamera;
    private float currentTime;
    private float timeStep = 0.02f;

    void Start()
    {
        text.texture = (textType == TextType.LoadingCamera) ? loadingCamera : loading;
        StartCoroutine(LoadingCoroutine());
    }

    IEnumerator LoadingCoroutine()
    {
        AsyncOperation asyncOp = Application.LoadLevelAsync(Global.sceneToLoad());

        while (!asyncOp.isDone)
        {
            currentTime += Time.deltaTime;
            // The timer resets to zero rather than carrying over, so at 60 fps (about 0.017 s per
            // frame) quan turns 10 degrees every second frame, about 300 degrees per second.
            if (currentTime > timeStep)
            {
                currentTime = 0f;
                quan.Rotate(0, 0, -10);
            }

            yield return null;
        }
    }
}
