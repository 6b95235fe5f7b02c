/*
 * Renders a tile row with one tile per newborn of the CalvingEventModel data context, plus ID and
 * condition text for the selected newborn. The layout is inflated lazily on the first binding,
 * through DelayBind. CreateView must run before Newborn is set, because the setter writes straight
 * into the text views. Each tile is a vertical LinearLayout made of a letter TextView (child 0)
 * and a footer view (child 1). The click handler relies on that structure to recolour tiles green
 * when selected and blue otherwise. It also keeps the footer's IsSelected flag in step and updates
 * Newborn.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Models.Events.Lactation;
using Seldetro.Droid.CustomControls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System.Linq;
using Android.Support.V4.Content;
using Seldetro.Core.Models.Enums;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    public class NewBornDetailsFrame : MvxFrameControl
    {
        private TextView _txtId;
        private TextView _txtCondition;
        private LinearLayout _btnsLayout;
        private NewbornsModel _newborn;

        public NewBornDetailsFrame(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Creation waits until binding is ready because CreateView reads the data context. The
            // Content null check means the layout is inflated only once, even if the delayed
            // action runs again.
            this.DelayBind(() =>
                           {
                               if (Content == null)
                               {
                                   CreateView();
                               }
                           });
        }

        /// <summary>
        /// Every set refreshes the ID and condition text, so CreateView must already have found the
        /// text views.
        /// </summary>
        public NewbornsModel Newborn
        {
            get => _newborn;
            set
            {
                _newborn = value;
                SetTextFields();
            }
        }

        /// <summary>
        /// Null when the data context is not a CalvingEventModel; CreateView and AddNewBornsButtons
        /// assume it is non-null.
        /// </summary>
        public CalvingEventModel CalvingVm => DataContext as CalvingEventModel;

        public void CreateView()
        {
            // Inflates with this frame as the parent, so bindings in the layout resolve against
            // the frame's binding context.
            Content = AndroidBindingContext.BindingInflate(Resource.Layout.control_new_born_details, this);

            _txtId = Content.FindViewById<TextView>(Resource.Id.txtId);
            _txtCondition = Content.FindViewById<TextView>(Resource.Id.txtCondition);
            _btnsLayout = Content.FindViewById<LinearLayout>(Resource.Id.btnsLayout);

            AddNewBornsButtons();

            // Selects the first newborn, matching the tile pre-highlighted in AddNewBornsButtons.
            // An empty list gives null, which clears both text fields.
            Newborn = CalvingVm.Newborns.FirstOrDefault();
        }

        private void AddNewBornsButtons()
        {
            // The index is passed so that only tiles after the first get a left margin. The first
            // tile is marked selected here because no click has happened yet.
            for (int i = 0; i < CalvingVm.Newborns.Count; i++)
            {
                var newborn = CalvingVm.Newborns[i];
                _btnsLayout.AddView(AddNewbornButton(newborn, i));

                if (i == 0)
                {
                    // Child 0 of the tile is the letter TextView and child 1 is the footer, as
                    // built in AddNewbornButton.
                    var newLayout = (LinearLayout) _btnsLayout.GetChildAt(0);
                    ((TextView) newLayout.GetChildAt(0)).SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.gauge_green)));

                    var selectableView = (NewbornDetailsButtonFooterView) newLayout.GetChildAt(1);
                    selectableView.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.gauge_green)));
                    selectableView.IsSelected = true;
                }
            }
        }

        private LinearLayout AddNewbornButton(NewbornsModel newborn, int newbornIndex)
        {
            // Zero width with weight 0.334 makes the tiles share the row width by weight, not by
            // content size.
            var newLayoutParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.334f);

            // An 8-pixel left margin separates each tile from the previous one. The first tile
            // stays flush with the row start.
            if (newbornIndex != 0)
                newLayoutParams.SetMargins(8, 0, 0, 0);

            var newLayout = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
                LayoutParameters = newLayoutParams,
                WeightSum = 1
            };

            newLayout.AddView(GetNewbornButton(newborn));
            newLayout.AddView(GetNewbornButtonFooter());

            newLayout.Click += (s,
                                e)
                               =>
            {
                // Looks for the clicked tile. If its footer is already selected, the handler
                // returns, so re-tapping the current tile does nothing.
                for (int i = 0; i < _btnsLayout.ChildCount; i++)
                {
                    var childNewLayout = (LinearLayout) _btnsLayout.GetChildAt(i);

                    if (s != childNewLayout)
                        continue;

                    if (((NewbornDetailsButtonFooterView) ((ViewGroup) childNewLayout).GetChildAt(1)).IsSelected)
                    {
                        return;
                    }
                }

                // Uses the newborn captured when this tile was built, which updates the text
                // fields.
                Newborn = newborn;

                // Resets every tile to blue and unselected first, so exactly one tile ends up
                // highlighted after the next loop.
                for (int i = 0; i < _btnsLayout.ChildCount; i++)
                {
                    var childNewLayout = (ViewGroup) _btnsLayout.GetChildAt(i);
                    childNewLayout.GetChildAt(0).SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.control_details_blue)));

                    var selectableView = (NewbornDetailsButtonFooterView) childNewLayout.GetChildAt(1);
                    selectableView.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.control_details_blue)));
                    selectableView.IsSelected = false;
                }

                // Highlights only the tile that raised the click, by comparing each child with the
                // sender.
                for (int i = 0; i < _btnsLayout.ChildCount; i++)
                {
                    var childNewLayout = (LinearLayout) _btnsLayout.GetChildAt(i);

                    if (s != childNewLayout)
                        continue;

                    ((ViewGroup) childNewLayout).GetChildAt(0).SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.gauge_green)));

                    var selectableView = (NewbornDetailsButtonFooterView) ((ViewGroup) childNewLayout).GetChildAt(1);
                    selectableView.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.gauge_green)));
                    selectableView.IsSelected = true;
                }
            };

            return newLayout;
        }

        private TextView GetNewbornButton(NewbornsModel newborn)
        {
            var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.6f);
            var newbormButtonColor = new Color(ContextCompat.GetColor(Context, Resource.Color.control_details_blue));
            // Loads the light font from the app's assets for each tile that is built.
            var lightFont = Typeface.CreateFromAsset(Context.Assets, "Fonts/GuardianSans-Light.otf");
            var newbormButtonColorText = new Color(ContextCompat.GetColor(Context, Resource.Color.txtBlackColor));

            var textView = new TextView(Context)
            {
                Text = newborn.Sex == Sex.Female ? "F" : "M",
                LayoutParameters = layoutParams,
                TextSize = 20,
                Gravity = GravityFlags.Center
            };

            textView.SetBackgroundColor(newbormButtonColor);
            textView.SetPadding(0, 25, 0, 0);
            textView.SetTypeface(lightFont, TypefaceStyle.Normal);
            textView.SetTextColor(newbormButtonColorText);
            return textView;
        }

        private View GetNewbornButtonFooter()
        {
            var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.4f);
            // Footers start blue and unselected; selection state is set later by
            // AddNewBornsButtons or a tile click.
            var newBornId = new NewbornDetailsButtonFooterView(Context)
            {
                LayoutParameters = layoutParams
            };

            newBornId.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.control_details_blue)));
            return newBornId;
        }

        private void SetTextFields()
        {
            // A null newborn, such as one from an empty Newborns list, blanks both fields instead
            // of dereferencing null.
            if (Newborn == null)
            {
                _txtId.Text = string.Empty;
                _txtCondition.Text = string.Empty;
                return;
            }

            _txtId.Text = Newborn.AnimalName;
            // The condition is shown through its ToString text.
            _txtCondition.Text = Newborn.Condition.ToString();
        }
    }
}
