/*
 * Represents the header row of a milking-effect reason list. It adds a main image, a secondary
 * image and an async command for a second action to the inherited name. The one-image constructor
 * sets SecondaryImage to an empty string and SecondaryActionCommand to a command that finishes at
 * once, so neither is null on that path.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.Terminal.MilkingPoint
{
    [Versioning(ViewModelType.MilkingEffectReasonHeaderViewModel, "1.0")]
    public class MilkingEffectReasonHeaderViewModel : MilkingEffectReasonViewModel
    {
        public MilkingEffectReasonHeaderViewModel(string name, string image) : base(name)
        {
            Image = image;
            SecondaryImage = string.Empty;
            SecondaryActionCommand = new MvxAsyncCommand(() => Task.CompletedTask);
        }

        public MilkingEffectReasonHeaderViewModel(string name, string image, string secondaryImage,
            IMvxAsyncCommand secondaryActionCommand) : base(name)
        {
            Image = image;
            SecondaryImage = secondaryImage;
            SecondaryActionCommand = secondaryActionCommand;
        }

        public string Image { get; }

        public string SecondaryImage { get; }

        public IMvxAsyncCommand SecondaryActionCommand { get; }
    }
}
