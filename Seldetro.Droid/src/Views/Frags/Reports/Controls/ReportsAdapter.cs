/*
 * Creates row holders for a RecyclerView of reports. Each row gets its own binding context over a
 * shared layout inflater holder, and the inflated view is wrapped in a ReportRowViewHolder.
 */
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace Seldetro.Droid.Views.Frags.Reports.Controls
{
    public class ReportsAdapter : MvxRecyclerAdapter
    {
        public ReportsAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // A zero Java handle means the held inflater has no live Java peer, so it is replaced
            // by the hosting activity's inflater before any row is inflated.
            if (BindingContext.LayoutInflaterHolder.LayoutInflater.Handle == System.IntPtr.Zero)
            {
                LayoutInflater _layoutInflater = (parent.Context as Android.App.Activity).LayoutInflater;
                BindingContext.LayoutInflaterHolder = new MvxSimpleLayoutInflaterHolder(_layoutInflater);
            }
            var binding = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);

            var view = InflateViewForHolder(parent, viewType, binding);
            return new ReportRowViewHolder(view, binding);
        }
    }
}
