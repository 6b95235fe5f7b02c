/*
 * Pen picker for a sorting task: an observable source of pen items with a selected item, filled
 * from a pen list by SetPens, and SetSelectedPen, which takes no arguments.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    public interface ISortingTaskPenViewModel
    {
        SelectItemModel<SortingPenModel> PenSelectedItem { get; set; }

        ObservableCollection<SelectItemModel<SortingPenModel>> PensItemsSource { get; set; }

        void SetPens(List<SortingPenModel> pens);

        void SetSelectedPen();
    }
}
