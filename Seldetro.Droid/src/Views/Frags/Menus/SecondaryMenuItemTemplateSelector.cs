/*
 * Adapter for the secondary menu list that picks a row layout by item class: parent items get the
 * parent tile layout and child items get the child tile layout. GetItemViewType tells the list
 * which kind each row is, so a recycled view is handed back only for a row of the same kind.
 * GetBindableView ignores the template id it is passed and inflates the layout that matches the
 * item's class.
 */
using Android.Content;
using Android.Views;
using Seldetro.Core.Models.Infra;
using Seldetro.Droid.Helpers;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Seldetro.Droid.Views.Frags.Menus
{
    public class SecondaryMenuItemTemplateSelector : MvxAdapter
    {
        /// <summary>
        /// View-type codes returned by GetItemViewType. Parent and child rows get different codes
        /// so that convertView recycling keeps their two layouts apart.
        /// </summary>
        private const int ParentItem = 1;
        private const int ChildItem = 2;

        public SecondaryMenuItemTemplateSelector(Context context) : base(context)
        {}

        public SecondaryMenuItemTemplateSelector(Context context, IMvxAndroidBindingContext bindingContext) 
            : base(context, bindingContext)
        {}

        public override int GetItemViewType(int position)
        {
            var item = GetRawItem(position);

            switch (item)
            {
                case SecondaryMenuParentItem _:
                    return ParentItem;
                case SecondaryMenuChildItem _:
                    return ChildItem;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// The switch is on the item itself rather than on templateId, so the row's layout always
        /// follows the item's runtime class.
        /// </summary>
        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            switch (dataContext)
            {
                case SecondaryMenuParentItem _:
                    return base.GetBindableView(convertView, dataContext, parent, Resource.Layout.item_milking_menu_parent_tile);
                case SecondaryMenuChildItem _:
                    return base.GetBindableView(convertView, dataContext, parent, Resource.Layout.item_milking_menu_child_tile);
                default:
                    // For any other item type no new view is built, and the recycled convertView,
                    // which may be null, is returned unbound.
                    return convertView;
            }
        }
    }
}
