/*
 * Hosts the wand result report screen and mirrors three view-model properties: the title, a dialog
 * view model, and the paired wand device list. Setting CurrentDialogVm dismisses the open dialog
 * and shows the dialog class that matches the new view model's runtime type. The options menu
 * shows a quick-sort icon when no devices are paired. Otherwise it fills a submenu with the paired
 * devices and highlights the current wand. Choosing a device recolors the entries and passes its
 * address to the view model. UpdateWandDevicesList runs from both the list setter and
 * OnCreateOptionsMenu, so the menu fills whichever of the two happens first.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Wand;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Wand;
using Seldetro.Core.ViewModels.Wand.Dialogs;
using Seldetro.Droid.CustomControls.Dialogs.Wand;
using Seldetro.Droid.Helpers;
using Seldetro.Droid.Utiles;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using SubMenuExtensions = Seldetro.Droid.Helpers.SubMenuExtensions;

namespace Seldetro.Droid.Views.Frags.Wand
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false)]
    [Android.Runtime.Register(nameof(WandResultReportView))]
    public class WandResultReportView : BaseFragmentView<WandResultReportViewModel>
    {
        /// <summary>
        /// These are color resource ids, resolved to real colors in SetMenuItemTextColor. The
        /// selected device entry uses SecondaryColor and all other entries use white.
        /// </summary>
        private const int SelectedMenuItemColor = Resource.Color.SecondaryColor;
        private const int UnSelectedMenuItemColor = Resource.Color.White;
        
        private View _rootView;
        private IMenuItem _quickSortItem;
        private IMenuItem _moreActionsItem;
        /// <summary>
        /// Remembers the highlighted device entry, so a new selection can reset it to the
        /// unselected color.
        /// </summary>
        private IMenuItem _selectedMenuItem;
        private ISubMenu _subMenu;

        /// <summary>
        /// Holds the last dialog shown, so the next non-null dialog view model can dismiss it
        /// first.
        /// </summary>
        private MvxDialogFragment _currentDialog;

        private List<BluetoothDeviceModel> _pairedWandDevicesList;
        private IDialogViewModel _currentDialogViewModel;

        public List<BluetoothDeviceModel> PairedWandDevicesList
        {
            get => _pairedWandDevicesList;
            // The binding calls this setter. Until OnCreateOptionsMenu has found the menu items,
            // the rebuild changes nothing, because every menu field is still null.
            set
            {
                _pairedWandDevicesList = value;
                UpdateWandDevicesList();
            }
        }

        public IDialogViewModel CurrentDialogVm
        {
            get => _currentDialogViewModel;
            set
            {
                _currentDialogViewModel = value;
                // A null view model leaves any open dialog showing. Only a non-null one replaces
                // it.
                if (_currentDialogViewModel == null)
                    return;

                _currentDialog?.Dismiss();
                ShowDialogByViewModel(_currentDialogViewModel);
            }
        }

        private void ShowDialogByViewModel(IDialogViewModel currentDialogViewModel)
        {
            string dialogName;
            // Pattern matching picks the dialog class from the view model's runtime type, and the
            // string becomes the fragment tag. An unknown type is logged and nothing new is shown.
            switch (currentDialogViewModel)
            {
                case WandErrorDialogViewModel wandErrorViewModel:
                    _currentDialog = new WandErrorDialog { ViewModel = wandErrorViewModel };
                    dialogName = "wandErrorDialog";
                    break;
                case WandResumeActionViewModel wandResumeAction:
                    _currentDialog = new WandResumeDialog { ViewModel = wandResumeAction };
                    dialogName = "wandResumeDialog";
                    break;
                case WandActionSelectViewModel wandActionSelect:
                    _currentDialog = new WandActionSelectDialog { ViewModel = wandActionSelect };
                    dialogName = "wandActionSelectDialog";
                    break;
                case WandScanningViewModel wandTagScan:
                    _currentDialog = new WandScanningDialog { ViewModel = wandTagScan };
                    dialogName = "wandScanningDialog";
                    break;
                case WandResultItemDialogViewModel wandItemResult:
                    _currentDialog = new WandResultItemDialog { ViewModel = wandItemResult };
                    dialogName = "wandResultItemDialog";
                    break;
                case WandAssignFlexTagViewModel wandFlexAssignTag:
                    _currentDialog = new WandAssignFlexTagDialog { ViewModel = wandFlexAssignTag };
                    dialogName = "wandAssignFlexTagDialog";
                    break;
                case WandMiniCowCardViewModel wandMiniCowCard:
                    _currentDialog = new WandMiniCowCardDialog { ViewModel = wandMiniCowCard };
                    dialogName = "wandMiniCowCardDialog";
                    break;
                case WandAssignEidTagViewModel wandQuickAssignTag:
                    _currentDialog = new WandAssignEidTagDialog { ViewModel = wandQuickAssignTag };
                    dialogName = "wandAssignEidTagDialog";
                    break;
                case WandUnsupportedActionViewModel wandUnsupportedActionViewModel:
                    _currentDialog = new WandUnsupportedActionDialog { ViewModel = wandUnsupportedActionViewModel };
                    dialogName = "wandTeaserDialog";
                    break;
                default:
                    Mvx.IoCProvider.Resolve<ILogService>().LogInfoAndBreak("Invalid dialog view model");
                    return;
            }

            _currentDialog.Show(FragmentManager.BeginTransaction(), dialogName);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            ParentActivity.HideActionBar(false);
            // Inflating through MvvmCross attaches the layout's declared bindings to this view's
            // data context. The null parent leaves placement to the framework, which receives the
            // returned view.
            _rootView = this.BindingInflate(Resource.Layout.wand_device_view_layout, null);
            AppThemeUtil.AddGradientBackGround(_rootView);
            
            BindViewModel();

            // Requesting an options menu makes the host call OnCreateOptionsMenu, which assigns
            // the menu fields that UpdateWandDevicesList uses.
            HasOptionsMenu = true;
            return _rootView;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.common_action_bar, menu);
            // The bluetooth icon from the shared menu is hidden here. The add icon serves as the
            // quick-sort action and the overflow icon holds the device submenu.
            menu.FindItem(Resource.Id.bluetoothIcon)?.SetVisible(false);

            _quickSortItem = menu.FindItem(Resource.Id.addIcon);
            _moreActionsItem = menu.FindItem(Resource.Id.morevert_white_24dp);
            _subMenu = _moreActionsItem?.SubMenu;

            // Runs after the fields are assigned, so a device list bound before the menu existed
            // still appears.
            UpdateWandDevicesList();
            base.OnCreateOptionsMenu(menu, inflater);
        }

        private void UpdateWandDevicesList()
        {
            SetupQuickSortMenuItem();

            // With no paired devices, the overflow item and submenu are left untouched.
            if (ViewModel.PairedWandDevicesList.IsNullOrEmpty())
                return;

            _moreActionsItem?.SetVisible(true);
            if (_subMenu == null)
                return;

            // Clearing first keeps repeated calls from stacking duplicate entries.
            _subMenu?.Clear();
            if (ViewModel.IsQuickSortAvailable)
                _subMenu?.AddQuickSortOption(Context, ViewModel.TextSource["QuickSort"]);

            for (var i = 0; i < ViewModel.PairedWandDevicesList.Count; i++)
            {
                // Each device entry uses its list index as both item id and order, and
                // OnOptionsItemSelected maps Order back into the list. For example, the third
                // device gets id 2 and order 2.
                _subMenu?.Add(0, i, i, ViewModel.PairedWandDevicesList[i].Name);
                
                int finalColor;
                // A device is highlighted when its address equals the address of
                // WandDeviceHelper.CurrentWandDevice.
                if (ViewModel.PairedWandDevicesList[i].Address == WandDeviceHelper.CurrentWandDevice?.Address)
                {
                    _selectedMenuItem = _subMenu?.GetItem(i);
                    finalColor = SelectedMenuItemColor;
                }
                else
                {
                    finalColor = UnSelectedMenuItemColor;
                }

                SetMenuItemTextColor(_subMenu?.GetItem(i), finalColor);
            }
        }

        private void SetupQuickSortMenuItem()
        {
            // The standalone icon shows only when quick sort is available and the device list is
            // null or empty.
            _quickSortItem?.SetVisible(ViewModel.IsQuickSortAvailable && ViewModel.PairedWandDevicesList.IsNullOrEmpty());
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Quick sort is recognized by title text, not by id, so any item whose formatted title
            // matches the localized QuickSort text counts.
            if (IsQuickSortMenuItem(item))
            {
                ViewModel.AppServices.NavigationService.NavigateToView(ViewModelType.QuickSortViewModel);
                return base.OnOptionsItemSelected(item);
            }

            // A leaf item from the device submenu is treated as a device entry whose Order indexes
            // PairedWandDevicesList. With a quick-sort entry present, that entry also has no
            // submenu but was already handled above.
            if (!item.HasSubMenu && _subMenu?.FindItem(item.ItemId) != null
                && item.Order >= 0 && item.Order < (ViewModel.PairedWandDevicesList?.Count ?? 0))
            {
                var targetAdr = ViewModel.PairedWandDevicesList[item.Order].Address;
                // The previous highlight is reset before the new item is colored, so only one
                // device entry keeps the selected color. The view model receives the device
                // address, not the index.
                if (_selectedMenuItem != null)
                {
                    SetMenuItemTextColor(_selectedMenuItem, UnSelectedMenuItemColor);
                }

                _selectedMenuItem = item;
                SetMenuItemTextColor(_selectedMenuItem, SelectedMenuItemColor);
                
                ViewModel.OnSelectedWandDeviceChanged(targetAdr);
            }

            return base.OnOptionsItemSelected(item);
        }

        private void SetMenuItemTextColor(IMenuItem setupItem, int color)
        {
            // The item's string form becomes a span over its full length, so the color covers the
            // whole title.
            var s = new SpannableString(setupItem.ToString());
            // ContextCompat.GetColor turns the resource id into a color value for the current
            // theme.
            s.SetSpan(new ForegroundColorSpan(new Color(ContextCompat.GetColor(Context, color))),0, s.Length(), 0);
            setupItem.SetTitle(s);
        }

        private void BindViewModel()
        {
            var bindingSet = this.CreateBindingSet<WandResultReportView, WandResultReportViewModel>();
            bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title);
            // These two bindings route view-model changes into setters that show dialogs and
            // rebuild the menu.
            bindingSet.Bind(this).For(v => v.CurrentDialogVm).To(vm => vm.CurrentDialogVm);
            bindingSet.Bind(this).For(v => v.PairedWandDevicesList).To(vm => vm.PairedWandDevicesList);
            bindingSet.Apply();
        }

        private bool IsQuickSortMenuItem(IMenuItem item)
        {
            // The formatted title may be a spannable, so titles are compared character by
            // character. A null title yields false.
            var quickSortTitle = new Java.Lang.String(ViewModel.TextSource["QuickSort"]);
            return item.TitleFormatted?.SequenceEqual(quickSortTitle) ?? false;
        }
    }
}
