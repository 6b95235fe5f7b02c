/*
 * Loads the detail fields and their metadata for the animal selected by the owning cow card, turns
 * each raw JSON detail into a property row, and groups the rows by category for display.
 * GetCowDetails fetches both data sets concurrently and builds groups only when both succeed with
 * data. BuildProperties gives every row SaveDetails as its save callback. A save sends one detail,
 * re-fetches metadata as a check, refreshes the parent card's entity info, then reloads every
 * group through GetCowDetails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Details;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Requests;
using Seldetro.Core.ViewModels.Properties;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;

namespace Seldetro.Core.ViewModels.Cards.CowCard
{
    [Versioning(ViewModelType.CowDetailsViewModel, "1.0")]
    public class CowDetailsViewModel : BaseViewModel<InitParams>
    {
        /// <summary>
        /// The owning card: its EntityId picks the animal for every load, save and analytics call,
        /// and its GetEntityInfo is re-run after a successful save.
        /// </summary>
        CowCardViewModel _cowCardViewModel;

        public CowDetailsViewModel(CowCardViewModel cowCardViewModel)
        {
            _cowCardViewModel = cowCardViewModel;
        }

        /// <summary>
        /// True whenever the last load ended with no groups, which includes failed responses and
        /// exceptions.
        /// </summary>
        bool _disabledView;
        public bool DisabledView
        {
            get
            {
                return _disabledView;
            }
            set
            {
                SetProperty(ref _disabledView, value);
            }
        }

        List<DetailWrapper> _groups;
        public List<DetailWrapper> Groups
        {
            get
            {
                return _groups;
            }
            set
            {
                SetProperty(ref _groups, value);
            }
        }

        public async Task GetCowDetails()
        {
            try
            {
                IsLoading = true;

                // Reset before loading so that after a failure or unusable response the finally
                // block sees an empty list, not the previous groups.
                Groups = new List<DetailWrapper>();

                var tasks = new List<Task>();

                var cowDetailsMetadataTask = AppServices.DataService.GetAnimalDetailsMetaData(_cowCardViewModel.EntityId);
                var cowDetailsTask = AppServices.DataService.GetAnimalDetails(_cowCardViewModel.EntityId);

                tasks.Add(cowDetailsMetadataTask);
                tasks.Add(cowDetailsTask);

                // Both requests are started before this await, so they run concurrently; with
                // ConfigureAwait(false) the rest may continue off the original context.
                await Task.WhenAll(tasks).ConfigureAwait(false);
                if (cowDetailsMetadataTask.Result.HasData &&
                    !cowDetailsMetadataTask.Result.HasError &&
                    cowDetailsTask.Result.HasData &&
                    !cowDetailsTask.Result.HasError)
                {
                    // Data can still be null here; BuildProperties treats null details as an empty
                    // set and returns an empty list.
                    Groups = BuildProperties(cowDetailsTask.Result.Data?.Details, SaveDetails, cowDetailsMetadataTask.Result.Data);
                }
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
            finally
            {
                // Runs after exceptions too, so a failed load always disables the view.
                DisabledView = Groups.IsNullOrEmpty();

                IsLoading = false;
            }
        }

        /// <summary>
        /// Every property row gets this as its save callback; the save runs without being awaited,
        /// and SafeFireAndForget takes the returned task.
        /// </summary>
        void SaveDetails(PropertyWrapperBase property)
        {
            SaveDetailsAsync(property).SafeFireAndForget();
        }

        async Task SaveDetailsAsync(PropertyWrapperBase property)
        {
            try
            {
                AppServices.ApplicationProvider.HideKeyBoard();

                IsLoading = true;

                // This early return still runs the finally block, so the row's cancel command
                // executes even when nothing was sent.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    AppServices.NotifyUserProvider.ShowError(TextSource["General_Failed"], TextSource["NewtWorkErrorView_NoInternet"]);
                    return;
                }

                // Only the single edited detail is sent, not the whole set.
                var request = new AnimalDetailsRequest
                {
                    Details = new List<AnimalDetailModel> { property.Detail }
                };

                var editAnimalDetailResult = await AppServices.DataService.EditAnimalDetails(_cowCardViewModel.EntityId, request);

                // Tracked once the edit request returns, before its status is checked, so failed
                // edits are counted as well.
                AppServices.AnalyticBizModelProvider.TrackEvent("cow_edit_details", property.Key, _cowCardViewModel.IsFinishingEntity);

                if (editAnimalDetailResult.StatusCode != HttpStatusCode.OK)
                {
                    ErrorHelper.ShowCowDetailsError(editAnimalDetailResult.ErrorMessage, property.DisplayTitle);
                    return;
                }

                // An error on this follow-up metadata fetch ends the save before the card is
                // refreshed or success is shown.
                var cowDetailsMetadata = await AppServices.DataService.GetAnimalDetailsMetaData(_cowCardViewModel.EntityId);
                if (cowDetailsMetadata.HasError)
                {
                    AppServices.NotifyUserProvider.ShowError(TextSource["General_EditDetailsErrorTitle"], cowDetailsMetadata.ErrorMessage);
                    return;
                }

                await _cowCardViewModel.GetEntityInfo();
                AppServices.NotifyUserProvider.ShowDone();
                // Rebuilds every group, so the edited row is replaced by a freshly converted one.
                await GetCowDetails();

            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
            finally
            {
                IsLoading = false;

                // Runs on every exit path: offline, failed status, metadata error, exception or
                // success.
                property.CancelCommand.Execute(null);
            }
        }

        /// <summary>
        /// Each detail is converted in parallel into the array slot matching its input index, so
        /// output order follows input order despite Parallel.For. Null conversions are dropped
        /// afterwards. For view-only users each produced row has IsEditable cleared. Example: three
        /// details where the second converts to null and the other two share category A give one
        /// group A with two rows.
        /// </summary>
        public List<DetailWrapper> BuildProperties(IEnumerable<JObject> details, Action<PropertyWrapperBase> saveDetails, AnimalInfoMetaDataModel detailsMetaData)
        {
            var count = details?.Count() ?? 0;
            var properties = new PropertyWrapperBase[count];

            if (details != null)
            {
                var arrDetails = details.ToArray();
                Parallel.For(0, count, i =>
                {
                    var property = DetailsHelper.ConvertPropertyWrapper(arrDetails[i], saveDetails, detailsMetaData);
                    properties[i] = property;
                });

                if (IsViewOnlyUser)
                {
                    Parallel.For(0, count, i =>
                    {
                        if (properties[i] != null)
                        {
                            properties[i].IsEditable = false;
                        }
                    });
                }
            }

            // GroupBy keeps categories in order of first appearance and rows within a group in
            // input order.
            return properties.Where(d => d != null).GroupBy(p => p.Detail.Category).Select(g => new DetailWrapper
            {
                Category = g.Key,
                Rows = g.ToList()
            }).ToList();
        }
    }
}
