/*
 * Prepares the detail dialog for one wand result entry. The action type picks the title, icon and
 * which tag numbers to show. workMode then picks the colour scheme; outside work mode it also
 * replaces the icon and tints the title background according to whether the entry failed.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Wand;

namespace Seldetro.Core.ViewModels.Wand.Dialogs
{
    [Versioning(ViewModelType.WandResultItemDialogViewModel, "1.0")]
    public class WandResultItemDialogViewModel : BaseViewModel<InitParams>, IDialogViewModel
    {
        private string _titleBackgroundColor;
        public string TitleBackgroundColor
        {
            get => _titleBackgroundColor;
            set => SetProperty(ref _titleBackgroundColor, value);
        }

        private string _iconName;
        public string IconName
        {
            get => _iconName;
            set => SetProperty(ref _iconName, value);
        }

        private string _itemColor;
        public string ItemColor
        {
            get => _itemColor;
            set => SetProperty(ref _itemColor, value);
        }

        private bool _presentEidTag;
        public bool PresentEidTag
        {
            get => _presentEidTag;
            set => SetProperty(ref _presentEidTag, value);
        }

        private bool _presentFlexTag;
        public bool PresentFlexTag
        {
            get => _presentFlexTag;
            set => SetProperty(ref _presentFlexTag, value);
        }

        private WandResultReportItem _resultReportItem;
        public WandResultReportItem ResultReportItem
        {
            get => _resultReportItem;
            set => SetProperty(ref _resultReportItem, value);
        }

        public WandResultItemDialogViewModel(WandResultReportItem resultReportItem, WandActionType actionType, bool workMode)
        {
            ResultReportItem = resultReportItem;

            // For WorkingList the title comes from the entry and both tag flags stay false; any
            // other unlisted action type leaves Title, IconName and both flags unset.
            switch (actionType)
            {
                case WandActionType.PairEidAndFlex:
                    Title = TextSource["WandAction_AssignEidFlex"];
                    IconName = "pair_eid_and_flex";
                    PresentEidTag = true;
                    PresentFlexTag = true;
                    break;
                case WandActionType.AssignFlex:
                    Title = TextSource["WandAction_AssignFlex"];
                    IconName = "tag_assign";
                    PresentEidTag = false;
                    PresentFlexTag = true;
                    break;
                case WandActionType.AssignEid:
                    Title = TextSource["WandAction_AssignEid"];
                    IconName = "tag_assign";
                    PresentEidTag = true;
                    PresentFlexTag = false;
                    break;
                case WandActionType.WorkingList:
                    Title = resultReportItem.Title;
                    break;
                default:
                    break;
            }

            // resultReportItem must not be null on the non-work-mode path or for WorkingList,
            // since both read its members.
            if (workMode)
            {
                ItemColor = "#FFFFFF";
                TitleBackgroundColor = "#1999D6";
            }
            else
            {
                ItemColor = "#053040";
                // The field read here was just set through ResultReportItem, so it is the same
                // entry as resultReportItem.
                TitleBackgroundColor = _resultReportItem.HasError ? "#FFBAB2" : "#D1E8E6";
                // This overrides the icon chosen above: AssignEid with workMode false and
                // ShowContent false ends with IconName null rather than tag_assign, while
                // ShowContent true gives cow.
                IconName = resultReportItem.ShowContent ? "cow" : null;
            }

        }

    }
}
