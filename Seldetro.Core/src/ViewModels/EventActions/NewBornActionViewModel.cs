/*
 * Edits one newborn entry passed in as JSON through the navigation parameter and reports the
 * outcome through an AddNewBornMessage, without saving anything itself. Initialize reads the
 * entry, builds the sex, condition and group pick lists from it, and copies its fields into bound
 * properties. The setters for ID number, sex, condition and group each re-run ValidSaveButton, so
 * the save button follows the form. Save writes the properties back into the same entry and
 * publishes it, delete flags it as deleted and publishes it, and close publishes null; each then
 * navigates back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using System.Threading.Tasks;
using Seldetro.Core.Enums;
using Seldetro.Core.Messages;
using MvvmCross.Commands;
using Seldetro.Core.Attributes;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.Lactation;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning( ViewModelType.NewBornActionViewModel, "1.0" )]
    public class NewBornActionViewModel : ActionBaseViewModel
    {
        #region Ctor
        /// <summary>
        /// The title set here is replaced in Initialize once the navigation parameter has been
        /// read.
        /// </summary>
        public NewBornActionViewModel()
        {
            Title = TextSource[ "EventActionView_AddNewborns" ];
        }
        #endregion Ctor

        #region Properties
        public string StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                SetProperty(ref _startTime, value);
            }
        }

        public string IdNumber
        {
            get
            {
                return _idNumber;
            }
            set
            {
                SetProperty(ref _idNumber, value);
                // A live female needs an ID to be saved, so changing it can switch the save button
                // on or off.
                ValidSaveButton();
            }
        }

        public string OrnNumber
        {
            get
            {
                return _ornNumber;
            }
            set
            {
                SetProperty(ref _ornNumber, value);
            }
        }

        public bool IsDeletable
        {
            get
            {
                return _isDeletable;
            }
            set
            {
                SetProperty(ref _isDeletable, value);
            }
        }

        public List<SelectItemModel<Condition>> ConditionItemsSource
        {
            get
            {
                return _conditionItemsSource;
            }
            set
            {
                SetProperty(ref _conditionItemsSource, value);
            }
        }

        public SelectItemModel<Condition> ConditionSelectedItem
        {
            get
            {
                return _conditionSelectedItem;
            }
            set
            {
                SetProperty(ref _conditionSelectedItem, value);
                ValidSaveButton();
                // Condition drives both save validity and IsAlive, so both are refreshed on every
                // change.
                SetIsDestinationGroupVisible();
            }
        }

        public List<SelectItemModel<Sex>> SexItemsSource
        {
            get
            {
                return _sexItemsSource;
            }
            set
            {
                SetProperty(ref _sexItemsSource, value);
            }
        }

        public SelectItemModel<Sex> SexSelectedItem
        {
            get
            {
                return _sexSelectedItem;
            }
            set
            {
                SetProperty(ref _sexSelectedItem, value);
                ValidSaveButton();
            }
        }

        public List<SelectItemModel<GroupsMetaDataModel>> GroupsItemsSource
        {
            get
            {
                return _groupsItemsSource;
            }
            set
            {
                SetProperty(ref _groupsItemsSource, value);
            }
        }

        public SelectItemModel<GroupsMetaDataModel> GroupSelectedItem
        {
            get
            {
                return _groupSelectedItem;
            }
            set
            {
                SetProperty(ref _groupSelectedItem, value);
                ValidSaveButton();
            }
        }

        public bool IsAlive
        {
            get
            {
                return _isAlive;
            }
            set
            {
                SetProperty(ref _isAlive, value);
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                // Created on first read and reused on later reads; the close command below works
                // the same way.
                _deletCommand = _deletCommand ?? new MvxAsyncCommand(OnDeleteCommand);
                return _deletCommand;
            }
        }

        public ICommand CloseNewbornCommand
        {
            get
            {
                _closeNewbornCommand = _closeNewbornCommand ?? new MvxAsyncCommand(OnCloseNewbornCommand);
                return _closeNewbornCommand;
            }
        }
        #endregion Properties

        #region Public Methods

        #region Command handlers

        private async Task OnCloseNewbornCommand()
        {
            // Unlike save and delete, this publishes a message with no newborn before going back.
            RaiseNewBornlMessage(null);
            await OnGoBackCommand();
        }


        private async Task OnDeleteCommand()
        {
            // The entry is flagged rather than removed, and the message receives it with IsDeleted
            // set.
            _newBorn.IsDeleted = true;
            RaiseNewBornlMessage(_newBorn);
            await OnGoBackCommand();
        }

        #endregion Command handlers

        #region Inherit methods
        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();
                StartTime = NavigationParameter.StringValue;
                // JsonParams must hold a NewbornsModel; if this yields null, the first later step
                // that reads the entry throws, and the catch logs the error, leaving the form
                // partly filled.
                _newBorn = JsonHelper.DeSerializerResponse<NewbornsModel>(NavigationParameter.JsonParams);
                Title = TextSource[ "EventActionView_Newborns_Title" ];
                // The pick lists are built before the text fields are copied, so the selections
                // already exist when validation runs.
                InitCollections();
                // An Index of -1 hides delete; any other index, for example 0, allows it.
                IsDeletable = ( _newBorn.Index == -1 ) ? false : true;
                OrnNumber = _newBorn.Orn;
                IdNumber = _newBorn.AnimalName;
                ValidSaveButton();
            }
            catch (Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
        }

        private void InitCollections()
        {
            var type = typeof(Sex);
            // Every Sex value becomes an option, and each label is looked up by a key such as
            // Enum_Sex_Female, built from the enum type name and the value.
            var sexItemModels = Enum.GetValues(type).Cast<Sex>().ToList();

            SexItemsSource = SearchHelper.GetSelectItemsSource(sexItemModels, e => TextSource[ $"Enum_{type.Name}_{e}" ]);
            // The result is null when the entry's sex matches no option, and save then stays
            // disabled.
            SexSelectedItem = SexItemsSource.FirstOrDefault(s => s.Model == _newBorn.Sex);

            var conditionType = typeof(Condition);
            var conditionModels = Enum.GetValues(conditionType).Cast<Condition>().ToList();
            ConditionItemsSource = SearchHelper.GetSelectItemsSource(conditionModels, e => TextSource[ $"Enum_{conditionType.Name}_{e}" ]);
            // Assigning this also runs ValidSaveButton and refreshes IsAlive through the setter.
            ConditionSelectedItem = ConditionItemsSource.FirstOrDefault(s => s.Model == _newBorn.Condition);

            // Without a Groups list the group picker stays empty and GroupSelectedItem stays null,
            // which keeps save disabled for a live female.
            if (_newBorn.Groups != null)
            {
                GroupsItemsSource = SearchHelper.GetSelectItemsSource(_newBorn.Groups, e => e.Name);
                // Matches the group whose Id equals the entry's DestinationGroup.
                GroupSelectedItem = GroupsItemsSource.FirstOrDefault(g => g.Model.Id == _newBorn.DestinationGroup);
            }
        }
        #endregion  Inherit methods

        #endregion Public Methods

        #region Private Methods

        private void RaiseNewBornlMessage(NewbornsModel newBorn)
        {
            // The message carries this view model as its sender, and the newborn can be null.
            AppServices.MvxMessenger.Publish(new AddNewBornMessage(this ) { Newborn = newBorn });
        }

        private void SetIsDestinationGroupVisible()
        {
            IsAlive = (ConditionSelectedItem.Model == Condition.Alive ) ? true : false;
        }
        #endregion Private Methods

        #region Protected methods
        /// <summary>
        /// Rules: sex and condition must both be chosen; a live female also needs a non-blank ID
        /// and a group. Example: male and alive with no ID enables save, while female and alive
        /// with an ID but no group disables it.
        /// </summary>
        protected override void ValidSaveButton()
        {
            if (_sexSelectedItem?.Model == null || _conditionSelectedItem?.Model == null)
            {
                IsSaveButtonEnabled = false;
                return;
            }

            if (_sexSelectedItem.Model == Sex.Female && _conditionSelectedItem.Model == Condition.Alive)
            {
                IsSaveButtonEnabled = !string.IsNullOrWhiteSpace(IdNumber) && GroupSelectedItem?.Model != null;
                return;
            }

            IsSaveButtonEnabled = true;
        }

        protected override async Task OnSaveCommand()
        {
            await Task.FromResult(0);
            _newBorn.AnimalName = IdNumber;
            _newBorn.Orn = OrnNumber;
            _newBorn.Sex = SexSelectedItem.Model;
            _newBorn.Condition = ConditionSelectedItem.Model;
            // With no group selected, the entry keeps whatever DestinationGroup it already had.
            if (_groupSelectedItem?.Model != null)
            {
                _newBorn.DestinationGroup = _groupSelectedItem.Model.Id;
            }
            // Publishes the same object it received in Initialize, now carrying the edited values.
            RaiseNewBornlMessage(_newBorn);
            await OnGoBackCommand();
        }

        protected override void SetMetaData<T>( T res )
        { }

        protected override void RaiseRefreshMessage()
        { }

        /// <summary>
        /// After the base cleanup, drops the references to the entry, the pick lists and the
        /// selections; text fields and commands are kept.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            _conditionItemsSource = null;
            _conditionSelectedItem = null;
            _groupSelectedItem = null;
            _groupsItemsSource = null;
            _newBorn = null;
            _sexItemsSource = null;
            _sexSelectedItem = null;
        }

        #endregion Protected methods

        #region Data members
        private string _startTime;
        private string _idNumber;
        private string _ornNumber;
        private bool _isDeletable;
        private List<SelectItemModel<Condition>> _conditionItemsSource;
        private List<SelectItemModel<Sex>> _sexItemsSource;
        private List<SelectItemModel<GroupsMetaDataModel>> _groupsItemsSource;
        private SelectItemModel<GroupsMetaDataModel> _groupSelectedItem;
        private SelectItemModel<Sex> _sexSelectedItem;
        private SelectItemModel<Condition> _conditionSelectedItem;
        private bool _isAlive;
        private ICommand _deletCommand;
        private ICommand _closeNewbornCommand;
        /// <summary>
        /// The entry being edited. Save and delete change this object in place before it is
        /// published.
        /// </summary>
        private NewbornsModel _newBorn;
        #endregion Data members
    }
}
