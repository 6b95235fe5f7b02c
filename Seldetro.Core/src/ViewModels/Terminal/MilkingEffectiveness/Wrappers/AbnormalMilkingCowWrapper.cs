/*
 * Turns one abnormal-milking category into an expandable display row. AbnormalMilkingFieldWrapper
 * bundles a raw list of cow names with an icon key and a translated title.
 * AbnormalMilkingItemWrapper takes that bundle and derives the count, one AbnormalCowWrapper per
 * name and whether the row can expand. AbnormalMilkingWrapper builds one field per category, so
 * these types form the row layer under it.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Terminal.MilkingEffectiveness;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness.Wrappers
{
    public class AbnormalCowWrapper
    {
        public AbnormalCowWrapper(string cowName)
        {
            CowName = cowName;
        }

        public string CowName { get; set; }
    }

    public class AbnormalMilkingFieldWrapper
    {
        /// <summary>
        /// Holds the caller's list reference, not a copy.
        /// </summary>
        public readonly List<string> CowItems;
        public readonly string Icon;
        public readonly string Title;

        public AbnormalMilkingFieldWrapper(List<string> cowItems, string icon, string title)
        {
            CowItems = cowItems;
            Icon = icon;
            Title = title;
        }
    }

    public class AbnormalMilkingItemWrapper : MvxNotifyPropertyChanged
    {
        #region Public Properties
        public string ItemTitle { get; }
        public string SubTitle { get; }
        public int ItemCount { get; }
        public string Icon { get; }

        /// <summary>
        /// Left null when the field has no cows, so views must tolerate a null source.
        /// </summary>
        public List<AbnormalCowWrapper> CowItemSource { get; }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                SetProperty(ref _isExpanded, value);
            }
        }

        public bool CanExpand
        {
            get
            {
                return _canExpand;
            }
            set
            {
                SetProperty(ref _canExpand, value);
            }
        }


        #endregion

        #region command & event

        /// <summary>
        /// Returns a new command on each read. It toggles IsExpanded without checking CanExpand.
        /// </summary>
        public IMvxCommand ExpandCommand => new MvxCommand(() => { IsExpanded = !IsExpanded; });

        #endregion

        #region ctor

        /// <summary>
        /// SubTitle always uses the same "total cows" translation whatever the category is. Every
        /// row starts collapsed.
        /// </summary>
        public AbnormalMilkingItemWrapper(AbnormalMilkingFieldWrapper fieldWrapper)
        {
            ItemTitle = fieldWrapper.Title;
            SubTitle = TextSourceValueConverter.Instance.GetTranslation("MilkingEffectiveness_TotalCows");
            Icon = fieldWrapper.Icon;
            CanExpand = true;

            // With names ["A","B"], ItemCount is 2 and CowItemSource holds two wrappers. An empty
            // or null list leaves the row non-expandable with a count of 0.
            if (fieldWrapper.CowItems.IsNotNullOrEmpty())
            {
                ItemCount = fieldWrapper.CowItems.Count;
                CowItemSource = fieldWrapper.CowItems.Select(s => new AbnormalCowWrapper(s)).ToList();
                IsExpanded = false;
            }
            else
            {
                CanExpand = false;
                ItemCount = 0;
            }
        }

        #endregion

        #region private fields

        private bool _isExpanded;
        private bool _canExpand;

        #endregion
    }
}
