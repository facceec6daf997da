using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace IwbZero.ToolCommon.FileHelpers
{
    /// <summary>Image files under the site; a url is a path from the site's root.</summary>
    public static class FileUpload
    {
        private static string MapPath(string url)
        {
            return AppDomain.CurrentDomain.BaseDirectory + url;
        }

        /// <summary>Saves the image as url + fileName + ".png"; returns that url, or "error@message".</summary>
        public static string Base64ToPng(string base64, string fileName, string url)
        {
            try
            {
                using (var stream = new MemoryStream(Convert.FromBase64String(base64)))
                using (var image = Image.FromStream(stream))
                {
                    Directory.CreateDirectory(MapPath(url));
                    url = url + fileName + ".png";
                    image.Save(MapPath(url), ImageFormat.Png);
                    return url;
                }
            }
            catch (Exception e)
            {
                return "error@" + e.Message;
            }
        }

        /// <summary>
        /// Writes source to target at no more than size KB, re-encoding with a lower quality each
        /// time; on the first call a small enough file is copied as it is.
        /// </summary>
        public static bool CompressImage(string source, string target, int quality, int size, bool isFirst)
        {
            try
            {
                if (isFirst && new FileInfo(source).Length <= size * 1024L)
                {
                    File.Copy(source, target, true);
                    return true;
                }
                using (var image = Image.FromFile(source))
                {
                    var encoder = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                    var parameters = new EncoderParameters(1);
                    parameters.Param[0] = new EncoderParameter(Encoder.Quality, quality);
                    image.Save(target, encoder, parameters);
                }
                if (new FileInfo(target).Length <= size * 1024L)
                {
                    return true;
                }
                return quality > 10 && CompressImage(source, target, quality - 10, size, false);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void DeleteFile(string url)
        {
            if (File.Exists(MapPath(url)))
            {
                File.Delete(MapPath(url));
            }
        }
    }
}
