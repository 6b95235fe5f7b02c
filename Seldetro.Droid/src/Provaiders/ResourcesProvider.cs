/*
 * Loads raw bytes from the Android asset store of the application context and builds asset paths
 * for fonts. Both byte readers copy the whole asset into a memory stream and return its array. The
 * GIF reader appends the extension itself, so its callers pass the name without it.
 */
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Seldetro.Core.IProviders;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// Reads images and GIF animations from the app's assets; fonts live under "Fonts/" there.
    /// </summary>
    public class ResourcesProvider : IResourcesProvider
    {
        private const string FontsFolder = "Fonts";
        private const string GifExtension = ".gif";

        /// <summary>
        /// imageRes is opened exactly as given, so it must carry its own folder and extension.
        /// </summary>
        public byte[] GetImageByteArray(string imageRes)
        {
            using (var asset = Application.Context.Assets.Open(imageRes))
            using (var bytes = new MemoryStream())
            {
                asset.CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        public async Task<byte[]> GetGifAnimationByteArrayAsync(string imageRes)
        {
            using (var asset = Application.Context.Assets.Open(imageRes + GifExtension))
            using (var bytes = new MemoryStream())
            {
                await asset.CopyToAsync(bytes);
                return bytes.ToArray();
            }
        }

        /// <summary>
        /// Example: fontName "Bold" with the default extension gives "Fonts/Bold.otf".
        /// </summary>
        public string GetFontResourcePath(string fontName, string fontExtention = ".otf")
        {
            return $"{FontsFolder}/{fontName}{fontExtention}";
        }
    }
}
