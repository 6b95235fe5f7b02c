/*
 * Provides the shared shell for an entity card screen. It holds the entity's id, type, application
 * plan, info model, orientation, toolbar and a dictionary of tab view models, and leaves building
 * tabs, loading them and fetching info to subclasses. Initialize passes the navigation parameter's
 * entity id and navigation value to CreateEntityCard, which stores them. Setting NavigationParam
 * to a new value then calls SetSelectedTabAndChart, so a subclass must have its tabs ready before
 * that point. Orientation arrives through the messenger while subscribed, and a name change
 * triggers a new info fetch.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Messages;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Base;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.Models.Wrappers;
using MvvmCross.Plugin.Messenger;

namespace Seldetro.Core.ViewModels.Cards.CowCard
{
    /// <summary>
    /// EntityInfoModel is a type parameter constrained to BaseInfoModel, and it fixes the type of
    /// EntityInfo for each concrete card.
    /// </summary>
    [Versioning(ViewModelType.BaseEntityCardViewModel)]
    public abstract class BaseEntityCardViewModel<EntityInfoModel> : BaseViewModel<InitParams>,
        ITabsContainer<CardTabs>, IBaseEntityCardViewModel
        where EntityInfoModel : BaseInfoModel
    {
        /// <summary>
        /// Token of the current OrientationChangedMessage subscription; it is null when not
        /// subscribed and is cleared by UnSubscribOrientationChanged.
        /// </summary>
        MvxSubscriptionToken _localSetupToken;
        Navigation _navigationParam;
        CardTabs _selectedTab;
        protected BaseEntityCardViewModel()
        {

        }
        public bool FromPresenter { get; set; }
        public bool IsFinishingEntity { get; set; }
        public abstract string EntityName { get; }
        public abstract bool IsInMemberTabs { get; }
        public virtual EntityInfoModel EntityInfo { get; set; }

        public Navigation NavigationParam
        {
            set
            {
                // SetProperty returns true only when the value differs, so assigning the same
                // navigation value again does not rerun tab selection.
                if (SetProperty(ref _navigationParam, value))
                    SetSelectedTabAndChart();
            }
            get => _navigationParam;
        }
        public CardTabs SelectedTab
        {
            get => _selectedTab;
            set => SetProperty(ref _selectedTab, value);
        }
        public Dictionary<CardTabs, IMvxViewModel> Tabs { get; protected set; }

        MvxAsyncCommand<int> _selectedTabCommand;
        public MvxAsyncCommand<int> SelectedTabCommand
        {
            // The command is built once on first access and then reused. The int from the view is
            // cast to CardTabs, so it has to match one of that enum's values.
            get => _selectedTabCommand ?? (_selectedTabCommand = new MvxAsyncCommand<int>(async (tabId) =>
                   {
                       await OnSelectedTabCommand((CardTabs)tabId);
                   }));
        }

        /// <summary>
        /// Initializes the current tab
        /// </summary>
        public abstract Task InitCurrentTab();
        /// <summary>
        /// Initializes all possible tabs
        /// </summary>
        public abstract Task InitTabs();

        /// <summary>
        /// Selected the specified tab
        /// </summary>
        /// <param name="tabIndex">Tab index.</param>
        public abstract Task OnSelectedTabCommand(CardTabs tabIndex);

        int _entityId;
        /// <summary>
        /// Gets and sets the needed entityId for card View
        /// </summary>
        public virtual int EntityId
        {
            get { return _entityId; }
            set
            {
                // Unlike the SetProperty-based properties, this raises a change notification even
                // when the same id is assigned again.
                _entityId = value;
                RaisePropertyChanged(nameof(EntityId));
            }
        }

        ApplicationPlan _entityApplicationPlan;
        /// <summary>
        /// Gets and sets EntityApplicationPlan for card View
        /// </summary>
        public virtual ApplicationPlan EntityApplicationPlan
        {
            get => _entityApplicationPlan;
            set
            {
                _entityApplicationPlan = value;
                RaisePropertyChanged(nameof(EntityApplicationPlan));
            }
        }

        EntityTypes _entityType;
        /// <summary>
        /// Gets and sets EntityType for card View
        /// </summary>
        public virtual EntityTypes EntityType
        {
            get => _entityType;
            set
            {
                _entityType = value;
                RaisePropertyChanged(nameof(EntityType));
            }
        }

        /// <summary>
        /// Gets the entity information.
        /// </summary>
        /// <returns>The entity info.</returns>
        public abstract Task GetEntityInfo();

        CoreOrientation _orientation;
        /// <summary>
        /// Gets and sets the Orientation
        /// </summary>
        public CoreOrientation Orientation
        {
            get => _orientation;
            set => SetProperty(ref _orientation, value);
        }

        CardToolbarWrapper _toolbarViewModel;
        public CardToolbarWrapper ToolbarViewModel
        {
            get => _toolbarViewModel;
            set => SetProperty(ref _toolbarViewModel, value);
        }

        public virtual void SetSelectedTabAndChart()
        {
            
        }

        /// <summary>
        /// The id is stored before the navigation value, so SetSelectedTabAndChart, which runs from
        /// the NavigationParam setter, already sees the new EntityId. The returned task is already
        /// complete.
        /// </summary>
        public virtual Task CreateEntityCard(int entityId, Navigation navigationParams)
        {
            EntityId = entityId;
            NavigationParam = navigationParams;
            return Task.FromResult(false);
        }

        public override Task Initialize()
        {
            return CreateEntityCard(NavigationParameter.EntityId, NavigationParameter.NavigationParams);
        }

        public void SubscribOrientationChanged()
        {
            // A new subscription is taken on every call. The held token is released first only
            // when the messenger reports subscriptions for this message type and a token exists.
            if (AppServices.MvxMessenger.HasSubscriptionsFor<OrientationChangedMessage>())
            {//If this is already subscripbed - it will cuse a leak on iOS
                if (_localSetupToken != null)
                    UnSubscribOrientationChanged();
            }

            // SubscribeOnMainThread delivers each message on the UI thread, so the Orientation
            // change notification is raised there.
            _localSetupToken = AppServices.MvxMessenger.SubscribeOnMainThread<OrientationChangedMessage>(o =>
            {
                Orientation = o.Orientation;
            });
        }

        public void UnSubscribOrientationChanged()
        {
            if (_localSetupToken != null)
            {
                AppServices.MvxMessenger.Unsubscribe<OrientationChangedMessage>(_localSetupToken);
                _localSetupToken = null;
            }
        }

        public void OnEntityNameChaged(string entityName)
        {
            // The new name is not used; the whole entity info is fetched again without awaiting,
            // so this returns before the fetch ends.
            GetEntityInfo().SafeFireAndForget();
        }
    }
}
