/*
 * Sire entry for binding, holding an id, title, value and action items. All its properties are
 * plain auto-properties, so setting them raises no change notice.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Reports.Client;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Events.Wrappers
{
    public class SireModelWrapper : MvxNotifyPropertyChanged
    {
        public int Id { get; set; }
        public string DisplayTitle { get; set; }
        public string DisplayValue { get; set; }
        public List<ReportActionItem> ActionItems { get; set; }
    }
}
