/*
 * Feeds a toolbar search suggestion list from a separate list of search entities rather than from
 * the cursor handed to the base adapter. GetView binds each row's title, styles it with the
 * current search term and picks an icon by entity type. Callers swap or clear the entity list with
 * SetCurrentItems and ClearItemSource, and set the term with SetSearchTerm, before the list
 * redraws.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Search;
using Seldetro.Droid.CustomControls;
using Seldetro.Droid.Utiles;
using System;
using Android.Graphics;

namespace Seldetro.Droid.Adapters
{
    public class ToolBarSearchAdapter : SimpleCursorAdapter
    {
        private List<SearchEntity> _items;
        private Android.App.Activity _context;
        private int _layout;
        private string _searchTerm;

        /// <summary>
        /// The context is cast to Activity because rows are inflated with its LayoutInflater, so
        /// any other Context type throws InvalidCastException here.
        /// </summary>
        public ToolBarSearchAdapter(Context context, int layout, ICursor cValue, List<SearchEntity> items, string[] from, int[] toValue, int flags)
            : base(context, layout, cValue, from, toValue, flags)
        {
            _items = items;
            _context = (Android.App.Activity)context;
            _layout = layout;
        }

        /// <summary>
        /// Runtime constructor for wrapping an existing Java object; it leaves the list, context
        /// and layout unset.
        /// </summary>
        public ToolBarSearchAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = _context.LayoutInflater.Inflate(_layout, null);
            }
            var txtValue = convertView.FindViewById<CustomTextView>(Resource.Id.item_text);
            var image = convertView.FindViewById<ImageView>(Resource.Id.item_pic);
            var dividerTop = convertView.FindViewById<View>(Resource.Id.divider_top);
            var dividerBottom = convertView.FindViewById<View>(Resource.Id.divider);
            // Both dividers are reset to visible first because a recycled view may still have one
            // hidden from an earlier position.
            dividerTop.Visibility = ViewStates.Visible;
            dividerBottom.Visibility = ViewStates.Visible;

            // Text and icon are set only when the position falls inside the entity list.
            if (!_items.IsNullOrEmpty() && _items.Count > position)
            {
                var item = _items[position];
                txtValue.Text = item?.DisplayTitle;
                txtValue.ApplayTextStyle(_searchTerm);
                SetImageView(image, item);
            }
            
            // With three items, the top divider is hidden only at position 2, the last one.
            if (position == _items.Count - 1)
            {
                dividerTop.Visibility = ViewStates.Gone;
            }

            // Only position 0 keeps its bottom divider. With three items, position 0 shows both
            // dividers, position 1 only the top one, and position 2 neither.
            if (position > 0)
            {
                dividerBottom.Visibility = ViewStates.Gone;
            }

            return convertView;
        }

        private void SetImageView(ImageView imageView, SearchEntity entity)
        {
            if (imageView == null || entity == null)
            {
                return;
            }
            var drawableResName = SearchHelper.GetIconForEntity(entity.EntityType);

            // An empty icon name leaves whatever image the recycled view already had, while a name
            // with no matching resource (id 0) clears the image.
            if (!string.IsNullOrEmpty(drawableResName))
            {
                var resId = AppThemeUtil.GetIconIdentifier(drawableResName);
                if(resId == 0)
                {
                    imageView.SetImageDrawable(null);
                    return;
                }
                imageView.SetImageResource(resId);
            }
        }

        /// <summary>
        /// The row index serves as the id, so ids follow list position and not entity identity.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Only the reference is replaced; NotifyDataSetChanged is not called here.
        /// </summary>
        public void SetCurrentItems(List<SearchEntity> items)
        {
            _items = items;
        }

        /// <summary>
        /// Clears the list in place, so any caller holding the same list instance sees it emptied
        /// too.
        /// </summary>
        public void ClearItemSource()
        {
            if (!_items.IsNullOrEmpty())
            {
                _items.Clear();
            }
        }

        public SearchEntity GetItemFromPosition(int position) {
            // Indexes directly, so an out-of-range position throws ArgumentOutOfRangeException.
            return _items[position];
        }

        /// <summary>
        /// The term takes effect on the next GetView call; nothing is redrawn here.
        /// </summary>
        public void SetSearchTerm(string searchTerm)
        {
            _searchTerm = searchTerm;
        }
    }
}
