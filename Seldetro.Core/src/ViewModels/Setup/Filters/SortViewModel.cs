/*
 * Drives the sort screen for one report. Initialize loads the non-default sort options of the
 * model stored under the navigation key and picks the saved selection, or else the first option,
 * along with its direction. The commands then change the selected option and the ascending flag on
 * this view model only. UpdateSortParameters copies the direction onto the selected option and
 * stores that option as the model's selection. Apply and save preferences call it before
 * publishing a RefreshMessage, while cancel publishes one with false and leaves the model's
 * selection untouched.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Filters;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.NavigationsArgs;
using Seldetro.Core.Models.Reports;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels.Setup.Filters
{
    [Versioning(ViewModelType.SortViewModel, "1.0")]
    public class SortViewModel : BaseSetupViewModel<InitParamsWithType<ActionEventToolbarParams>>
    {
        private SortFilterModel _sortFilterModel;
                        
        #region Sort & Order
        private ICommand _setAscendingCommand;
        private ICommand _setDescendingCommand;

        /// <summary>
        /// Until Initialize runs it holds a new SortModel; Initialize may still set it to null when
        /// there are no options.
        /// </summary>
        private SortModel _sortItem = new SortModel(); //Prevent null when user is not change selection
        private MvxCommand<SortModel> _sortSelectedCommand;

        private List<SortModel> _sortItems;
        private bool _isAscending;
        private string _ascendingColor;
        private string _decendingColor;

        public override async Task Initialize()
        {
            await base.Initialize();

            //Get the model form the Repo.if not exist create a new instance
            _sortFilterModel = AppServices.AppRepository.SortFilterCollection.AddOrGet(NavigationParameter.Paramater.Key);

            ToolbarWrapper.HasMenu = NavigationParameter.Paramater.HasMenu;
            ToolbarWrapper.HasSavePreferencesButton = NavigationParameter.Paramater.HasSavePreferencesButton;            
            SavePreferencesCommandDelegate = NavigationParameter.Paramater.SavePreferences;

            // Example: options D (default), K1 and K2 with no saved selection give SortItems [K1,
            // K2] and SortItem K1, with IsAscending taken from K1.
            SortItems = _sortFilterModel.SortOptions.Where(s => !s.IsDefault).ToList();
            SortItem = _sortFilterModel.SortOptionSelected ?? SortItems.FirstOrDefault();
            if (SortItem != null)
            {
                IsAscending = SortItem.IsAscending;
            }
            else
            {
                // With no option at all, the direction falls back to ascending.
                IsAscending = true;
            }            
        }

        protected override async Task OnApplyWithoutSavingCommand()
        {
            UpdateSortParameters();

            // Published after the selection is written to the model; base apply runs last.
            AppServices.MvxMessenger.Publish(new RefreshMessage(this));

            await base.OnApplyWithoutSavingCommand();
        }

        protected override async Task OnCancel()
        {
            // SortOptionSelected and the options' IsAscending stay as they were. IsSelected marks
            // set on the options while choosing do remain, since SortItems holds the model's own
            // option objects.
            AppServices.MvxMessenger.Publish(new RefreshMessage(this, false));

            await base.OnCancel();
        }

        #region Properties & Commands

        public ICommand SetAscendingCommand
        {
            get
            {
                if (_setAscendingCommand == null)
                {
                    _setAscendingCommand = new MvxCommand(() =>
                    {
                        IsAscending = true;
                    });
                }

                return _setAscendingCommand;
            }
        }

        public ICommand SetDescendingCommand
        {
            get
            {
                if (_setDescendingCommand == null)
                {
                    _setDescendingCommand = new MvxCommand(() =>
                    {
                        IsAscending = false;
                    });
                }

                return _setDescendingCommand;
            }
        }

        public ICommand SortSelectedCommand => _sortSelectedCommand
                                               ?? (_sortSelectedCommand = new MvxCommand<SortModel>(OnSelectSort));

        private void OnSelectSort(SortModel model)
        {
            SortItem = model;
        }

        /// <summary>
        /// Gets or sets the sort item collection.
        /// </summary>
        /// <value>The sort items.</value>
        public List<SortModel> SortItems
        {
            get { return _sortItems; }
            set
            {
                SetProperty(ref _sortItems, value);
            }
        }

        public SortModel SortItem
        {
            get
            {
                return _sortItem;
            }
            set
            {
                var valueTemp = value;

                // Marks IsSelected on each option by key match, so an option with the same key as
                // a different object still shows as selected. A null value leaves the marks as
                // they were and stores null.
                if (value != null && SortItems.IsNotNullOrEmpty())
                {
                    foreach (var item in SortItems)
                    {
                        //the only one the view should see as "IsSelected" is this one..                     
                        item.IsSelected = (item.Key == valueTemp.Key);
                    }
                }

                SetProperty(ref _sortItem, valueTemp);
            }
        }

        public bool IsAscending
        {
            get
            {
                return _isAscending;
            }
            set
            {
                // Colors are reassigned on every set, even when the value is unchanged. The active
                // direction gets #1999D6 and the other gets #003040.
                SetProperty(ref _isAscending, value);

                //initialize both color defaults
                if (_isAscending)
                {
                    AscendingColor = "#1999D6"; //Light Blue
                    DecendingColor = "#003040"; //Darkk Blue
                }
                else
                {
                    AscendingColor = "#003040"; //Darkk Blue
                    DecendingColor = "#1999D6"; //Light Blue
                }
            }
        }

        public string AscendingColor
        {
            get { return _ascendingColor; }
            set { SetProperty(ref _ascendingColor, value); }
        }

        public string DecendingColor
        {
            get { return _decendingColor; }
            set { SetProperty(ref _decendingColor, value); }
        }

        #endregion Properties & Commands

        #endregion Sort & Order

        /// <summary>
        /// Supplied by the navigation arguments; when absent, saving preferences does nothing at
        /// all.
        /// </summary>
        private Func<Task<WebResult<ReportSortSavingModel>>> SavePreferencesCommandDelegate { get; set; }

        protected override async Task SavePreferencesCommand()
        {
            if (SavePreferencesCommandDelegate != null)
            {
                // The selection is written to the model before the delegate runs. A refresh is
                // then published, and base save runs last.
                UpdateSortParameters();

                await SavePreferencesCommandDelegate.Invoke();

                AppServices.MvxMessenger.Publish(new RefreshMessage(this));

                await base.SavePreferencesCommand();
            }
        }
        
        /// <summary>
        /// Updates the sort parameters.
        /// </summary>
        private void UpdateSortParameters()
        {
            // The direction lives only in IsAscending until this runs, so toggling it without
            // apply or save never reaches the model.
            if (SortItem != null)
            {
                SortItem.IsAscending = IsAscending;
            }

            // A null SortItem is stored as null.
            _sortFilterModel.SortOptionSelected = SortItem;
        }
    }
}
