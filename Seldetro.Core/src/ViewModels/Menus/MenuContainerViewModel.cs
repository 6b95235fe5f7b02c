/*
 * A view model taking InitParams as its navigation parameter that adds nothing to its base class
 * beyond an empty public constructor.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.ViewModels.WorkingList;
using MvvmCross.Base;
using MvvmCross.Commands;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Menus
{
    public class MenuContainerViewModel : BaseViewModel<InitParams>
    {
        public MenuContainerViewModel()
        {
        }
    }
}
