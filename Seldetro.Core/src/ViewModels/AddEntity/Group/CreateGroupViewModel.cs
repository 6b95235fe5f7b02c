/*
 * Backs a form that creates a breeding group from a typed name and number. Each edit to either
 * field clears the shown error and re-checks whether save is allowed. Saving sends the data, then
 * either shows the server's error or confirms and closes the view.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Group.Breeding;
using Seldetro.Core.Models.Responses;

namespace Seldetro.Core.ViewModels.AddEntity.Group
{
    [Versioning(ViewModelType.CreateGroupViewModel, "1.0")]
    public class CreateGroupViewModel : BaseAddEntityViewModel
    {
        bool _isFinishingEntity;
        public bool IsFinishingEntity
        {
            get => _isFinishingEntity;
            set => SetProperty(ref _isFinishingEntity, value);
        }
        string _groupNumber;
        /// <summary>
        /// Every assignment clears the current error and recomputes save enablement, even when the
        /// value is unchanged, so a stale server error disappears as soon as the user types.
        /// </summary>
        public string GroupNumber
        {
            get => _groupNumber;
            set
            {
                SetProperty(ref _groupNumber, value);
                ClearError();
                ValidSaveCommand();
            }
        }
        string _groupName;
        public string GroupName
        {
            get => _groupName;
            set
            {
                SetProperty(ref _groupName, value);
                ClearError();
                ValidSaveCommand();
            }
        }
        /// <summary>
        /// The save path passes false here, so closing after a successful save is not also tracked
        /// as a cancel.
        /// </summary>
        protected override Task OnCloseCommand(bool sendAnalytic)
        {
            if (sendAnalytic)
                AppServices.AnalyticBizModelProvider.TrackEvent("add_group", "cancel", IsFinishingEntity);
            AppServices.ApplicationProvider.HideKeyBoard();
            return AppServices.NavigationService.CloseViewModel(this);
        }

        protected override async Task OnSaveCommand()
        {
            try
            {
                IsLoading = true;
                var model = new GroupEditBreedingModel { GroupName = GroupName };
                // Non-numeric text such as "12a" fails TryParse and leaves model.GroupNumber
                // unassigned. Save enablement only checks that the text is non-empty, so such
                // input is still sent.
                if(int.TryParse(GroupNumber, out var groupNumber))
                    model.GroupNumber = groupNumber;
                var res = await AppServices.DataService.CreateGroupBreeding(model);
                // A null result ends the save with no error and no close, so the view stays open.
                if (!(res is null))
                {
                    if (res.HasError)
                    {
                        // The error body is a JSON string, read through JsonHelper with the
                        // "Result" key into an ErrorModelResult for display.
                        var err = JsonHelper.DeSerializerResponse<ErrorModelResult>(res.ErrorMessage, "Result");
                        SetErrorMessage(err);
                        return;
                    }
                    AppServices.NotifyUserProvider.ShowDone();
                    await OnCloseCommand(false);
                }
            }
            catch (System.Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                IsLoading = false;
                // This runs after every attempt, including error responses, null results and
                // exceptions, so the "save" event counts attempts rather than successes.
                AppServices.AnalyticBizModelProvider.TrackEvent("add_group", "save", IsFinishingEntity);
            }
        }

        public override Task Initialize()
        {
            Title = TextSource["AnimalListView_AddGroupActionList"];
            // Both tracked events send this flag, so it must be set here before any save or close
            // can run.
            IsFinishingEntity = NavigationParameter.IsFinishingEnity;
            ValidSaveCommand();
            return Task.FromResult(true);
        }

        protected override void ValidSaveCommand()
        {
            // For example, "A" with "" gives false and "A" with "7" gives true. Whitespace-only
            // text counts as filled because IsNullOrEmpty is used.
            IsSaveCommandEnabeld = !(string.IsNullOrEmpty(GroupName)) && !string.IsNullOrEmpty(GroupNumber);
        }
    }
}
