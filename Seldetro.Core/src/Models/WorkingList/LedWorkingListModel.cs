/*
 * Turns a LedWorkingListApiModel into one list entry. The fields that every task shares are always
 * copied, and the by-groups or by-animals fields are copied only when the model is of that
 * subtype. LedWorkingListItemWrapper later flips IsActive when the user toggles the task.
 */
using System;
using System.Collections.Generic;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Group;
using Seldetro.Core.Models.WorkingList.ApiModels;
using Seldetro.Core.Models.WorkingList.Wrappers;

namespace Seldetro.Core.Models.WorkingList
{
    /// <summary>
    /// An LED task as the list shows it. The constructor copies the server fields of either task
    /// kind; the Display* texts, Name, Hours, ReportName and QuickFilter are filled by the list
    /// view model.
    /// </summary>
    public class LedWorkingListModel
    {
        /// <summary>
        /// apiModel is dereferenced on the first line, so it must not be null.
        /// </summary>
        public LedWorkingListModel(LedWorkingListApiModel apiModel)
        {
            Id = apiModel.Id;
            // The server's IsEnabled becomes IsActive, which is the property the list toggle
            // flips.
            IsActive = apiModel.IsEnabled;
            IsSuspendable = apiModel.IsSuspendable;
            IsDeleteable = apiModel.IsDeleteable;
            IsEditable = apiModel.IsEditable;
            StartTime = apiModel.StartTime;
            EndTime = apiModel.EndTime;

            // Only one branch runs. A by-groups task leaves AnimalTaskName, Animals and StartDate
            // null and RepeatDays at 0. A by-animals task leaves ReportId at 0, QuickFilterValue
            // false, and Groups and WeekDays null. Any other subtype gets only the shared fields.
            if (apiModel is LedWorkingListApiByGroupsModel byGroups)
            {
                ReportId = byGroups.ReportId;
                QuickFilterValue = byGroups.QuickFilterValue;
                Groups = byGroups.Groups;
                WeekDays = byGroups.WeekDays;
            }
            else if (apiModel is LedWorkingListApiByAnimalsModel byAnimals)
            {
                // The by-animals task name goes to AnimalTaskName, so the constructor never sets
                // Name.
                AnimalTaskName = byAnimals.Name;
                Animals = byAnimals.Animals;
                StartDate = byAnimals.StartDate;
                RepeatDays = byAnimals.RepeatDays;
            }
        }

        public int? Id { get; set; }

        public bool IsActive { get; set; }

        public bool IsSuspendable { get; set; }

        public bool IsDeleteable { get; set; }

        public bool IsEditable { get; set; }

        public TimeSpan? StartTime { get; set; }

        public TimeSpan? EndTime { get; set; }

        public int ReportId { get; set; }

        public bool QuickFilterValue { get; set; }

        public List<LightGroupModel> Groups { get; set; }

        public List<int> WeekDays { get; set; }

        public string AnimalTaskName { get; set; }

        public List<LightAnimalModel> Animals { get; set; }

        public DateTime? StartDate { get; set; }

        public int RepeatDays { get; set; }

        public string Name { get; set; }

        public string ReportName { get; set; }

        public QuickFilter QuickFilter { get; set; }

        public string Hours { get; set; }

        public string DisplayUnitsOfTime { get; set; }

        public string DisplayAnimalCollectionLabel { get; set; }

        public string DisplayAnimalCollections { get; set; }
    }
}
