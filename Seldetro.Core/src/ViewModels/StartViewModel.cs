/*
 * Empty view model tagged with the start view type and version 1.0, adding nothing to its base.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.ViewModels
{
    [Versioning(ViewModelType.StartViewModel, "1.0")]
    public class StartViewModel : BaseViewModel<InitParams>
    {

    }
}
