/*
 * Maps a chart GraphType, or a dialog view model, to the Android view that displays it. Chart
 * views receive the view model as DataContext and dialogs receive it as ViewModel. Inputs that
 * match no case are logged through ILogService.LogInfoAndBreak and yield null, so callers must
 * handle a null view. ReplaceDialogView builds on CreateaDialogView to swap the visible dialog for
 * a new one.
 */
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.ViewModels.General;
using Seldetro.Core.ViewModels.LedLightning.Reports;
using Seldetro.Core.ViewModels.Reports.Dialogs;
using Seldetro.Core.ViewModels.SortingGate.SortingReport;
using Seldetro.Core.ViewModels.SortingGate.SortingScheduler;
using Seldetro.Core.ViewModels.WorkingList;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using Seldetro.Droid.CustomControls.Dialogs;
using Seldetro.Droid.CustomControls.Dialogs.BreedingWindow;
using Seldetro.Droid.CustomControls.Dialogs.LedLightning;
using Seldetro.Droid.CustomControls.Dialogs.SortingGate;
using Seldetro.Droid.CustomControls.Dialogs.Wand;
using Seldetro.Droid.CustomControls.Dialogs.WorkingList;
using Seldetro.Droid.Views.Frags.Charts;
using Seldetro.Droid.Views.Frags.Charts.BranchCharts;
using Seldetro.Droid.Views.Frags.Charts.CowCharts;
using Seldetro.Droid.Views.Frags.Charts.GroupCharts;
using Seldetro.Droid.Views.Frags.Reports.ExpectedCalving.Chart;
using MvvmCross;
using MvvmCross.Droid.Support.V4;
using Seldetro.Core.ViewModels.Wand.Dialogs;

namespace Seldetro.Droid.Helpers
{
    public static class ViewFactory
    {
        /// <summary>
        /// TViewModel is unconstrained and vm is assigned as-is, so nothing checks that the view
        /// model suits the chosen chart.
        /// </summary>
        public static BaseChartView CreateGraphView<TViewModel>(GraphType graphType, TViewModel vm)
        {
            // Each call creates a fresh view, and nothing is cached, so two calls for the same
            // GraphType give two separate views.
            switch (graphType)
            {
                case GraphType.ReproductionGraph:
                    return new HeatChartView() {DataContext = vm};
                case GraphType.HealthGraph:
                    return new HealthChartView() {DataContext = vm};
                case GraphType.ShiftMilkGraph:
                    return new ShiftMilkChartView() {DataContext = vm};
                case GraphType.FinishingHealthGraph:
                    return new HealthFinishingChartView() {DataContext = vm};
                    
                    case GraphType.RoutineActivity:
                        return new RoutineActivityView() { DataContext = vm };

                case GraphType.RoutineRumination:
                    return new RoutineRuminationView() {DataContext = vm};
                case GraphType.RoutineRuminationConsistency:
                    return new RuminationConsistencyView() {DataContext = vm};
                case GraphType.RoutineHeatStress:
                    return new RoutineHeatStressView() { DataContext = vm };
                case GraphType.DailyHeatStress:
                    return new DailyHeatstressView() { DataContext = vm };
                case GraphType.FinishingGroupConsistencyGraph:
                    return new FinishingGroupConsistencyView() { DataContext = vm };
                case GraphType.FinishingGroupDailyHeatStressGraph:
                    return new FinishingDailyHeatstressView() { DataContext = vm };
                case GraphType.BranchHeatStressGraph:
                    return new BranchRoutineHeatStressView() {DataContext = vm};

                    case GraphType.BranchConsistencyGraph:
                    return new BranchRuminationConsistencyView() { DataContext = vm };
                case GraphType.ExpectedCalving:
                    return new ExpectedCalvingChartInnerView() { DataContext = vm };
                default:
                    // Any GraphType without a case lands here. The log message names the value and
                    // the method returns null.
                    AppServices.GetIocDependcy<ILogService>().LogInfoAndBreak($"Missing Create Graph View For {graphType}");
                    return null;
            }
        }

        /// <summary>
        /// Dismisses the dialog shown before and shows the one made for the view model in its place.
        /// </summary>
        public static MvxDialogFragment ReplaceDialogView(MvxDialogFragment shown, IDialogViewModel dialogViewModel, Android.Support.V4.App.FragmentManager fragmentManager)
        {
            // Dismisses first, so the old dialog goes away even when no new one can be built.
            shown?.Dismiss();
            var dialog = CreateaDialogView(dialogViewModel);
            // The ?. skips the whole call, including fragmentManager.BeginTransaction(), when no
            // dialog matched. The dialog's ToString() serves as the fragment tag.
            dialog?.Show(fragmentManager.BeginTransaction(), dialog.ToString());
            // Returns the new dialog or null. Callers can pass it back as shown on the next
            // replacement.
            return dialog;
        }

        public static MvxDialogFragment CreateaDialogView(IDialogViewModel dialogViewModel)
        {
            // Type patterns are tested top to bottom and the first match wins. The view model
            // object is handed over unchanged.
            switch (dialogViewModel)
            {
                case YesNoDialogViewModel vm:
                    return new YesNoDialog { ViewModel = vm };
                case ConfirmationDialogViewModel vm:
                    return new ConfirmationDialog { ViewModel = vm };
                case ShiftDialogViewModel cm:
                    return new ShiftDialog { ViewModel = cm};
                case AnimalDialogViewModel cm:
                    return new AnimalDialog { ViewModel = cm};
                case BreedingWindowDialogViewModel viewModel:
                    return new BreedingWindowDialogView {ViewModel = viewModel};
                // Only the closed generic with WorkingListCreateViewModel matches here. The same
                // class with another type argument falls to default.
                case WorkingListAddAnimalsViewModel<WorkingListCreateViewModel> viewModel:
                    return new WorkingListAddAnimalsDialog() {ViewModel = viewModel};
                case WorkingListAddReportViewModel<WorkingListCreateViewModel> viewModel:
                    return new WorkingListAddReportDialog() { ViewModel = viewModel };
                case DeleteDialogViewModel viewModel:
                    return new DeleteDialog() { ViewModel = viewModel };
                case WandErrorDialogViewModel viewModel:
                    return new WandErrorDialog() { ViewModel = viewModel };
                case WandResumeActionViewModel viewModel:
                    return new WandResumeDialog() { ViewModel = viewModel };
                case WandActionSelectViewModel viewModel:
                    return new WandActionSelectDialog() { ViewModel = viewModel };
                case WandScanningViewModel viewModel:
                    return new WandScanningDialog() { ViewModel = viewModel };
                case WandResultItemDialogViewModel viewModel:
                    return new WandResultItemDialog() { ViewModel = viewModel };
                case WandAssignFlexTagViewModel viewModel:
                    return new WandAssignFlexTagDialog() { ViewModel = viewModel };
                case LedMiniCowCardViewModel viewModel:
                    return new LedMiniCowCardDialog() { ViewModel = viewModel };
                case WandMiniCowCardViewModel viewModel:
                    return new WandMiniCowCardDialog() { ViewModel = viewModel };
                case WandAssignEidTagViewModel viewModel:
                    return new WandAssignEidTagDialog() { ViewModel = viewModel };
                case WandUnsupportedActionViewModel viewModel:
                    return new WandUnsupportedActionDialog() { ViewModel = viewModel };
                default:
                    // Returns null, and ReplaceDialogView then shows nothing.
                    AppServices.GetIocDependcy<ILogService>().LogInfoAndBreak("Invalid dialog view model");
                    return null;
            }
        }
    }
}
