/*
 * Collects a calving event: a destination group from metadata, with the default group preselected,
 * and newborns edited on a separate newborn view. Each add or edit serializes a NewbornsModel into
 * the navigation parameters and subscribes once to AddNewBornMessage. SetNewBorn receives the
 * result, unsubscribes, and adds, replaces or removes the list entry according to its Index. Save
 * is enabled only while a group is selected. Saving sends the Newborns list as it stands together
 * with the selected group.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.Lactation;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Infra;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(ViewModelType.CalvingActionViewModel, "1.0")]
    public class CalvingActionViewModel : ActionBaseViewModel
    {
        private ICommand _addNewbornsCommand;
        /// <summary>
        /// Token of the single AddNewBornMessage subscription. It is non-null while a result from
        /// the newborn view is awaited, and SetNewBorn clears it.
        /// </summary>
        private MvxSubscriptionToken _addNewBornToken;
        private SelectItemModel<GroupsMetaDataModel> _groupSelectedItem;
        private List<SelectItemModel<GroupsMetaDataModel>> _groupsItemsSource;
        /// <summary>
        /// Kept so OnAddNewbornsCommand can offer either the male or the female newborn groups.
        /// </summary>
        private CalvingEventMetaDataModel _metaData;
        private List<NewbornsModel> _newborns;

        public CalvingActionViewModel()
        {
            GroupsItemsSource = new List<SelectItemModel<GroupsMetaDataModel>>();
            Newborns = new List<NewbornsModel>();
        }

        /// <summary>
        ///     Only newborn list with less then 3 item, can add new automatically.
        /// </summary>
        public bool CanAddNewBorn => Newborns != null && Newborns.Count < 3;


        public List<SelectItemModel<GroupsMetaDataModel>> GroupsItemsSource
        {
            get => _groupsItemsSource;
            set => SetProperty(ref _groupsItemsSource, value);
        }

        public SelectItemModel<GroupsMetaDataModel> GroupSelectedItem
        {
            get => _groupSelectedItem;
            set
            {
                SetProperty(ref _groupSelectedItem, value);
                // Selecting or clearing a group re-evaluates the save button immediately.
                ValidSaveButton();
            }
        }

        public List<NewbornsModel> Newborns
        {
            get => _newborns;
            set
            {
                SetProperty(ref _newborns, value);
                // CanAddNewBorn is derived from Newborns, so bindings are notified whenever the
                // list is replaced.
                RaisePropertyChanged(() => CanAddNewBorn);
            }
        }

        public bool IsMale { get; set; }

        public ICommand AddNewbornsCommand
        {
            get
            {
                _addNewbornsCommand = _addNewbornsCommand ??
                                      new MvxAsyncCommand<NewbornsModel>(OnAddNewbornsCommand);
                return _addNewbornsCommand;
            }
        }

        protected override async Task OnSaveCommand()
        {
            // create the event model
            CalvingEventModel eventModel = new CalvingEventModel
            {
                Type = EventType.Calving,
                Newborns = Newborns,
            };

            if (GroupSelectedItem?.Model != null)
            {
                eventModel.DestinationGroup = GroupSelectedItem.Model.Id;
            }

            await SendEventAction(eventModel);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await this.GetMetaData<CalvingEventMetaDataModel>();
            // Set after the metadata has loaded. It decides which newborn group list
            // OnAddNewbornsCommand offers.
            IsMale = EventAction.EntityType == EntityTypes.Male;
        }

        protected override void SetMetaData<T>(T res)
        {
            _metaData = res as CalvingEventMetaDataModel;

            if (_metaData?.CowGroups != null)
            {
                // Set groups (required)
                GroupsItemsSource = SearchHelper.GetSelectItemsSource(_metaData.CowGroups, s => s.Name);
                // Preselects the group flagged IsDefault. When no group is flagged, the selection
                // is null and save stays disabled.
                GroupSelectedItem = GroupsItemsSource.FirstOrDefault(g => g.Model.IsDefault);
            }

            ValidSaveButton();
        }

        protected override void ValidSaveButton()
        {
            IsSaveButtonEnabled = GroupSelectedItem != null;
        }

        private async Task OnAddNewbornsCommand(NewbornsModel newborn)
        {
            // Only adding is capped. Editing passes a non-null newborn and proceeds even when
            // three entries exist.
            if (!CanAddNewBorn && newborn == null)
            {
                return;
            }

            var groups = IsMale ? _metaData?.MaleNewbornsGroups : _metaData?.FemaleNewbornsGroups;
            AppServices.ApplicationProvider.HideKeyBoard();

            // The date uses the current culture's short date pattern and the time is written as
            // hours and minutes. For example, 9 h 5 m becomes "09:05".
            string startDateTime = StartDate.Date.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern) + " " +
                                   StartTime.ToString(@"hh\:mm");

            InitParamsWithType<ClientNavigation> navParams = new InitParamsWithType<ClientNavigation>()
            {
                // Inset Initial date & time to init parameter.
                StringValue = startDateTime
            };

            if (newborn != null)
            {
                // if we are editing and not adding.
                newborn.Index = Newborns.IndexOf(newborn);
            }
            else
            {
                // Index -1 marks a new entry, so SetNewBorn appends it instead of replacing one.
                newborn = new NewbornsModel()
                {
                    // if we are adding new.
                    Index = -1,
                    Sex = Models.Enums.Sex.Female,
                    Condition = Condition.Alive,
                };

                // Set default value for group
                GroupsMetaDataModel groupDefault = groups?.FirstOrDefault(c => c.IsDefault);
                // The default comes from the group list chosen by IsMale. When no default exists,
                // DestinationGroup is left unset.
                if (groupDefault != null)
                {
                    newborn.DestinationGroup = groupDefault.Id;
                }
            }

            // The whole group list travels with the newborn in the serialized parameters.
            newborn.Groups = groups;
            navParams.JsonParams = JsonHelper.SerializeObject(newborn);

            // Subscribe to message
            if (_addNewBornToken == null)
            {
                // A subscription is made only when no token is held, so repeated taps before a
                // result arrives do not add duplicate handlers.
                _addNewBornToken = AppServices.MvxMessenger.SubscribeOnMainThread(new Action<AddNewBornMessage>(s =>
                {
                    SetNewBorn(s.Newborn);
                }));
            }

            await AppServices.NavigationService.NavigateToView(ViewModelType.NewBornActionViewModel, navParams);
        }

        /// <summary>
        ///     This method is connected to the <see cref="AddNewbornsCommand" /> right after we move to the new born tagging
        ///     page.
        /// </summary>
        /// <param name="newborn">if this is null, means the user canceled, otherwise is the data that the user filled</param>
        private void SetNewBorn(NewbornsModel newborn)
        {
            // Each subscription serves one result. It is removed before the message is processed,
            // so each trip to the newborn view is answered once.
            if (AppServices.MvxMessenger.HasSubscriptionsFor<AddNewBornMessage>() && _addNewBornToken != null)
            {
                AppServices.MvxMessenger.Unsubscribe<AddNewBornMessage>(_addNewBornToken);
                _addNewBornToken = null;
            }

            if (newborn == null)
            {
                return;
            }

            // Delete newborn in to Newborns
            if (newborn.IsDeleted && Newborns.ElementAtOrDefault(newborn.Index) != null)
            {
                // ElementAtOrDefault returns null for an out-of-range index, including -1.
                // Deleting a newborn that was never added therefore changes nothing.
                Newborns.RemoveAt(newborn.Index);
            }
            else if (!newborn.IsDeleted && newborn.Index == -1)
            {
                // Add newborn in to Newborns
                Newborns.Add(newborn);
            }
            else if (Newborns.ElementAtOrDefault(newborn.Index) != null)
            {
                // Update newborn in to Newborns
                Newborns[newborn.Index] = newborn;
            }

            // The list is changed in place, so SetProperty never fires and the bindings must be
            // notified explicitly. The count change also affects CanAddNewBorn.
            RaisePropertyChanged(() => Newborns);
            RaisePropertyChanged(() => CanAddNewBorn);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Fields are cleared directly, which bypasses the property setters and their
            // notifications.
            _groupSelectedItem = null;
            _groupsItemsSource = null;
            _metaData = null;
            _newborns = null;
        }
    }
}
