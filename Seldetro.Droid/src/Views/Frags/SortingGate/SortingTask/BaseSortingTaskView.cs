using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace Seldetro.Droid.Views.Frags.SortingGate.SortingTask
{
    /// <summary>
    /// A sorting task screen: its layout, bound to the view model, under the view model's title.
    /// </summary>
    public abstract class BaseSortingTaskView<T> : BaseFragmentView<T> where T : MvxViewModel
    {
        protected abstract int ResId { get; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(ResId, null);
            var set = this.CreateBindingSet<BaseSortingTaskView<T>, T>();
            set.Bind(this).For(v => v.Title).To("Title");
            set.Apply();
            return view;
        }
    }
}
