/*
 * Builds report-list screens that can show one list per application package, plus a generic base
 * view model shared by screens. InitProps fills Items with one WrapperReportList per package and
 * sets the selected page through CurrentItem and CurrentItemIndex. ApiCall and
 * UpdateSortingApiCall choose a data-service request from ReportListType and CurrentItem. The
 * overridden IsRefreshing, CloseSwipe and ReportItems setters copy state into each page wrapper.
 * Swipe methods move the selected page, clear sort options and refresh. BaseViewModel supplies a
 * lazily created AppServices, a progress dialog driven by IsLoading, lifecycle trace logging and
 * network-error registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.ViewModels.Reports;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Wrappers;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Attributes;
using Seldetro.Core.Interfaces;

namespace Seldetro.Core.ViewModels
{
    /// <summary>
    /// Abstract report-list view model whose pages are keyed by ApplicationPackage; derived classes
    /// supply ReportListType and SetIfCanAddEntity.
    /// </summary>
    [Versioning(ViewModelType.BaseReportListViewModel, "1.0")]
    public abstract class BaseReportListViewModel : BaseReportsViewModel
    {
        const int Prefix = 1;
        private bool _isSearchOpen;
        private bool _canAddEntity;
        private int _currentItemIndex;
        private bool _showPagerControl;
        /// <summary>
        /// Backing store for Items; SetCurrentIndex maps a page index to a key through ElementAt
        /// over this dictionary's enumeration, and InitProps pairs index 0 with the first key
        /// enumerated.
        /// </summary>
        private Dictionary<ApplicationPackage, WrapperReportList> _items;
        private bool _isActionListOpen;

        public abstract ReportListType ReportListType { get; }

        /// <summary>
        /// InitProps reads the abstract ReportListType while the base constructor runs, so a
        /// derived override must not depend on fields that the derived constructor body sets.
        /// </summary>
        public BaseReportListViewModel()
        {
            InitProps();
        }

        private void InitProps()
        {
            // The configured package decides how many pages exist.
            var package = AppServices.BizModelRepository.ApplicationPackage;
            Items = new Dictionary<ApplicationPackage, WrapperReportList>();
            switch (package)
            {
                // Example: Coexist with AnimalList gives {Breeding, Finishing}, Count 2, pager
                // shown, Breeding selected; Coexist with BranchList gives only Finishing, so no
                // pager.
                case ApplicationPackage.Coexist:

                    if (ReportListType != ReportListType.BranchList)
                    {
                        Items.AddOrUpdate(ApplicationPackage.Breeding, new WrapperReportList(RefreshCommand));
                    }
                    Items.AddOrUpdate(ApplicationPackage.Finishing, new WrapperReportList(RefreshCommand));
                    break;
                default:
                    Items.AddOrUpdate(package, new WrapperReportList(RefreshCommand));
                    break;
            }
            
            // Runs after the switch so the count includes every page that was added.
            ShowPagerControl = Items.Count > 1;
            // Each switch branch adds at least one entry, so FirstOrDefault here picks a real
            // page.
            CurrentItem = Items.Keys.FirstOrDefault();
            CurrentItemIndex = 0;
        }

        /// <summary>
        /// Passed to every analytics call, so events report which package page was active.
        /// </summary>
        public bool IsFinishingEntity => CurrentItem == ApplicationPackage.Finishing;

        /// <summary>
        /// Runs at the start of every ApiCall, before the request is chosen.
        /// </summary>
        public abstract void SetIfCanAddEntity();
        /// <summary>
        /// Only the Breeding page of AnimalList, GroupList or CulledList maps to a request;
        /// GetGroupsBreeding takes the limit before the filter text, unlike the other two calls.
        /// </summary>
        protected override Task<WebResult<ReportResponseModel>> ApiCall()
        {
            SetIfCanAddEntity();
            if (ReportListType == ReportListType.AnimalList && CurrentItem == ApplicationPackage.Breeding)
            {
                return AppServices.DataService.GetAnimalsBreeding(SortFilterModel.FilterText, LimitReport, SortFilterModel.SortText);
            }
            if (ReportListType == ReportListType.GroupList && CurrentItem == ApplicationPackage.Breeding)
            {
                return AppServices.DataService.GetGroupsBreeding(LimitReport, SortFilterModel.FilterText, SortFilterModel.SortText);
            }
            if (ReportListType == ReportListType.CulledList && CurrentItem == ApplicationPackage.Breeding)
            {
                return AppServices.DataService.GetCulledBreeding(SortFilterModel.FilterText, LimitReport, SortFilterModel.SortText);
            }
            // Reached for any Finishing page or for BranchList; the caller then gets an empty
            // WebResult instead of data.
            AppServices.LogService.LogInfoAndBreak($"missing ReportListType {ReportListType}, ApplicationPackage {CurrentItem}");
            return Task.FromResult(new WebResult<ReportResponseModel>());
        }

      

        /// <summary>
        /// Saves the current sort only when the last response has Meta and the sort model has a
        /// value to save, reusing that report's uid and time.
        /// </summary>
        protected override Task<WebResult<ReportSortSavingModel>> UpdateSortingApiCall()
        {
            if (ReportResponse?.Meta != null)
            {
                if (SortFilterModel?.SortTextForSaveModel != null)
                {
                    var model = new ReportSortSavingModel
                    {
                        ReportUid = ReportResponse.Meta.ReportUid,
                        PastReportTime = ReportResponse.Meta.ReportTime,
                        NewSortBy = SortFilterModel.SortTextForSaveModel
                    };
                    // BranchList and any non-Breeding page fall through with no request and no
                    // log; only an unlisted type reaches the log.
                    switch (ReportListType)
                    {
                        case ReportListType.BranchList:
                            break;
                        case ReportListType.AnimalList:
                            if (CurrentItem == ApplicationPackage.Breeding)
                            {
                                return AppServices.DataService.SaveReportSortingAnimalListBreeding(model);
                            }
                            break;
                        case ReportListType.GroupList:
                            if (CurrentItem == ApplicationPackage.Breeding)
                            {
                                return AppServices.DataService.SaveReportSortingGroupListBreeding(model);
                            }
                            break;
                        case ReportListType.CulledList:
                            if (CurrentItem == ApplicationPackage.Breeding)
                            {
                                return AppServices.DataService.SaveReportSortingCulledListBreeding(model);
                            }
                            break;
                        default:
                            AppServices.LogService.LogInfoAndBreak($"missing ReportListType {ReportListType}, ApplicationPackage {CurrentItem}");
                            break;
                    }
                }
            }
            // Every path that sends nothing ends here with an empty result.
            return Task.FromResult(new WebResult<ReportSortSavingModel>());
        }

       
        /// <summary>
        /// Prefixes the title with the localized package name when several pages exist; null or
        /// empty titles pass through unchanged.
        /// </summary>
        public override string Title
        {
            get { return base.Title; }
            set
            {
                string newValue = value;
                if (!string.IsNullOrEmpty(newValue) && ShowPagerControl)
                {
                    // Example: with CurrentItem Finishing the key is
                    // "ApplicationPackage_Finishing", and its text plus a space goes before the
                    // given title.
                    var text = string.Format("{0}_{1}", nameof(ApplicationPackage), this.CurrentItem); 
                    newValue = this.TextSource[text] + " " + newValue;
                }

                base.Title = newValue;
            }
        }

        public bool IsSearchOpen
        {
            get { return _isSearchOpen; }
            set
            {
                // IsAddButtonVisible depends on this value, so its change is raised too.
                this.SetProperty(ref _isSearchOpen, value, async() =>
                {
                    await this.RaisePropertyChanged(() => IsAddButtonVisible);
                });
            }
        }

        public bool CanAddEntity
        {
            get { return _canAddEntity; }
            set
            {
                // Same reason as IsSearchOpen: the add button visibility is derived from this
                // flag.
                this.SetProperty(ref _canAddEntity, value, async () =>
                {
                    await this.RaisePropertyChanged(() => IsAddButtonVisible);
                });

            }
        }

       

        /// <summary>
        /// The add button hides while search is open, even when adding is allowed.
        /// </summary>
        public bool IsAddButtonVisible => CanAddEntity && !IsSearchOpen;

        public int CurrentItemIndex
        {
            get { return _currentItemIndex; }
            set { this.SetProperty(ref _currentItemIndex, value); }
        }

        public bool ShowPagerControl
        {
            get { return _showPagerControl; }
            set { this.SetProperty(ref _showPagerControl, value); }
        }

        public Dictionary<ApplicationPackage, WrapperReportList> Items
        {
            get { return _items; }
            set { this.SetProperty(ref _items, value); }
        }

        /// <summary>
        /// Unlike the SetProperty-based properties, this raises a change on every set, including
        /// when the value is unchanged.
        /// </summary>
        public bool IsActionListOpen
        {
            get => _isActionListOpen;
            set
            {
                _isActionListOpen = value;
                RaisePropertyChanged(nameof(IsActionListOpen));
            }
        }

        /// <summary>
        /// Each non-null page wrapper receives the value read back through the getter, so the
        /// wrappers mirror what the base stored.
        /// </summary>
        public override bool IsRefreshing
        {
            get => base.IsRefreshing;
            set
            {
                base.IsRefreshing = value;
                if (Items.IsNotNullOrEmpty())
                {
                    foreach (var item in Items)
                    {
                        if (item.Value != null)
                        {
                            item.Value.IsRefreshing = IsRefreshing;
                        }
                    }
                }
               
            }
        }

        /// <summary>
        /// Pushes the swipe-close state to every non-null page wrapper the same way IsRefreshing
        /// does.
        /// </summary>
        public override bool CloseSwipe
        {
            get => base.CloseSwipe;
            set
            {
                base.CloseSwipe = value;
                if (Items.IsNotNullOrEmpty())
                {
                    foreach (var item in Items)
                    {
                        if (item.Value != null)
                        {
                            item.Value.CloseSwipe = CloseSwipe;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The selected page receives the new rows; every other page with a list is reset to an
        /// empty list so it holds no rows from a previous load.
        /// </summary>
        public override List<ReportRowViewModel> ReportItems
        {
            get => base.ReportItems;
            set
            {
                base.ReportItems = value;
                // With no Items the loop simply does nothing.
                var items = Items ?? new Dictionary<ApplicationPackage, WrapperReportList>();
                foreach (var item in items)
                {
                    if (item.Key == CurrentItem)
                    {
                        item.Value.List = ReportItems;
                    }
                    else if (item.Value != null)
                    {
                        if (item.Value.List != null)
                        {
                            item.Value.List = new List<ReportRowViewModel>();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends one orientation event per list type, tagged with the current package page.
        /// </summary>
        public void SendGoogleAnalyticOrientationChanged(CoreOrientation coreOrientation)
        {
            switch (ReportListType)
            {
                case ReportListType.AnimalList:
                    AppServices.AnalyticBizModelProvider.TrackEvent("animal_List_orientation_change", coreOrientation.ToString(), IsFinishingEntity);
                    break;
                case ReportListType.GroupList:
                    AppServices.AnalyticBizModelProvider.TrackEvent("group_list_orientation_change", coreOrientation.ToString(), IsFinishingEntity);
                    break;
                case ReportListType.CulledList:
                    AppServices.AnalyticBizModelProvider.TrackEvent("culled_list_orientation_change", coreOrientation.ToString(), IsFinishingEntity);
                    break;
                case ReportListType.BranchList:
                    AppServices.AnalyticBizModelProvider.TrackEvent("branch_list_orientation_change", coreOrientation.ToString(), IsFinishingEntity);
                    break;
                default:
                    AppServices.LogService.LogInfoAndBreak($"missing ReportListType {ReportListType}");
                    break;
            }
        }

        /// <summary>
        /// Moves the selection by num pages and returns false without changing anything when the
        /// target falls outside 0..Count-1.
        /// </summary>
        private bool SetCurrentIndex(int num)
        {
            var index = CurrentItemIndex + num;
            var count = Items.Count;
            // Example: Count 2, index 1, num +1 gives 2, which is not below Count, so it returns
            // false; num -1 gives 0 and succeeds.
            if (count <= index || 0 > index)
            {
                return false;
            }
            IsActionListOpen = false;
            // CurrentItem is set before CurrentItemIndex so both point at the same page once the
            // index changes.
            CurrentItem = Items.ElementAt(index).Key;
            CurrentItemIndex = index;
            return true;
        }

        /// <summary>
        /// Advances to the next page; the page must change before RefreshData so ApiCall sees the
        /// new CurrentItem.
        /// </summary>
        public async Task GoToListFromSwipeLeft()
        {
            if (!SetCurrentIndex(1))
            {
                return;
            }
            IsActionListOpen = false;
            // Sort and filter options belong to the previous page, so they are cleared before the
            // reload.
            SortFilterModel.ClearOptions(false);
            NeedToRefesh = true;
            await RefreshData();
            // Runs after the refresh, so IsFinishingEntity reflects the page just shown.
            SetGoogleAnalytic();
        }

        /// <summary>
        /// Moves to the previous page with the same reset, refresh and tracking steps as the left
        /// swipe.
        /// </summary>
        public async Task GoToListFromSwipeRight()
        {
            if (!SetCurrentIndex(-1))
            {
                return;
            }
            SortFilterModel.ClearOptions(false);
            NeedToRefesh = true;
            await RefreshData();
            SetGoogleAnalytic();
        }

        /// <summary>
        /// Records a navigation event for the page just shown; BranchList has no case and reaches
        /// the log.
        /// </summary>
        private void SetGoogleAnalytic()
        {
            switch (ReportListType)
            {
                case ReportListType.AnimalList:
                    AppServices.AnalyticBizModelProvider.TrackEvent("navitgate_to_animal_list", "go_to_animal_list", IsFinishingEntity);
                    break;
                case ReportListType.GroupList:
                    AppServices.AnalyticBizModelProvider.TrackEvent("navitgate_to_group_list", "go_to_group_list", IsFinishingEntity);
                    break;
                case ReportListType.CulledList:
                    AppServices.AnalyticBizModelProvider.TrackEvent("navitgate_to_culled_list", "go_to_culled_list", IsFinishingEntity);
                    break;
                default:
                    AppServices.LogService.LogInfoAndBreak($"missing ReportListType {ReportListType}");
                    break;
            }
        }

        /// <summary>
        /// The base work finishes first, then a view is tracked for the list type and package page.
        /// </summary>
        public override void FinishLoading()
        {
            base.FinishLoading();
            switch (ReportListType)
            {
                case ReportListType.AnimalList:
                    AppServices.AnalyticBizModelProvider.TrackView("animal_list", IsFinishingEntity);
                    break;
                case ReportListType.GroupList:
                    AppServices.AnalyticBizModelProvider.TrackView("group_list", IsFinishingEntity);
                    break;
                case ReportListType.CulledList:
                    AppServices.AnalyticBizModelProvider.TrackView("culled_cows_list", IsFinishingEntity);
                    break;
                case ReportListType.BranchList:
                    AppServices.AnalyticBizModelProvider.TrackView("branch_list", IsFinishingEntity);
                    break;
                default:
                    AppServices.LogService.LogInfoAndBreak($"missing ReportListType {ReportListType}");
                    break;
            }
        }
    }
    /// <summary>
    /// Fixes the result type to object for view models that only take a parameter.
    /// </summary>
    public abstract class BaseViewModel<TParameter>: BaseViewModel<TParameter,object>
    {
        protected BaseViewModel()
        {
            
        }
    }

    /// <summary>
    /// Shared MvvmCross base that adds services, loading state, lifecycle logging and network-error
    /// hooks.
    /// </summary>
    [Versioning(ViewModelType.BaseViewModel, "1.0")]
    public class BaseViewModel<TParameter, TResult> : MvxViewModel<TParameter, TResult>, INavigationAware, IErrorConsumer
    {
        #region Fields

        private bool _isLoading;
        private string _title;
        private IAppServices _appServices;
        private bool _viewModelInitialize;

        #endregion

        #region Properties

        /// <summary>
        /// The progress dialog is shown or hidden only when SetProperty reports a real change,
        /// keyed by this view model's runtime type.
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                if (SetProperty(ref _isLoading, value))
                {
                    if (_isLoading)
                    {
                        AppServices.NotifyUserProvider.ShowProgressDialog(this.GetType());
                    }
                    else
                    {
                        AppServices.NotifyUserProvider.HideProgressDialog(this.GetType());
                    }
                }
            }
        }

        public virtual string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        /// <summary>
        /// Creates the service container on first access; each view model instance keeps its own.
        /// </summary>
        public IAppServices AppServices
        {
            get
            {
                _appServices = _appServices ?? (_appServices = new AppServices());
                return _appServices;
            }
        }

        public bool ViewModelInitialize
        {
            get { return _viewModelInitialize; }
            set { SetProperty(ref _viewModelInitialize, value); }
        }

        /// <summary>
        /// Read from the login service on every access, not cached.
        /// </summary>
        public bool IsViewOnlyUser
        {
            get { return AppServices.LoginService.IsViewOnlyUser; }
        }

       
        /// <summary>
        /// Localized text lookup used by Title to build the package prefix.
        /// </summary>
        public IndexerProvider<string, string> TextSource
        {
            get { return AppServices.LocalizationService.TextSource; }
        }

        public TParameter NavigationParameter { get; private set; }
        /// <summary>
        /// Stores the navigation parameter for later use by derived view models.
        /// </summary>
        public override void Prepare(TParameter parameter)
        {
            this.NavigationParameter = parameter;
           
        }
        #endregion

        #region Lifecycle

        /// <summary>
        /// Each lifecycle override calls the base first and then writes a trace entry with the
        /// runtime type name.
        /// </summary>
        public override void ViewCreated()
        {
            base.ViewCreated();
            AppServices.DebugTraceProvider.LogViewState(null, "Core --> " + this.GetType().Name + " Created", "");
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            AppServices.DebugTraceProvider.LogViewState(null, "Core --> " + this.GetType().Name + " Appearing", "");
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            AppServices.DebugTraceProvider.LogViewState(null, "Core --> " + this.GetType().Name + " Appeared ", "");
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            AppServices.DebugTraceProvider.LogViewState(null, "Core --> " + this.GetType().Name + " Destroy " + this.GetType().Name, "");
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            AppServices.DebugTraceProvider.LogViewState(null, "Core --> " + this.GetType().Name + " Disappeared " + this.GetType().Name, "");

        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            AppServices.DebugTraceProvider.LogViewState(null, $"Core --> {this.GetType().Name} Destroy, Finishing : {viewFinishing}", "");
        }

        /// <summary>
        /// Navigation hooks only write a trace entry; derived classes can override them to add
        /// work.
        /// </summary>
        public virtual void OnNavigateTo()
        {
            AppServices.DebugTraceProvider.LogViewState(null, "Core --> Navigate to " + this.GetType().Name, "");
        }

        public virtual void OnNavigateFrom()
        {
            AppServices.DebugTraceProvider.LogViewState(null, "Core --> Navigate from " + this.GetType().Name, "");
        }

        public virtual void OnDestroy()
        {
            AppServices.DebugTraceProvider.LogViewState(null, "Core --> Destroy ViewModel " + this.GetType().Name, "");
        }
        #endregion

        #region IErrorComsumer

        /// <summary>
        /// Callback supplied at registration; set only by RegisterForNetWorkError.
        /// </summary>
        public Func<Task> NetWorkErrorTask { get;private set; }
        /// <summary>
        /// The callback is stored before registering, so it is in place once the network service
        /// holds this consumer.
        /// </summary>
        public void RegisterForNetWorkError(Func<Task> netWorkErrorTask)
        {
            NetWorkErrorTask = netWorkErrorTask;
            AppServices.NetworkService.RegisterForError(this);
        }

        /// <summary>
        /// Removes this consumer from the network service; NetWorkErrorTask keeps its last value.
        /// </summary>
        public void UnRegisterForNetWorkError()
        {
            AppServices.NetworkService.UnregisterForError(this);
        }

        #endregion

    }
}
