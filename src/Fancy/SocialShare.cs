/*
 * Creates one shared instance on the first Instance() call, and its private constructor registers
 * the share platform with HandyShare at that point, so registration runs once. Both share methods
 * pass their target to ShareImage, which hands the image path to HandyShare.
 */
namespace Fancy
{
    public class SocialShare
    {
        private SocialShare()
        {
            //1. RegisterPlatform
            HandyShare.RegisterPlatform(HandyShare.RegisterPlatformType.Weixin, "YOUR_WEIXIN_APP_ID");
        }

        private static SocialShare _instance = null;

        public static SocialShare Instance()
        {
            if (_instance == null)
            {
                _instance = new SocialShare();
            }

            return _instance;
        }

        //分享到微信
        public void ShareImageToWeixin(string imageFilePath)
        {
            ShareImage(HandyShare.ShareTo.Weixin, imageFilePath);
        }

        //分享到朋友圈
        public void ShareImageToWeixinMoments(string imageFilePath)
        {
            ShareImage(HandyShare.ShareTo.WeixinMoments, imageFilePath);
        }

        public void ShareImage(HandyShare.ShareTo shareTo, string imageFilePath)
        {

            //3. ShareImage
            HandyShare.ShareImage (shareTo, imageFilePath, "title");

        }
    }
}
