/*
 * Serves as the base for side-menu pages whose subclasses supply a flat list of items. Selecting
 * an index either expands or collapses a parent's children inside that same list, or forwards the
 * item to the main view model for navigation. Expansion state lives in two places that must stay
 * in step: each parent's IsSelected flag and whether its children are present in MenuItems. The
 * back command returns to the main menu through the main view model held in the shared repository.
 * The close command hands off to the application provider.
 */
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.ViewModels.WorkingList;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Menus
{

    [Versioning(ViewModelType.SecondaryMenuViewModel, "1.0")]
    public abstract class SecondaryMenuViewModel : BaseViewModel<InitParams>
    {
        /// <summary>
        /// Available to subclasses as storage for MenuItems; the selection logic here goes through
        /// the abstract property instead.
        /// </summary>
        protected MvxObservableCollection<MenuItemModelBase> _menuItems;
        private ICommand _navigateBackCommand;
        private string _menuName;
        private string _backButtonTitle;
        /// <summary>
        /// Starts at the same default as IconColor in the main menu view model.
        /// </summary>
        private string _iconColor = "#FF000000";
        private MvxCommand _closeSideBarCommand;
        private MvxCommand<int> _selectMenuItemCommand;

        /// <summary>
        /// Subclasses supply the items; the expand logic below mutates this collection in place.
        /// </summary>
        public abstract MvxObservableCollection<MenuItemModelBase> MenuItems { get; set; }

        public string IconColor
        {
            get => _iconColor;
            set => SetProperty(ref _iconColor, value);
        }

        /// <summary>
        /// A subclass can replace the back behaviour through the setter. If the field is null, the
        /// getter lazily builds a command that calls NavigateBack, so assigning null restores that
        /// default.
        /// </summary>
        public ICommand NavigateBackCommand { get => _navigateBackCommand ?? (_navigateBackCommand = new MvxCommand(NavigateBack)); set => SetProperty(ref _navigateBackCommand, value); }
        public string MenuName { get => _menuName; set => SetProperty(ref _menuName, value); }
        public string BackButtonTitle { get => _backButtonTitle; set => SetProperty(ref _backButtonTitle, value); }

        /// <summary>
        /// Created on first access and cached, so every binding sees the same command instance.
        /// </summary>
        public MvxCommand CloseSideBarCommand => _closeSideBarCommand ?? (_closeSideBarCommand = new MvxCommand(AppServices.ApplicationProvider.CloseSideBarMenu));
        /// <summary>
        /// Indices refer to positions in the current MenuItems, which shift as parents expand. For
        /// example, after expanding a parent at 2 with two children, the item that was at 3 is now
        /// at 5.
        /// </summary>
        public MvxCommand<int> SelectMenuItemCommand => _selectMenuItemCommand ?? (_selectMenuItemCommand = new MvxCommand<int>(index =>
                                                        {
                                                            // Parents toggle expansion instead of navigating;
                                                            // children and plain items navigate.
                                                            if ((MenuItems[index] is SecondaryMenuParentItem item))
                                                            {
                                                                // IsSelected doubles as the expanded flag: true
                                                                // means this parent's children currently sit in the
                                                                // list.
                                                                if (item.IsSelected)
                                                                {
                                                                    item.IsSelected = false;
                                                                    // Relies on the children sitting directly after the
                                                                    // parent; removing by count assumes the child list
                                                                    // has not changed since expansion.
                                                                    MenuItems.RemoveRange(index + 1, item.Children.Count);
                                                                }
                                                                else
                                                                {
                                                                    item.IsSelected = true;
                                                                    // Children are inserted in order right after the
                                                                    // parent, e.g. parent at 2 with two children fills 3
                                                                    // and 4.
                                                                    var position = index + 1;
                                                                    item.Children.ForEach(i => MenuItems.Insert(position++, i));
                                                                }

                                                                // Returning here keeps parent items from ever being
                                                                // forwarded for navigation.
                                                                return;
                                                            }

                                                            AppServices.AppRepository.MainVm?.SelectMenuItemCommand.Execute(MenuItems[index]);
                                                        }));


        private void NavigateBack()
        {
            // Assumes MainVm is set; unlike item selection this call is not null-guarded.
            AppServices.AppRepository.MainVm.ToMainMenu();
        }

    }
}
