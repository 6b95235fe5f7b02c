using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.Adapters
{
    /// <summary>
    /// Adapter of the paired milking points list. Its bound item count tells it when the list
    /// must be laid out again.
    /// </summary>
    public class PairedMilkingPointsRecyclerViewAdapter : MvxRecyclerAdapter
    {
        private int _itemsCount;

        public PairedMilkingPointsRecyclerViewAdapter(IMvxBindingContext bindingContext)
            : base((IMvxAndroidBindingContext)bindingContext)
        {
        }

        /// <summary>
        /// A changed count refreshes the list.
        /// </summary>
        public int ItemsCount
        {
            get => _itemsCount;
            set
            {
                if (_itemsCount == value)
                    return;

                _itemsCount = value;
                HandleItemsCountChanged();
            }
        }

        public void HandleItemsCountChanged()
        {
            NotifyDataSetChanged();
        }
    }
}
