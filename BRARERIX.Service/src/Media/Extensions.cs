/*
 * Copies an uploaded file's content into a new byte array sized from its declared content length.
 * Two extension methods on HttpPostedFileBase do this with identical bodies.
 */
using System.Web;

namespace BRARERIX.Service.Media
{
    public static class Extensions
    {
        /// <summary>
        /// A zero ContentLength gives an empty array. The stream is read from its current position.
        /// </summary>
        public static byte[] GetDownloadBits(this HttpPostedFileBase postedFile)
        {
            var inputStream = postedFile.InputStream;
            var fileLength = postedFile.ContentLength;
            var fileData = new byte[fileLength];
            inputStream.Read(fileData, 0, fileLength);

            return fileData;
        }
        public static byte[] GetPictureBits(this HttpPostedFileBase postedFile)
        {
            var inputStream = postedFile.InputStream;
            var fileLength = postedFile.ContentLength;
            var fileData = new byte[fileLength];
            inputStream.Read(fileData, 0, fileLength);

            return fileData;
        }
    }

}
