using UnityEngine;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

namespace Fancy {
    public delegate void ScreenshotDidGenerateSprite(Sprite sprite);
    public class Screenshot : MonoBehaviour {
        public AudioSource takePhotoSoundSource;

        [DllImport("__Internal", EntryPoint = "_SaveImageToPhotosAlbumWithBinaryData")]
        private static extern void _SaveImageToPhotosAlbumWithBinaryData(byte[] imageBytes, long length, string gameObject, string method);

        public static string screenshotFilePath {
            get {
                return Application.persistentDataPath + "/SceenshotImage.jpg";
            }
        }

        public void TakeScreenshot(ScreenshotDidGenerateSprite spriteCallback, GameObject savePhotoLibraryCBObject, string savePhotoLibraryCBMethod) {
            StartCoroutine(SaveScreenShot(spriteCallback, savePhotoLibraryCBObject, savePhotoLibraryCBMethod));

            if (takePhotoSoundSource) {
                takePhotoSoundSource.Play();
            }
        }

        static IEnumerator SaveScreenShot(ScreenshotDidGenerateSprite spriteCallback, GameObject savePhotoLibraryCBObject, string savePhotoLibraryCBMethod) {
            Texture2D screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            Rect rect = new Rect(0, 0, Screen.width, Screen.height);
            yield return new WaitForEndOfFrame();
            screenshot.ReadPixels(rect, 0, 0 ,true);
            screenshot.Apply();
            yield return screenshot;

            byte[] bytes = screenshot.EncodeToJPG();
            File.WriteAllBytes(screenshotFilePath, bytes);

            if (spriteCallback != null) {
                Sprite sprite = Sprite.Create(screenshot, new Rect(0, 0, screenshot.width, screenshot.height), new Vector2(0.5f, 0.5f));
                spriteCallback(sprite);
            } else {
                Destroy(screenshot);
            }

            if (!Application.isEditor) {
                SaveToPhotoLibrary(bytes, savePhotoLibraryCBObject, savePhotoLibraryCBMethod);
            }
        }

        static void SaveToPhotoLibrary(byte[] bytes, GameObject callbackObject, string callbackMethod) {
            var fileName = "Screenshot" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";
            string path = null;
        #if UNITY_ANDROID
            path = "/mnt/sdcard/DCIM/Camera";
            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
            path = Path.Combine(path, fileName);

            File.WriteAllBytes(path, bytes);

            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.augmreal.AugmrealActivity");
            jc.CallStatic("scanPhotos", path);
        #elif UNITY_IPHONE
            // The native album saver calls back with "true" or "false" once it is done.
            _SaveImageToPhotosAlbumWithBinaryData(bytes, bytes.Length, callbackObject.name, callbackMethod);
            return;
        #endif

            callbackObject.SendMessage(callbackMethod, "true");
        }
    }
}
