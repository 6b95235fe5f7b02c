/*
 * Shows the sire list with remove and edit actions on each row, and opens the new-sire view to add
 * or edit a sire. Rows are reloaded from CacheService.GetAllSireLists on each navigation to this
 * view and on every SireListChanged event. That event is subscribed in OnNavigateTo and
 * unsubscribed in OnNavigateFrom. Removal calls DataService.RemoveSire, then either drops the row
 * locally or shows an error and reloads. Editing serializes the row's id, name and number to JSON
 * as navigation parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Events.Wrappers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports.Client;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(ViewModelType.ManageSireListViewModel, "1.0")]
    public class ManageSireListViewModel : ActionBaseViewModel
    {
        private ICommand _addSireCommand;
        private List<SireModelWrapper> _sireListItems;

        public List<SireModelWrapper> SireListItems
        {
            get => _sireListItems;
            set => SetProperty(ref _sireListItems, value);
        }

        public ICommand AddSireCommand
        {
            get
            {
                _addSireCommand =
                    _addSireCommand ?? new MvxAsyncCommand(OnAddSire);
                return _addSireCommand;
            }
        }

        private async Task OnAddSire()
        {
            await AppServices.NavigationService.NavigateToView(ViewModelType.NewSireViewModel);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Replaces EventAction with a model that carries only the localized title for this
            // screen.
            EventAction = new EventActionModel
            {
                EventName = TextSource["EventActionView_ManageSireList"]
            };
        }
        /// <summary>
        /// As async void, its caller cannot observe failures, so RefreshData exceptions are caught
        /// and logged here. IsLoading is reset in finally.
        /// </summary>
        public override async void OnNavigateTo()
        {
            try
            {
                base.OnNavigateTo();
                IsLoading = true;
                await RefreshData();
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
            finally
            {
                IsLoading = false;
            }
            base.OnNavigateTo();
            // Each navigation adds one subscription, which must be matched by the removal in
            // OnNavigateFrom. Otherwise the handler would run once per extra subscription.
            AppServices.CacheService.SireListChanged+= CacheService_SireListChanged;
        }

        public override void OnNavigateFrom()
        {
            base.OnNavigateFrom();
            AppServices.CacheService.SireListChanged-= CacheService_SireListChanged;
        }

        /// <summary>
        /// Overridden with an empty body, so this view raises no refresh message.
        /// </summary>
        protected override void RaiseRefreshMessage()
        {
        }

        /// <summary>
        /// async void event handler; an exception thrown by RefreshData here is caught and logged.
        /// </summary>
        private async void CacheService_SireListChanged()
        {
            try
            {
                await RefreshData();
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
        }

        private async Task RefreshData()
        {
            // Falls back to an empty list when the result, Data or Result is null, so
            // SireListItems is not null after a refresh. Null entries in the result become null
            // rows through MapSireModel.
            var allSire = new List<SireModel>();
            var webResult = await AppServices.CacheService.GetAllSireLists();
            if (webResult?.Data?.Result != null)
            {
                allSire = webResult.Data.Result;
            }
            SireListItems = allSire.Select(MapSireModel).ToList();
        }

        private SireModelWrapper MapSireModel(SireModel sireModel)
        {
            if (sireModel==null)
            {
                return null;
            }
            return new SireModelWrapper
            {
                Id = sireModel.Id,
                DisplayTitle = sireModel.Name,
                DisplayValue = sireModel.Number,
                ActionItems = GetRowActonList(sireModel.Id)
            };
        }

        /// <summary>
        /// Builds two actions per row, remove and then edit. Both carry the sire id, which the
        /// handlers use to find the row.
        /// </summary>
        private List<ReportActionItem> GetRowActonList(int entityId)
        {
            return new List<ReportActionItem>
            {
                new ReportActionItem
                {
                    EntityId = entityId,
                    IconName = "remove",
                    OnRowAction = OnRemoveSire
                },
                new ReportActionItem
                {
                    EntityId = entityId,
                    IconName = "edit",
                    OnRowAction = OnEditSire
                }
            };
        }

        private async Task OnRemoveSire(ReportActionItem obj)
        {
            try
            {
                IsLoading = true;
                // Returning inside try still runs finally, so IsLoading is reset.
                if (obj == null)
                {
                    return;
                }

                var result = await AppServices.DataService.RemoveSire(obj.EntityId);

                var current = SireListItems
                    ?.FirstOrDefault(r => r.Id == obj.EntityId);

                // On success the row is removed, then a new List copy is assigned. SetProperty
                // would see the same reference after an in-place Remove and raise no change.
                if (!result.HasError && current != null)
                {
                    SireListItems.Remove(current);
                    SireListItems = new List<SireModelWrapper>(_sireListItems);
                }
                else
                {
                    // Taken both when the server reports an error and when the row is no longer in
                    // the list. The list is reloaded afterwards to match the server.
                    Helpers.ErrorHelper.ShowErrorModel(result,"BullError_DeleteBullFailed","GuardianSans-Medium", "GuardianSans-Light", "caution");
                   await RefreshData();
                }
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task OnEditSire(ReportActionItem obj)
        {
            // Looks up the row by id and rebuilds a SireModel from its display fields, reversing
            // MapSireModel: DisplayTitle becomes Name and DisplayValue becomes Number.
            var current = _sireListItems.FirstOrDefault(s => s.Id == obj.EntityId);
            var initParams = new InitParamsWithType<ClientNavigation>
            {
                JsonParams = Newtonsoft.Json.JsonConvert.SerializeObject(new SireModel
                {
                    Id = current.Id,
                    Name=current.DisplayTitle,
                    Number=current.DisplayValue
                })
            };
            // Opens the same view as AddSireCommand, but with parameters, so that view receives
            // the existing sire.
            await AppServices.NavigationService.NavigateToView(ViewModelType.NewSireViewModel, initParams);
        }
    }
}
