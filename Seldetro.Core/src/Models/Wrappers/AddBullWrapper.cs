/*
 * Represents one bull row in an editable list. The row pairs an autocomplete search over sires,
 * whose selected item is the row's Bull, with a two-entry popup menu and commands that hand this
 * row back to callbacks owned by the caller. The constructor stores the callbacks, creates the
 * search model, subscribes to its selection change, lets the owner fill the search through
 * initAutoComplete, and then builds the menu. Whenever a non-null sire is selected,
 * checkBullAssignOtherGroup receives this row and that sire. Every callback may be null, in which
 * case its command does nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Seldetro.Core.Converters;
using Seldetro.Core.Infra;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Infra;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Wrappers
{
	public class AddBullWrapper : MvxNotifyPropertyChanged
	{
		private readonly Action<AddBullWrapper> _openCloseMenu;
		private readonly Action<AddBullWrapper> _manageSire;
        private readonly Action<AddBullWrapper> _removeBull;
        private readonly Action<AddBullWrapper> _addSire;
        private readonly Action<AddBullWrapper, SireModel> _checkBullAssignOtherGroup;
        private bool _moreActionListVisible;
        private AutoCompleteSearchModel<SireModel> _sireInfoSearch;
        public ObservableCollection<SetupMenu> Menu { get; set; }

        /// <summary>
        /// Reading returns the selected item's model, or null when there is no search or no
        /// selection. Writing selects the entry whose Id equals the given sire's Id; for a null
        /// value, the comparison is made against null.
        /// </summary>
        public SireModel Bull { get => SireInfoSearch?.SelectedItem?.Model; set { var sire = value; SireInfoSearch?.SelectModel(s => s.Id == sire?.Id); } }

        public bool MoreActionListVisible { get => _moreActionListVisible; set => SetProperty(ref _moreActionListVisible, value); }

        public AutoCompleteSearchModel<SireModel> SireInfoSearch { get => _sireInfoSearch; set { _sireInfoSearch = value; RaisePropertyChanged(() => SireInfoSearch); } }

        private ICommand _openCloseMenuCommand;
		public ICommand OpenCloseMenuCommand => _openCloseMenuCommand ?? (_openCloseMenuCommand = new MvxCommand(() => _openCloseMenu?.Invoke(this)));

        private ICommand _removeBullCommand;
		public ICommand RemoveBullCommand => _removeBullCommand ?? (_removeBullCommand = new MvxCommand(() => _removeBull?.Invoke(this)));

        private ICommand _addSireCommand;
        public ICommand AddSireCommand => _addSireCommand ?? (_addSireCommand = new MvxCommand(() => _addSire?.Invoke(this)));

        private ICommand _manageSireCommand;
        public ICommand ManageSireCommand => _manageSireCommand ?? (_manageSireCommand = new MvxCommand(() => _manageSire?.Invoke(this)));

        public IndexerProvider<string, string> TextSource { get; }

        public AddBullWrapper(SireModel sire, IndexerProvider<string, string> textSource, Action<AddBullWrapper> openCloseMenu, Action<AddBullWrapper> removeBull, Action<AddBullWrapper> addSire, Action<AddBullWrapper> manageSire, Action<AutoCompleteSearchModel<SireModel>, SireModel> initAutoComplete, Action<AddBullWrapper, SireModel> checkBullAssignOtherGroup)
        {
            TextSource = textSource;
            _openCloseMenu = openCloseMenu;
            _removeBull = removeBull;
            _addSire = addSire;
            _manageSire = manageSire;
            _checkBullAssignOtherGroup = checkBullAssignOtherGroup;


            SireInfoSearch = new AutoCompleteSearchModel<SireModel>(true);
            // Unsubscribing before subscribing keeps this handler attached only once.
            SireInfoSearch.SelectedItemChanged -= SireInfoSearch_SelectedItemChanged;
            SireInfoSearch.SelectedItemChanged += SireInfoSearch_SelectedItemChanged;

            // Runs after the subscription, so if the owner selects a sire here and the search
            // raises SelectedItemChanged, the other-group check already runs for it.
            initAutoComplete?.Invoke(SireInfoSearch, sire);

            // The menu entries reuse the cached AddSireCommand and ManageSireCommand, and only the
            // second entry is marked IsLast.
            Menu = new ObservableCollection<SetupMenu>()
            {
                new SetupMenu(){Color = "#003040",Title = TextSourceValueConverter.Instance.GetTranslation("EventActionView_AddNewBull"),Command = AddSireCommand},
                new SetupMenu(){Color = "#003040",Title = TextSourceValueConverter.Instance.GetTranslation("EventActionView_ManageSireList"),Command = ManageSireCommand,IsLast = true}
            };
        }

        void SireInfoSearch_SelectedItemChanged(SelectItemModel<SireModel> wrapper)
        {
            // A cleared selection, meaning a null wrapper or a null model, skips the check.
            if (wrapper?.Model == null) return;
            _checkBullAssignOtherGroup?.Invoke(this, wrapper.Model);
        }
    }
}
