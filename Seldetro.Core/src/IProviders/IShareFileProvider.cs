/*
 * Saves a MemoryStream to a named file, reads files back as streams, and opens or shares files by
 * name.
 */
using System.IO;
using System.Threading.Tasks;

namespace Seldetro.Core.IProviders
{
    public interface IShareFileProvider
    {
        Task<bool> Save(string filename, System.IO.MemoryStream stream);
        Task<Stream> GetFileStreem(string fileName);
        void OpenAppChooser(string fileName, string title);
        void ShareFile(string fileName, string title);
    }
}
