/*
 * Holds app-wide static flags and routes scene changes through the Loading scene: LoadScene stores
 * the target name and caption type, then loads Loading, which reads them back through sceneToLoad
 * and Loading.textType.
 */
using UnityEngine;
using UnityEngine.UI;

public class Global : MonoBehaviour
{
    private static string nameToLoad;
    public static bool IsOnModelSlide;
    public static bool BanClick;
    public static bool BanCamera;
    public static bool SetTimeNode;
    public static string sceneToLoad()
    {
        return nameToLoad;
    }

    public static void LoadScene(string scene)
    {
        LoadScene(scene, Loading.TextType.LoadingCamera);
    }

    public static void LoadScene(string scene, Loading.TextType loadingTextType)
    {
        Loading.textType = loadingTextType;
        nameToLoad = scene;
        Application.LoadLevel("Loading");
    }
}
