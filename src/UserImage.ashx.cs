/*
 * Serves a user picture as a JPEG scaled to fit a requested height and height-to-width ratio. It
 * tries sources in order: a file path resolved from imageSrc, then the image bytes stored for
 * userId, then a default image under the application base directory or its Org subfolder. Any
 * exception, such as a missing or non-numeric imgScale or imgHeiht parameter, is swallowed and
 * leaves the response without an image.
 */
using System;
using System.Linq;
using System.Web;
using System.IO;
using VALRELIO.Org.Action;
using VALRELIO.Org.Entities;
using VALRELIO.Runtime.Biz.Service;

namespace VALRELIO.Org.Web
{
    using VALRELIO.Org.Services;
    /// <summary>
    /// UserImage 的摘要说明
    /// </summary>
    public class UserImage : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {

            const string UserDefaultImage = "images/user_default.jpg";

            HttpRequest _request = context.Request;
            try
            {

                System.Drawing.Bitmap bmpObj = null;
                // The literal text "null" counts as missing, here and for userId.
                string imagePath = _request.Params["imageSrc"] != null && _request.Params["imageSrc"] != "null" ? _request.Params["imageSrc"] : null;
                float imgScale = float.Parse(_request.Params["imgScale"]);
                int imgHeight = int.Parse(_request.Params["imgHeiht"]);
                //加载图片有两处，一处从文件路径中加载，一处从用户信息中加载
                string userId = _request.Params["userId"] != null && _request.Params["userId"] != "null" ? _request.Params["userId"] : null;

                // imageSrc wins; userId is looked at only when no path is given.
                if (!string.IsNullOrEmpty(imagePath))
                {
                    var srcPath = new ActionBase().getFileSrc(imagePath);
                    if (srcPath != null && !string.IsNullOrEmpty(srcPath))
                    {
                        // A path that ActionBase cannot resolve leaves bmpObj null, which triggers
                        // the default image below.
                        bmpObj = getBmpObj(srcPath);
                    }
                }
                else if (!string.IsNullOrEmpty(userId))
                {
                    byte[] imageStreams = ServiceFactory.GetService<IUserService>().GetUserImage(long.Parse(userId)).UserImage;

                    if (imageStreams != null)
                    {
                        Stream s = new MemoryStream(imageStreams);
                        // Bytes that are not a readable image fall back to the default picture
                        // instead of failing the request.
                        try
                        {
                            bmpObj = new System.Drawing.Bitmap(s);
                        }
                        catch
                        {
                            bmpObj = null;
                        }

                    }
                }
                if (bmpObj == null)
                {

                    // 加载项目中的默认图片
                    var realpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, UserDefaultImage);
                    // Tries the default image directly under the base directory first, then under
                    // an Org subfolder.
                    if (!File.Exists(realpath))
                    {
                        realpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Org/" + UserDefaultImage);
                    }
                    bmpObj = getBmpObj(realpath);


                }


                //返回图片
                using (bmpObj)
                {
                    // The using block disposes the source bitmap once the scaled copy has been
                    // written.
                    getImage(context, bmpObj, imgHeight, imgScale);
                }

            }
            catch (Exception)
            {
            }
        }


        private System.Drawing.Bitmap getBmpObj(string imgPath)
        {
            return new System.Drawing.Bitmap(imgPath);
        }

        private void getImage(HttpContext context, System.Drawing.Bitmap bmpObj, int imgHeight, float imgScale)
        {

            // imgScale is height divided by width: a height of 120 with a scale of 1.5 gives a
            // width limit of 80.
            float imgWidth = imgHeight / imgScale;

            // Each side is capped on its own without keeping the aspect ratio: a 200x100 source
            // with limits of 80x120 becomes 80x100.
            int width = bmpObj.Width > imgWidth ? ObjectExtension.ToInteger(imgWidth, 0) : bmpObj.Width;
            int height = bmpObj.Height > imgHeight ? imgHeight : bmpObj.Height;

            using (System.Drawing.Bitmap bitMap = new System.Drawing.Bitmap(bmpObj, width, height))
            {
                MemoryStream ms = new MemoryStream();

                bitMap.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                context.Response.BinaryWrite(ms.ToArray());
            }

        }
        #region IHttpHandler 成员

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        #endregion
    }
}
