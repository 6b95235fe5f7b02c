/*
 * Backs the side menu. Its items live in the app repository's shared collection rather than in a
 * field, so reading or assigning MenuItems goes through that store. Item selection is forwarded to
 * the main view model registered there. Start sets the farm-name title, and ViewCreated registers
 * this instance as the repository's menu view model.
 */
using System.Collections.ObjectModel;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Models.Infra;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Menus
{
    [Versioning(ViewModelType.MenuViewModel, "1.0")]
    public class MenuViewModel : BaseViewModel<InitParams>
    {
        private string _farmName;
        private string _iconColor = "#FF000000";
        private MvxCommand _closeSideBarCommand;
        private MvxCommand<int> _selectMenuItemCommand;

        public ObservableCollection<MenuItemModel> MenuItems
        {
            get => AppServices.AppRepository.SharedMenuItems;
            set
            {
                AppServices.AppRepository.SharedMenuItems = value;
                RaisePropertyChanged(() => MenuItems);
            }
        }

        public string IconColor
        {
            get => _iconColor;
            set => SetProperty(ref _iconColor, value);
        }

        /// <summary>
        /// Wraps the current shared items in a new collection, or an empty one when none exist, so
        /// bindings see a new instance. It then asks the repository to set the menu items with the
        /// current text source.
        /// </summary>
        public void ReloadItems()
        {
            if (AppServices.AppRepository.SharedMenuItems == null)
            {
                MenuItems = new ObservableCollection<MenuItemModel>();
            }
            else
            {
                MenuItems = new ObservableCollection<MenuItemModel>(AppServices.AppRepository.SharedMenuItems);
            }
            AppServices.AppRepository.SetMenuItems(TextSource);
        }

        public string FarmName
        {
            get => _farmName;
            set => SetProperty(ref _farmName, value);
        }

        public string BaseUrl
        {
            get
            {
                // Outside dev mode the URL is exposed as an empty string.
                if (!AppConsts.IsDevMode())
                {
                    return "";

                }

                return AppServices.LoginService.BaseUrl;
            }
        }

        public MvxCommand CloseSideBarCommand => _closeSideBarCommand ?? (_closeSideBarCommand = new MvxCommand(AppServices.ApplicationProvider.CloseSideBarMenu));

        public MvxCommand<int> SelectMenuItemCommand => _selectMenuItemCommand ?? (_selectMenuItemCommand = new MvxCommand<int>(index =>
        {
            // The index comes from the view and is resolved against MenuItems. Nothing happens
            // when no main view model is registered.
            AppServices.AppRepository.MainVm?.SelectMenuItemCommand.Execute(MenuItems[index]);
        }));

        public override void Start()
        {

            base.Start();
            SetMenuTitle();
        }

        public void SetMenuTitle()
        {
            var farmName = AppServices.LoginService?.LoginData?.FarmName;

            // The title is replaced only when empty or different from the login's farm name. That
            // name is null when the login service or its data is missing.
            if (string.IsNullOrEmpty(FarmName) || !FarmName.Equals(farmName))
            {
                FarmName = farmName;
            }
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            AppServices.AppRepository.MenuVm = this;
        }
    }
}
