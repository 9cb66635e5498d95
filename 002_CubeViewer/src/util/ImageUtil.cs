using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;

namespace CubeViewer.util
{
    public class ImageUtil
    {
        /// <summary>
        /// Fetches the picture at address + value and returns it scaled to width by height as a
        /// PNG stream at position 0, or null when it cannot be fetched or read.
        /// </summary>
        public static Stream DownLoadImage(string address, string value, string fieldName, int width, int height)
        {
            if (string.IsNullOrEmpty(address) || string.IsNullOrEmpty(value))
                return null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address + value);
                request.Timeout = 10000;
                using (WebResponse response = request.GetResponse())
                using (Stream body = response.GetResponseStream())
                using (MemoryStream data = new MemoryStream())
                {
                    body.CopyTo(data);
                    data.Position = 0;
                    using (Image image = Image.FromStream(data))
                    using (Bitmap scaled = new Bitmap(image, width, height))
                    {
                        MemoryStream stream = new MemoryStream();
                        scaled.Save(stream, ImageFormat.Png);
                        stream.Position = 0;
                        return stream;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
