using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Models.Events.Lactation;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    /// <summary>
    /// Calving screen: the event date, the cow's new group and the newborns, one button each that
    /// opens the newborn for editing. The view model changes its newborn list in place and raises
    /// the change, so the buttons are rebuilt on every change.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("CalvingActionView")]
    public class CalvingActionView : BaseActionView<CalvingActionViewModel>
    {
        private LinearLayout _newbornsLayout;
        private List<NewbornsModel> _newborns;

        public List<NewbornsModel> Newborns
        {
            get => _newborns;
            set
            {
                _newborns = value ?? new List<NewbornsModel>();
                _newbornsLayout.RemoveAllViews();
                foreach (var newborn in _newborns)
                {
                    var button = new Button(Context) { Text = newborn.AnimalName ?? ViewModel.TextSource[$"Enum_Sex_{newborn.Sex}"] };
                    button.Click += (s, e) => ViewModel.AddNewbornsCommand.Execute(newborn);
                    _newbornsLayout.AddView(button);
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var rootView = InflateWithDatePicker(Resource.Layout.CalvingActionView, Resource.Id.calving_date_picker);
            _newbornsLayout = rootView.FindViewById<LinearLayout>(Resource.Id.calving_newBorn_layout);

            var set = this.CreateBindingSet<CalvingActionView, CalvingActionViewModel>();
            set.Bind(this).For(v => v.Newborns).To(vm => vm.Newborns);
            set.Apply();

            return rootView;
        }
    }
}
