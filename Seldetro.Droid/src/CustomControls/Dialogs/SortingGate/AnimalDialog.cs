using Seldetro.Core.ViewModels.SortingGate.SortingReport;

namespace Seldetro.Droid.CustomControls.Dialogs.SortingGate
{
    /// <summary>
    /// An animal of the sorting report; the header icon closes it.
    /// </summary>
    public class AnimalDialog : BaseHeaderDialog<AnimalDialogViewModel>
    {
        protected override int ResId => Resource.Layout.sorting_report_animal_dialog_layout;
    }
}
