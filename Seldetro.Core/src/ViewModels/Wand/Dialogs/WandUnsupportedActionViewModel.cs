/*
 * Dialog model for an action the wand does not support; it has no members beyond those it
 * inherits.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.ViewModels.Wand.Dialogs
{
    [Versioning(ViewModelType.WandUnsupportedActionViewModel, "1.0")]
    public class WandUnsupportedActionViewModel : BaseViewModel<InitParams>, IDialogViewModel
    {
    }
}
