/*
 * Screen for sending an alert-to-parlor event. The user types an alert text and picks four
 * single-character segments from a fixed list. On save, the text and the four picks joined in
 * order go out through SendEventAction. Every setter re-runs ValidSaveButton, so the save button
 * stays disabled until the text is non-empty and all four segments hold a choice. OnSaveCommand
 * checks the same rule again before sending.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.NonLactation;
using Seldetro.Core.Models.Infra;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(viewModelType: ViewModelType.AlertToParlorActionViewModel, version: "1.0")]
    public class AlertToParlorActionViewModel : ActionBaseViewModel
    {

        /// <summary>
        /// True only when the text is non-empty and each of the four selections has a model; the
        /// null placeholder row counts as unselected.
        /// </summary>
        private bool IsValid
        {
            get
            {
                return !string.IsNullOrEmpty(AlertText)  &&
                SegmentOneSelectedItem?.Model != null &&
                SegmentTwoSelectedItem?.Model != null &&
                SegmentThreeSelectedItem?.Model != null &&
                SegmentFourSelectedItem?.Model != null;
            }
        }


        private List<SelectItemModel<string>> _segmentItemSource;
        public List<SelectItemModel<string>> SegmentItemSource
        {
            get
            {
                return _segmentItemSource;
            }
            set
            {
                SetProperty(ref _segmentItemSource, value);
            }
        }

        private SelectItemModel<string> _segmentOneSelectedItem;
        public SelectItemModel<string> SegmentOneSelectedItem
        {
            get
            {
                return _segmentOneSelectedItem;
            }
            set
            {
                SetProperty(ref _segmentOneSelectedItem, value);
                ValidSaveButton();
            }
        }

        private SelectItemModel<string> _segmentTwoSelectedItem;
        public SelectItemModel<string> SegmentTwoSelectedItem
        {
            get
            {
                return _segmentTwoSelectedItem;
            }
            set
            {
                SetProperty(ref _segmentTwoSelectedItem, value);
                ValidSaveButton();
            }
        }

        private SelectItemModel<string> _segmentThreeSelectedItem;
        public SelectItemModel<string> SegmentThreeSelectedItem
        {
            get
            {
                return _segmentThreeSelectedItem;
            }
            set
            {
                SetProperty(ref _segmentThreeSelectedItem, value);
                ValidSaveButton();
            }
        }

        private SelectItemModel<string> _segmentFourSelectedItem;
        public SelectItemModel<string> SegmentFourSelectedItem
        {
            get
            {
                return _segmentFourSelectedItem;
            }
            set
            {
                SetProperty(ref _segmentFourSelectedItem, value);
                ValidSaveButton();
            }
        }

        private string _alertText;
        public string AlertText
        {
            get
            {
                return _alertText;
            }
            set
            {
                SetProperty(ref _alertText, value);
                ValidSaveButton();
            }
        }

        /// <summary>
        /// Choices offered in every segment picker, in this order; a single space is a valid
        /// choice.
        /// </summary>
        private readonly List<string> _segmentList = new List<string>() {"A", "B", "C", "D", "E", "F", "H", "I", "J", "L", "S", "O", "P", "U", "b", "c", "d", "g", "h", "n", "o","r", "u", "y","-", "=", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9"," " };

        public override async Task Initialize()
        {
            await base.Initialize();
            // Each string is used as its own display text through the identity selector.
            SegmentItemSource = SearchHelper.GetSelectItemsSource(_segmentList,x=>x);
            // A null first row lets a picker show no selection, and that row never passes IsValid.
            SegmentItemSource.Insert(0,null);
            // Run once after setup so that the button starts disabled while the fields are empty.
            ValidSaveButton();
        }

        protected override void ValidSaveButton()
        {
            IsSaveButtonEnabled = IsValid;
        }

        protected override async Task OnSaveCommand()
        {
            // The guard is repeated here so that a save triggered while the input is invalid sends
            // nothing.
            if (!IsValid)
            {
                return;
            }
            // Segments joins the four picks in order; for example, picks "A", "1", " " and "-"
            // give "A1 -".
            var payload = new AlertToParlorEventModel()
            {
                Type = EventType.AlertToParlor,
                ScreenMessage = AlertText,
                Segments = SegmentOneSelectedItem.Model + SegmentTwoSelectedItem.Model + SegmentThreeSelectedItem.Model + SegmentFourSelectedItem.Model
            };


            await SendEventAction(payload);
        }
    }
}
