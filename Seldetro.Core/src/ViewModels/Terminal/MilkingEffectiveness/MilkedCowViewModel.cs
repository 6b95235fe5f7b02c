/*
 * Turns one CowsDataModel into bindable cow counts and a two-tile KPI list. The constructor and
 * later refreshes both go through UpdateData. UpdateData copies the counts into notifying
 * properties, builds a localized total label and replaces the whole tile list. Because the list is
 * replaced rather than edited, each refresh raises exactly one change notification for it.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Terminal.MilkingEffectiveness;
using Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness.Wrappers;
using System.Collections.Generic;

namespace Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness
{
    [Versioning(ViewModelType.MilkedCowViewModel, "1.0")]
    public class MilkedCowViewModel : BaseViewModel<Models.Infra.InitParams>
    {
        #region Public Properties
        /// <summary>
        /// Holds two tiles, identified then unidentified, and is swapped as a new list on every
        /// UpdateData. Items are never added or removed in place.
        /// </summary>
        public List<CowsKpiItemWrapper> CowsKpiItemSource
        {
            get
            {
                return _cowsKpiItemSource;
            }
            private set
            {
                SetProperty(ref _cowsKpiItemSource, value);
            }
        }

        /// <summary>
        /// Derived from TotalCows and a translated prefix, so it is only as fresh as the last
        /// UpdateData call.
        /// </summary>
        public string TotalCowsDisplay
        {
            get
            {
                return _totalCowsDisplay;
            }
            private set
            {
                SetProperty(ref _totalCowsDisplay, value);
            }
        }

        public int TotalCows
		{
            get
            {
                return _totalCows;
            }
            private set
            {
                SetProperty(ref _totalCows, value);
            }
        }

		public int IdentifiedCows
		{
            get
            {
                return _identifiedCows;
            }
            private set
            {
                SetProperty(ref _identifiedCows, value);
            }
        }

		public int UnidentifiedCows
		{
            get
            {
                return _unidentifiedCows;
            }
            private set
            {
                SetProperty(ref _unidentifiedCows, value);
            }
        }

		public int TotalMilkedCows
		{
            get
            {
                return _totalMilkedCows;
            }
            private set
            {
                SetProperty(ref _totalMilkedCows, value);
            }
        }
		#endregion

		#region Private Fields
		private List<CowsKpiItemWrapper> _cowsKpiItemSource;
        private string _totalCowsDisplay;
        private int _totalCows;
        private int _identifiedCows;
        private int _unidentifiedCows;
        private int _totalMilkedCows;

		#endregion

		#region Ctor
		/// <summary>
		/// Fills every property immediately, so the view model is never bound in an empty state. A
		/// null model throws here.
		/// </summary>
		public MilkedCowViewModel(CowsDataModel dataModel)
		{
            UpdateData(dataModel);
        }
		#endregion

		#region Public Methods
		/// <summary>
		/// Resolves the translation on each call, so a language change shows up on the next
		/// refresh. For example, with prefix "Total cows" and TotalNumberOfCows 120,
		/// TotalCowsDisplay becomes "Total cows: 120".
		/// </summary>
		public void UpdateData(CowsDataModel dataModel)
		{
            var totalCowsTranslation = TextSourceValueConverter.Instance.GetTranslation("MilkingEffectiveness_TotalCows");
            TotalCows = dataModel.TotalNumberOfCows;
            // Must come after TotalCows is assigned, because it reads the property rather than
            // dataModel.
            TotalCowsDisplay = $"{totalCowsTranslation}: {TotalCows}";
            IdentifiedCows = dataModel.IdentifiedCows;
            UnidentifiedCows = dataModel.UnidentifiedCows;
            TotalMilkedCows = dataModel.MilkedCows;
            // The tile values are the same identified and unidentified counts as the properties,
            // preformatted as strings. The second argument is an icon key.
            var cowsKpiItemSource = new List<CowsKpiItemWrapper>
            {
                new CowsKpiItemWrapper(dataModel.IdentifiedCows.ToString(), "identified_cows"),
                new CowsKpiItemWrapper(dataModel.UnidentifiedCows.ToString(),"unidentified_cows")
            };
            CowsKpiItemSource = cowsKpiItemSource;
        }
		#endregion
	}
}
