/*
 * Runs the concrete setup for an animals sorting task. Initialize raises the loading flag, then
 * runs the base initialization, loads metadata and clones the original entity, in that order. Any
 * exception is handed to the log service, and the loading flag is cleared in every case. Metadata
 * loading extends the base step by setting the title through a title sub-model that was given this
 * instance at construction.
 */
using System;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Extensions;
using Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask
{
    [Versioning(ViewModelType.AnimalsSortingTaskViewModel, "1.0")]
    public class AnimalsSortingTaskViewModel : BaseAnimalsSortingTaskViewModel
    {
        public ISortingTaskTitleViewModel SortingTaskTitleViewModel { get; set; }

        public AnimalsSortingTaskViewModel()
        {
            SortingTaskTitleViewModel = new SortingTaskTitleViewModel(this);
        }

        public override async Task Initialize()
        {
            try
            {
                IsLoading = true;
                
                await base.Initialize();

                await SetMetaData();
                
                await CloneOriginalEntity();
            }
            catch (Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        public override async Task SetMetaData()
        {
            await base.SetMetaData();
            // The title is set only after the base metadata chain, including animals, groups and
            // days, has completed.
            SortingTaskTitleViewModel.SetTitle();
        }
    }
}
