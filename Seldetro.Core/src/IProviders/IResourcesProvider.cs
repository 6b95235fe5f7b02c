/*
 * Loads image resources as byte arrays, loads GIF resources asynchronously, and resolves font file
 * paths, with fontExtention defaulting to ".otf".
 */
using System.Threading.Tasks;

namespace Seldetro.Core.IProviders
{
    public interface IResourcesProvider
    {
        byte[] GetImageByteArray(string imageRes);

        Task<byte[]> GetGifAnimationByteArrayAsync(string imageRes);
        string GetFontResourcePath(string fontName, string fontExtention = ".otf");
    }
}
