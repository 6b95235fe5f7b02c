using System.Collections.ObjectModel;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// A group of animals inside one pen of the sorting report; groups that only count animals
    /// have no AnimalItems.
    /// </summary>
    public class SortingReportPenGroupModel
    {
        public string GroupKey { get; set; }

        public string GroupName { get; set; }

        public string GroupIcon { get; set; }

        public string TintColor { get; set; }

        public int GroupCount { get; set; }

        public ObservableCollection<AnimalItem> AnimalItems { get; set; }
    }
}
