/*
 * Encodes an Image as BMP data in a MemoryStream and returns the stream's full contents as a new
 * byte array.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace mitaVio
{
    public static class ImageFunctions
    {
        public static byte[] GetByteArray(Image image)
        {
            MemoryStream cache = new MemoryStream();
            image.Save(cache, ImageFormat.Bmp);
            return cache.ToArray();
        }
    }//end class
}//end namespace
