/*
 * Scales touch rotate and zoom speeds by 1920 over the screen height, fixed at construction; on a
 * 960-pixel-tall screen the scale is 2, giving 0.8 and 0.02.
 */
using UnityEngine;

namespace Fancy
{
    public class DeviceAdapter
    {
        public const float kDeployHeight = 1920f;

        public const float kBaseRotateSpeed = 0.4f, kBaseZoomSpeed = 0.01f;
        public readonly float deviceHeightScale, touchRotateSpeed, touchZoomSpeed;

        public DeviceAdapter()
        {
            deviceHeightScale = kDeployHeight / Screen.height;
            touchRotateSpeed = kBaseRotateSpeed * deviceHeightScale;
            touchZoomSpeed = kBaseZoomSpeed * deviceHeightScale;
        }
    }
}
