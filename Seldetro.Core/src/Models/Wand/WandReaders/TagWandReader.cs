using System;
using System.Threading.Tasks;
using Seldetro.Core.Interfaces;

namespace Seldetro.Core.Models.Wand.WandReaders
{
    /// <summary>
    /// Reads single tags in the given read mode and hands each tag number on as it is read.
    /// </summary>
    public class TagWandReader : WandReader
    {
        private readonly int _readMode;

        protected override int ReadMode => _readMode;

        protected override Func<string, Task> OnReadIncoming => Wand_OnReadIncoming;

        public override event NewReadItemDelegate OnNewReadItem;

        public TagWandReader(IAppServices appServices, int readMode) : base(appServices)
        {
            _readMode = readMode;
        }

        private async Task Wand_OnReadIncoming(string tagNumber)
        {
            if (string.IsNullOrEmpty(tagNumber) || OnNewReadItem == null)
            {
                return;
            }

            await OnNewReadItem.Invoke(tagNumber);
        }
    }
}
