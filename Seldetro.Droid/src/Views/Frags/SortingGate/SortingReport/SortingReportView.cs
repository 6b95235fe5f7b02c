using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.SortingGate.SortingReport;
using Seldetro.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.SortingGate.SortingReport
{
    /// <summary>
    /// The sorting report of a shift: the shifts to choose from, the "view by" options, and each
    /// pen with its groups of animal tiles; a tile opens the animal dialog.
    /// A side-menu screen: the root of the content frame, off the back stack, as the Dashboard.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false)]
    [Register("SortingReportView")]
    public class SortingReportView : BaseFragmentView<SortingReportViewModel>
    {
        private LayoutInflater _inflater;
        private LinearLayout _pensLayout;
        private MvxListView _shiftsList;
        private MvxDialogFragment _animalDialog;

        /// <summary>
        /// Each pen is shown anew, its groups under it and each group's animals as tiles.
        /// </summary>
        public List<SortingReportPenModel> SortingReportPens
        {
            get => null;
            set
            {
                _pensLayout.RemoveAllViews();
                foreach (var pen in value ?? new List<SortingReportPenModel>())
                {
                    var penView = (ViewGroup)_inflater.Inflate(Resource.Layout.sorting_report_pen_layout, null);
                    penView.FindViewById<TextView>(Resource.Id.report_pen_title).Text = pen.SortingPenId;
                    foreach (var group in pen.SortingReportPenGroupModelItems)
                    {
                        var groupView = (ViewGroup)_inflater.Inflate(Resource.Layout.sorting_report_pen_group_item_template, null);
                        groupView.FindViewById<TextView>(Resource.Id.sorting_reason_title).Text = $"{group.GroupName} ({group.GroupCount})";
                        foreach (var animal in group.AnimalItems ?? Enumerable.Empty<AnimalItem>())
                        {
                            var tile = new TextView(Context) { Id = Resource.Id.sorting_report_animal, Text = animal.Name };
                            tile.Click += (sender, e) => ViewModel.OnSelectedAnimalCommand(animal);
                            groupView.AddView(tile);
                        }

                        penView.AddView(groupView);
                    }

                    _pensLayout.AddView(penView);
                }
            }
        }

        /// <summary>
        /// A new animal dialog view model replaces the shown dialog; null leaves it.
        /// </summary>
        public AnimalDialogViewModel AnimalDialogViewModel
        {
            get => null;
            set
            {
                if (value != null)
                    _animalDialog = ViewFactory.ReplaceDialogView(_animalDialog, value, FragmentManager);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _inflater = inflater;
            var view = this.BindingInflate(Resource.Layout.SortingReportView, null);
            _pensLayout = view.FindViewById<LinearLayout>(Resource.Id.sorting_report_list);
            _shiftsList = view.FindViewById<MvxListView>(Resource.Id.sorting_shifts_list);
            _shiftsList.ItemClick = new MvxCommand<ShiftMenu>(shiftMenu => shiftMenu.Command.Execute(shiftMenu));

            var set = this.CreateBindingSet<SortingReportView, SortingReportViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title);
            set.Bind(this).For(v => v.SortingReportPens).To(vm => vm.SortingReportPens);
            set.Bind(this).For(v => v.AnimalDialogViewModel).To(vm => vm.AnimalDialogViewModel);
            set.Apply();

            ShowShifts();
            return view;
        }

        /// <summary>
        /// The shift menu is read once the shifts' history is loaded.
        /// </summary>
        private async void ShowShifts()
        {
            await ViewModel.GetShiftsHistory();
            _shiftsList.ItemsSource = ViewModel.ShiftMenus.ToList();
        }
    }
}
