/*
 * Polled through HandleUpdate, which calls backButtonDelegate on the frame Escape is released if a
 * delegate is set; the owner must call it every frame.
 */
using UnityEngine;

namespace Fancy
{
    public class AndroidBackButtonHandler
    {
        /// <summary>
        /// 委托：检测到Android返回按键
        /// </summary>
        public delegate void AndroidBackButtonPressed();
        public AndroidBackButtonPressed backButtonDelegate;

        public void HandleUpdate()
        {
            if (Input.GetKeyUp(KeyCode.Escape) && backButtonDelegate != null)
            {
                backButtonDelegate();
            }
        }
    }
}
