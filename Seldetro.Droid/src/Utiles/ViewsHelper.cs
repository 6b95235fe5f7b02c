using Android.Widget;
using Seldetro.Core.Enums;
using Orientation = Android.Content.Res.Orientation;

namespace Seldetro.Droid.Utiles
{
    public static class ViewsHelper
    {
        /// <summary>
        /// Anything other than landscape counts as portrait.
        /// </summary>
        public static CoreOrientation ConvertToCoreOrientation(Orientation orientation)
        {
            return orientation == Orientation.Landscape ? CoreOrientation.Landscape : CoreOrientation.Portrait;
        }

        /// <summary>
        /// Sizes the list to the summed height of its rows and dividers, so it shows every row
        /// without scrolling inside another scrolling view.
        /// </summary>
        public static void SetListViewHeightBasedOnChildren(ListView listView)
        {
            var listAdapter = listView?.Adapter;
            if (listAdapter == null)
            {
                return;
            }

            var totalHeight = 0;
            for (var i = 0; i < listAdapter.Count; i++)
            {
                var listItem = listAdapter.GetView(i, null, listView);
                listItem.Measure(0, 0);
                totalHeight += listItem.MeasuredHeight;
            }

            var layoutParameters = listView.LayoutParameters;
            layoutParameters.Height = totalHeight + listView.DividerHeight * (listAdapter.Count - 1);
            listView.LayoutParameters = layoutParameters;
            listView.RequestLayout();
        }
    }
}
