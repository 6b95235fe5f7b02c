/*
 * Pairs a cow with an unpaired milking point in a parlor. Prepare stores the parlor, the milking
 * point and the mode from navigation, and Initialize loads cow search entities into an
 * autocomplete model. Depending on that mode, save either assigns the chosen cow or runs an
 * entrance-ID insert. On success it shows a confirmation, publishes a message carrying the parlor
 * and milking point ids, and closes. OnDestroy unhooks and disposes the autocomplete model.
 */
using Seldetro.Core.Enums;
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.NavigationsArgs;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Search;
using Seldetro.Core.Models.Terminal.AllMilkingPoints;
using Seldetro.Core.Models.Terminal.MilkingPoint;
using Seldetro.Core.ViewModels.Terminal.MilkingPoint;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using Seldetro.Core.Extensions;
using System;

namespace Seldetro.Core.ViewModels.AddEntity.MilkingPointPair
{
    [Versioning(ViewModelType.AddMilkingPointPairViewModel, "1.0")]
    public class AddMilkingPointPairViewModel : BaseAddEntityViewModel, IMvxViewModel<MilkingPointNavigationParams>
    {
        /// <summary>
        /// Created in InitCowsCollection. It stays null if the search request errors or has no
        /// data, which keeps save disabled and makes OnSaveCommand return early.
        /// </summary>
        AutoCompleteSearchModel<SearchEntity> _selectedCowAutoCompleteSearchModel;
        public AutoCompleteSearchModel<SearchEntity> SelectedCowAutoCompleteSearchModel
        {
            get => _selectedCowAutoCompleteSearchModel;
            set => SetProperty(ref _selectedCowAutoCompleteSearchModel, value);
        }

        /// <summary>
        /// Holds only cow-type search entities and feeds the autocomplete suggestions.
        /// </summary>
        List<SearchEntity> _cowsCollection;
        /// <summary>
        /// Set in Prepare and passed to both DataService calls and to the success message.
        /// </summary>
        int _parlorId;
        private int _notPairedMilkingPointItemId;
        public int NotPairedMilkingPointItemId
        {
            get => _notPairedMilkingPointItemId;
            set => SetProperty(ref _notPairedMilkingPointItemId, value);
        }
        private int _milkingPointAddress;
        public int MilkingPointAddress
        {
            get => _milkingPointAddress;
            set => SetProperty(ref _milkingPointAddress, value);
        }
        /// <summary>
        /// Set only in Prepare. When false, OnSaveCommand calls AssignCow, and when true it calls
        /// InsertCow.
        /// </summary>
        bool _isFromInsertAction;
        /// <summary>
        /// Cows are loaded before ValidSaveCommand runs. The new autocomplete model starts with a
        /// null SelectedItem, so save starts disabled.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            Title = TextSource["NewPair"];
            await InitCowsCollection();
            ValidSaveCommand();
        }

        protected override Task OnCloseCommand(bool sendAnalytic)
        {
            // NavigationParameter is null-checked, so analytics receives a null flag when no
            // parameter is set.
            if (sendAnalytic)
                AppServices.AnalyticBizModelProvider.TrackEvent("add_milking_point_pair", "cancel", NavigationParameter?.IsFinishingEnity);
            AppServices.ApplicationProvider.HideKeyBoard();
            return AppServices.NavigationService.CloseViewModel(this);
        }

        protected override async Task OnSaveCommand()
        {
            // This checks the selected item's Model as well, which ValidSaveCommand does not, so a
            // selection without a model does nothing.
            if (SelectedCowAutoCompleteSearchModel?.SelectedItem?.Model == null)
                return;
            if (!_isFromInsertAction)
                await AssignCow();
            else
                await InsertCow();
        }

        private async Task AssignCow()
        {
            IsLoading = true;
            // The cow id comes from the entity behind the selected autocomplete item.
            var res = await AppServices.DataService.AssignCow(_parlorId, NotPairedMilkingPointItemId, new AssignCowToMilkingPointModel() { CowId = SelectedCowAutoCompleteSearchModel.SelectedItem.Model.EntityId });
            // IsLoading is cleared before res is read, so a null result also ends the spinner.
            IsLoading = false;
            if (res != null)
            {
                // An error with an empty ErrorMessage shows nothing and leaves the view open.
                if (!res.HasError)
                    await OnSuccessSave();
                else if (!string.IsNullOrEmpty(res.ErrorMessage))
                {
                    var err = JsonHelper.DeSerializerResponse<ErrorModelResult>(res.ErrorMessage, "Result");
                    SetErrorMessage(err);
                }

            }
        }

        private async Task InsertCow()
        {
            IsLoading = true;
            var res = await AppServices.DataService.RunEntranceId(_parlorId, NotPairedMilkingPointItemId, new EntranceIdActionModel() { Action = EntranceIdAction.EntranceIdInsert, CowId = SelectedCowAutoCompleteSearchModel.SelectedItem.Model.EntityId });
            // As in AssignCow, IsLoading is cleared before res is read. A null result would throw
            // on res.HasError instead of being skipped.
            IsLoading = false;
            if (!res.HasError)
            {
                //send message to update milkingpoint pairs pages

                await OnSuccessSave();
            }
            else if (!string.IsNullOrEmpty(res.ErrorMessage))
            {
                var err = JsonHelper.DeSerializerResponse<ErrorModelResult>(res.ErrorMessage, "Result");
                SetErrorMessage(err);
            }
        }

        /// <summary>
        /// The confirmation and the message come before closing, and the close passes false so a
        /// success is not tracked as a cancel.
        /// </summary>
        private Task OnSuccessSave()
        {
            AppServices.NotifyUserProvider.ShowDone();
            AppServices.MvxMessenger.Publish(new AddNewMilkingPointPairMessage(this, _parlorId, NotPairedMilkingPointItemId));
            return OnCloseCommand(false);
        }

        protected override void ValidSaveCommand()
        {
            IsSaveCommandEnabeld = SelectedCowAutoCompleteSearchModel?.SelectedItem != null;
        }

        private async Task InitCowsCollection()
        {
            var res = await AppServices.DataService.GetSearchEntities();
            if (res.HasError || !res.HasData)
                return;
            // If Data or Result is null, _cowsCollection becomes null, and the suggestions below
            // fall back to an empty list.
            _cowsCollection = res.Data?.Result?.Where(e => e.EntityType == EntityTypes.Cow).Select(e => e).ToList();
            // Matching ignores case and uses "contains" on each cow's EntityName.DisplayValue. For
            // example, typing "bel" would match a display name containing "Bel".
            SelectedCowAutoCompleteSearchModel = new AutoCompleteSearchModel<SearchEntity>(ignoreCase: true)
            {
                SelectedItem = null,
                Text = null,
                Mode = SearchMode.Contains,
                SuggestionsList = SearchHelper.GetSearchSuggestions(_cowsCollection ?? new List<SearchEntity>(), s => s.EntityName.DisplayValue)
            };

            // These handlers keep this view model referenced from the autocomplete model, and
            // OnDestroy removes them.
            SelectedCowAutoCompleteSearchModel.SelectedItemChanged += OnSelectedCowItemChanged;
            SelectedCowAutoCompleteSearchModel.TextChanged += OnSelectedCowTextChanged;
        }

        private void OnSelectedCowItemChanged(SelectItemModel<SearchEntity> item)
        {
            // Null selections are ignored here. Clearing the selection happens in
            // OnSelectedCowTextChanged.
            if (item is null)
                return;
            AppServices.ApplicationProvider.HideKeyBoard();
            ValidSaveCommand();
        }

        private void OnSelectedCowTextChanged(string text)
        {
            // Emptying or blanking the text drops the selection, so save becomes disabled when the
            // box is cleared.
            if (string.IsNullOrWhiteSpace(text))
                SelectedCowAutoCompleteSearchModel.SelectedItem = null;
            ValidSaveCommand();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The model is null if loading cows failed, so there is nothing to unhook or dispose.
            if (SelectedCowAutoCompleteSearchModel is null)
                return;
            SelectedCowAutoCompleteSearchModel.SelectedItemChanged -= OnSelectedCowItemChanged;
            SelectedCowAutoCompleteSearchModel.TextChanged -= OnSelectedCowTextChanged;
            SelectedCowAutoCompleteSearchModel.Dispose();
            SelectedCowAutoCompleteSearchModel = null;
        }

        /// <summary>
        /// MvvmCross calls Prepare before Initialize, so these ids and the mode are set before any
        /// request uses them.
        /// </summary>
        public void Prepare(MilkingPointNavigationParams param)
        {
            _parlorId = param.ParlorId;
            NotPairedMilkingPointItemId = param.MilkingPointId;
            MilkingPointAddress = param.MilkingPointAddress;
            _isFromInsertAction = param.IsFromInsertAction;
        }
    }
}
