/*
 * Drives a two-tab KPI panel showing milked cows and milk yield for milking-effectiveness data.
 * The constructor and UpdateData only store the metadata, cow and milk models. Build must then run
 * to turn them into display strings, a fresh list of tab items and the child view models behind
 * each tab. Tab clicks go through KpiSelectAction, which leaves at most one item selected and
 * presented, drives IsExpanded, and saves the chosen tab as the parlor's default in the
 * background. TabExpandAction toggles the panel on its own, and Build carries the presented tab
 * and its selection over to the rebuilt item list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Terminal.MilkingEffectiveness;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness.Wrappers
{
    public class MilkingKpiWrapper : MvxNotifyPropertyChanged, IDisposable
    {
        private bool _isExpanded;
        private string _displayMilkingTime;
        private string _displayMilkingStartTime;
        private MilkingEffectivenessMetaDataModel _meta;
        private CowsDataModel _cow;
        private MilkDataModel _milk;
        private ObservableCollection<MilkingKpiItemWrapper> _milkingKpiItemSource;
        /// <summary>
        /// Child view models keyed by tab type. They are created on the first Build and updated in
        /// place on later Builds, until Dispose sets this to null.
        /// </summary>
        private Dictionary<MilkingEffectivenessTabType, BaseViewModel<InitParams>> _kpiVms;
        private MilkingEffectivenessTabType _selectedKpi;

        public MilkingEffectivenessMetaDataModel Meta
        {
            get => _meta;
            private set => SetProperty(ref _meta, value);
        }

        public CowsDataModel Cow
        {
            get => _cow;
            private set => SetProperty(ref _cow, value);
        }

        public MilkDataModel Milk
        {
            get => _milk;
            private set => SetProperty(ref _milk, value);
        }

        public Dictionary<MilkingEffectivenessTabType, BaseViewModel<InitParams>> KpiVms
        {
            get => _kpiVms;
            set => SetProperty(ref _kpiVms, value);
        }

        public string DisplayMilkingTime
        {
            get => _displayMilkingTime;
            set => SetProperty(ref _displayMilkingTime, value);
        }

        public string DisplayMilkingStartTime
        {
            get => _displayMilkingStartTime;
            set => SetProperty(ref _displayMilkingStartTime, value);
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value);
        }

        public ObservableCollection<MilkingKpiItemWrapper> MilkingKpiItemSource
        {
            get => _milkingKpiItemSource;
            set => SetProperty(ref _milkingKpiItemSource, value);
        }

        public MilkingEffectivenessTabType SelectedKpi
        {
            get => _selectedKpi;
            set => SetProperty(ref _selectedKpi, value);
        }

        /// <summary>
        /// Each read of the property creates a new command bound to TabExpandAction.
        /// </summary>
        public IMvxCommand ExpandCommand => new MvxCommand(TabExpandAction);

        public MilkingKpiWrapper(MilkingEffectivenessMetaDataModel meta, CowsDataModel cow,
                                 MilkDataModel milk)
        {
            // Only stores the models; nothing is displayed until Build runs.
            UpdateData(meta, cow, milk);
            IsExpanded = false;
        }

        public void UpdateData(MilkingEffectivenessMetaDataModel meta, CowsDataModel cow,
                               MilkDataModel milk)
        {
            Meta = meta;
            Cow = cow;
            Milk = milk;
        }

        /// <summary>
        /// Build Wrapper from Models' data.
        /// </summary>
        public Task Build()
        {
            // The work runs on a thread-pool thread, so the property-change notifications below
            // are raised from that thread.
            return Task.Run(() =>
            {
                // When MilkingTime has no value, DisplayMilkingTime keeps whatever an earlier
                // Build set.
                if (Cow.MilkingTime.HasValue)
                {
                    var startText = TextSourceValueConverter.Instance.GetTranslation(nameof(Localization.TextSourceValues.MilkingEffectiveness_MilkingTime));
                    // Only the time-of-day part of the converted value is used, formatted as
                    // two-digit hours, minutes and seconds.
                    var ts = DateTimeHelper.DateTimeUtcFromSeconds(Cow.MilkingTime.Value).TimeOfDay;
                    DisplayMilkingTime = $"{startText}: {ts.Hours:00}:{ts.Minutes:00}:{ts.Seconds:00}";
                }

                var milkingStartText = TextSourceValueConverter.Instance.GetTranslation(nameof(Localization.TextSourceValues.MilkingEffectiveness_StartMilkingTime));
                var startTime = EpochDateTimeConverter.DateTimeFromSeconds(Cow.MilkingStartTime);
                DisplayMilkingStartTime = $"{milkingStartText}: {startTime:HH:mm:ss}";
                // The milk tab shows identified plus unidentified yield, e.g. 120.5 + 4.5 gives
                // 125.
                var totalMilk = Milk.TotalIdentifiedMilkYield + Milk.TotalUnidentifiedMilkYield;
                var kpiSource = new List<MilkingKpiItemWrapper>()
                                {
                                    new MilkingKpiItemWrapper("cow",
                                                              TextSourceValueConverter.Instance.GetTranslation(nameof(Localization.TextSourceValues.MilkingEffectiveness_MilkedCows)),
                                                              Cow.MilkedCows,
                                                              KpiSelectAction,
                                                              MilkingEffectivenessTabType.Cows),
                                    new MilkingKpiItemWrapper("milking",
                                                              TextSourceValueConverter.Instance.GetTranslation(ResolveMilkTitleByScaleType(Meta.ScaleUnits)),
                                                              totalMilk,
                                                              KpiSelectAction,
                                                              MilkingEffectivenessTabType.Milk,
                                                              false,
                                                              false)
                                };
                // The presented item and the expansion state are captured from the old list before
                // it is replaced, so they can be reapplied to the new items by tab type.
                var previousPresented = MilkingKpiItemSource?.FirstOrDefault(i => i.IsPresented);
                var wasExpanded = IsExpanded;
                MilkingKpiItemSource = new ObservableCollection<MilkingKpiItemWrapper>(kpiSource);
                // Existing child view models are refreshed rather than recreated; a value whose
                // type does not match the cast is skipped.
                if (KpiVms != null)
                {
                    if (KpiVms.TryGetValue(MilkingEffectivenessTabType.Cows, out var cowsVm))
                    {
                        (cowsVm as MilkedCowViewModel)?.UpdateData(Cow);
                    }

                    if (KpiVms.TryGetValue(MilkingEffectivenessTabType.Milk, out var milkVm))
                    {
                        (milkVm as MilkingInWeightViewModel)?.UpdateData(Milk, Meta.ScaleUnits);
                    }
                }
                else
                {
                    KpiVms = new Dictionary<MilkingEffectivenessTabType, BaseViewModel<InitParams>>
                             {
                                 { MilkingEffectivenessTabType.Cows, new MilkedCowViewModel(Cow) },
                                 {
                                     MilkingEffectivenessTabType.Milk,
                                     new MilkingInWeightViewModel(Milk, Meta.ScaleUnits)
                                 }
                             };
                }

                // On the first Build nothing was presented yet, so the new items keep the state
                // they were constructed with.
                if (previousPresented == null)
                {
                    return;
                }

                var presentedCash = MilkingKpiItemSource.FirstOrDefault(i => i.Type == previousPresented.Type);
                if (presentedCash == null)
                {
                    return;
                }

                presentedCash.IsPresented = true;
                // A previously selected tab stays selected only if the panel was expanded when
                // Build started.
                presentedCash.IsSelected = wasExpanded && previousPresented.IsSelected;
            });
        }

        public void InitialiseDefaultTab()
        {
            // Needs a completed Build, since it reads the item list. The item whose type matches
            // Meta.DefaultTab runs its select command; if none matches, nothing happens.
            var defaultTab = MilkingKpiItemSource.FirstOrDefault(i => i.Type == Meta.DefaultTab);
            defaultTab?.SelectCommand?.Execute();
        }

        public void Dispose()
        {
            // After this, a later Build would create new child view models, because KpiVms is
            // null.
            MilkingKpiItemSource?.Clear();
            KpiVms?.Clear();
            KpiVms = null;
            MilkingKpiItemSource = null;
        }

        // Opens/closes tab panel
        private void TabExpandAction()
        {
            // Collapsing clears IsSelected but leaves IsPresented, which is what lets the else
            // branch find the tab to reopen.
            IsExpanded = !IsExpanded;
            if (!IsExpanded)
            {
                // Dismiss selection when IsExpanded is toggled false so that state is consistent.
                MilkingKpiItemSource.ForEach(i => i.IsSelected = false);
            }
            else
            {
                // Ensure the same tab is selected when IsExpanded is toggled true.
                var presentedItem = MilkingKpiItemSource.FirstOrDefault(i => i.IsPresented);
                presentedItem?.SelectCommand.Execute();
            }
        }

        // Deals with switching between different KPI tabs.
        private void KpiSelectAction(MilkingEffectivenessTabType type)
        {
            MilkingKpiItemSource.ForEach(i =>
            {
                // Every other tab is deselected and hidden, so at most one item is presented
                // afterwards.
                if (i.Type != type)
                {
                    i.IsSelected = false;
                    i.IsPresented = false;
                    return;
                }

                // Also sets whether the tab is expanded or not.
                IsExpanded = !i.IsSelected;
                // Clicking the tab that is already selected deselects it and collapses the panel.
                // Clicking another tab selects it and expands the panel.
                i.IsSelected = !i.IsSelected;
                i.IsPresented = true;
            });
            SelectedKpi = type;
            // The tab is saved as the default even when the click deselected it; the returned task
            // is not awaited.
            SendFavoriteKpi(SelectedKpi).SafeFireAndForget();
        }

        // As user can change default tab, we save it
        private Task SendFavoriteKpi(MilkingEffectivenessTabType tab)
        {
            // Does not block, higher level functions shouldn't wait.
            return Task.Run(async () =>
            {
                // The data service is resolved from the IoC container on each call. Only
                // DefaultTab is filled in the update, which is sent for Meta.ParlorId.
                var dataService = Mvx.IoCProvider.Resolve<IDataService>();
                var model = new MilkingEffectivenessMetaDataUpdateModel() { DefaultTab = tab, };
                await dataService.SetMilkingEffectivenessMetadata(Meta.ParlorId, model);
            });
        }

        private string ResolveMilkTitleByScaleType(ScaleUnit unit)
        {
            // Any unit other than Kg and pound yields an empty key for the milk tab title.
            switch (unit)
            {
                case ScaleUnit.Kg:
                    return nameof(Localization.TextSourceValues.MilkingEffectiveness_MilkInKg);
                case ScaleUnit.pound:
                    return nameof(Localization.TextSourceValues.MilkingEffectiveness_MilkInLbs);
                default:
                    return string.Empty;
            }
        }
    }
}
