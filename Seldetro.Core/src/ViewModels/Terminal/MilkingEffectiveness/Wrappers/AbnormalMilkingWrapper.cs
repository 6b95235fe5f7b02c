/*
 * Keeps the latest abnormal-milking model and turns it into five expandable rows: prevent, blood,
 * drop, dump and manual, in that order. UpdateModel only swaps the model and re-translates the
 * header, so rows change only when BuildItemList runs afterwards. BuildItemList creates fresh rows
 * on a background task. It copies each old row's expanded state by title and replaces the whole
 * collection. Dispose empties and drops the collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Terminal.MilkingEffectiveness;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness.Wrappers
{
    public class AbnormalMilkingWrapper : MvxNotifyPropertyChanged, IDisposable
    {
        #region Public Properties

        public ObservableCollection<AbnormalMilkingItemWrapper> AbnormalMilkingItemSource
        {
            get { return _abnormalMilkingItemSource; }
            set { SetProperty(ref _abnormalMilkingItemSource, value); }
        }

        public string AbnormalMilkingTitle
        {
            get { return _abnormalMilkingTitle; }
            set { SetProperty(ref _abnormalMilkingTitle, value); }
        }

        #endregion

        #region fields

        /// <summary>
        /// Read when the BuildItemList task runs, so the model set by the most recent UpdateModel
        /// is the one used.
        /// </summary>
        private AbnormalMilkingModel _milkingModel;
        private ObservableCollection<AbnormalMilkingItemWrapper> _abnormalMilkingItemSource;
        private string _abnormalMilkingTitle;

        #endregion

        #region ctor and destructor
        public AbnormalMilkingWrapper(AbnormalMilkingModel milkingModel)
        {
            UpdateModel(milkingModel);
        }

        /// <summary>
        /// Also called from the constructor. It does not touch the existing rows.
        /// </summary>
        public void UpdateModel(AbnormalMilkingModel milkingModel)
        {
            _milkingModel = milkingModel;
            AbnormalMilkingTitle = TextSourceValueConverter.Instance.GetTranslation("MilkingEffectiveness_AbnormalMilking");
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the AbnormalMilkingItemSource assignment and its change
        /// notification happen off the caller's thread.
        /// </summary>
        public Task BuildItemList()
        {
            return Task.Run(() =>
            {
                // Builds a fresh row set on every call. Each row's cow list comes from the
                // matching model field.
                var itemWrapperSource = new ObservableCollection<AbnormalMilkingItemWrapper>(new List<AbnormalMilkingFieldWrapper>
                {
                    new AbnormalMilkingFieldWrapper(_milkingModel.Prevent, "prevent_milk_enable", TextSourceValueConverter.Instance.GetTranslation("MilkingEffectiveness_PreventMilking")),
                    new AbnormalMilkingFieldWrapper(_milkingModel.Blood, "blood_in_milk", TextSourceValueConverter.Instance.GetTranslation("MilkingEffectiveness_BloodInMilk")),
                    new AbnormalMilkingFieldWrapper(_milkingModel.Drop, "kicking_cow", TextSourceValueConverter.Instance.GetTranslation("MilkingEffectiveness_KickingCow")),
                    new AbnormalMilkingFieldWrapper(_milkingModel.Dump, "dump_milk", TextSourceValueConverter.Instance.GetTranslation("MilkingEffectiveness_Dump")),
                    new AbnormalMilkingFieldWrapper(_milkingModel.Manual, "milk_manual", TextSourceValueConverter.Instance.GetTranslation("MilkingEffectiveness_Manual"))
                }.Select(i => new AbnormalMilkingItemWrapper(i)).ToList());

                // On the first build there is no expanded state to keep.
                if (AbnormalMilkingItemSource == null)
                    AbnormalMilkingItemSource = itemWrapperSource;
                else
                {
                    foreach (var itemWrapper in itemWrapperSource)
                    {
                        // Rows are matched by translated title. For example, if the old "blood in
                        // milk" row was expanded, the new one starts expanded too. If two titles
                        // were equal, the first old match would win.
                        var oldItemWrapper = AbnormalMilkingItemSource.FirstOrDefault(i => i.ItemTitle == itemWrapper.ItemTitle);
                        if (oldItemWrapper != null)
                            itemWrapper.IsExpanded = oldItemWrapper.IsExpanded;
                    }

                    // Replacing the collection rather than editing it gives bindings one
                    // notification per rebuild.
                    AbnormalMilkingItemSource = itemWrapperSource;
                }
            });
        }

        public void Dispose()
        {
            // The collection is still null if BuildItemList never ran.
            AbnormalMilkingItemSource?.Clear();
            // Assigning null raises a property change so bound views let go of the rows.
            AbnormalMilkingItemSource = null;
        }
        #endregion
    }
}
