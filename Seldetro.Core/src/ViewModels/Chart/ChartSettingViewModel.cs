/*
 * Holds one chart's setup model of type T for a settings screen and lets the screen snapshot,
 * compare and roll back the user's edits. Copy stores a JSON clone of the live model in
 * _originalSetup. DidDataChange compares the live model with that snapshot by JSON, and
 * ResetToOriginal makes the snapshot the live model again. SetSetupModel and SetData replace the
 * live model. Subclasses read it through the protected helpers to build setup rows, legend items
 * and a selected-series string.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.Chart
{
    [Versioning( type: ViewModelType.ChartSettingViewModel , version: "1.0" )]
    public abstract class ChartSettingViewModel<T> : MvxNotifyPropertyChanged , IChartSettingViewModel<T>
        where T : BaseSetupModel
    {

        #region Filds

        /// <summary>
        /// Baseline written by Copy; it stays null until Copy runs, so ResetToOriginal before Copy
        /// sets the live model to null.
        /// </summary>
        private T _originalSetup;
        private List<ChartLegendItem> _legendItems;

        #endregion

        #region Abstacts

        public abstract string GetSelectedSeriesString ( );
        public abstract List<SetupInfoWrapper> GetSeriesInfoWrapper ( );
        public abstract void BuildLegend ( );
        public abstract GraphType ChartGraphType { get; }

        #endregion

        #region Properties
        public bool HasSetup => ProtectedSetupModel != null;

        public T ProtectedSetupModel { get; private set; }

        public List<ChartLegendItem> LegendItems
        {
            get { return _legendItems; }
            set { SetProperty( ref _legendItems , value ); }
        }

        #endregion

        #region Ctor

        protected ChartSettingViewModel ( )
        {
            LegendItems = new List<ChartLegendItem>();
        }

        public void SetSetupModel ( BaseSetupModel setupModel )
        {
            // A model that is not a T becomes null through "as", which turns HasSetup false
            // instead of throwing.
            ProtectedSetupModel = setupModel as T;
        }

        public async Task Copy ( )
        {
            // Must run before the user edits anything, because DidDataChange and ResetToOriginal
            // both measure against this baseline.
            _originalSetup = await JsonHelper.CloneObjectAsync<T>( ProtectedSetupModel );
        }

        public bool DidDataChange ( )
        {
            // True when the JSON forms of the live model and the baseline differ.
            return !JsonHelper.JsonCompare( ProtectedSetupModel , _originalSetup );
        }

        public bool SetData ( string json )
        {
            ProtectedSetupModel = JsonHelper.DeSerializerResponse<T>( json );
            // False when the JSON yields no model; the live model is then null.
            return ProtectedSetupModel != null;
        }

        public void ResetToOriginal ( )
        {
            // Assigns the baseline object itself, so edits made after a reset also land in
            // _originalSetup until Copy runs again.
            ProtectedSetupModel = _originalSetup;
        }

        #endregion

        #region Protected

        protected void GetSetupInfoWrapper ( List<SetupInfoWrapper> wrappers , SetupInfoModel setupInfo , string title , string iconName , string tintColor )
        {
            // A missing series adds no row, so the list can hold fewer rows than there were calls.
            if ( setupInfo == null )
            {
                return;
            }

            SetupInfoWrapper wrapper = new SetupInfoWrapper( setupInfo )
            {
                Title = title,
                IcomName = iconName,
                TintColor = tintColor
            };

            wrappers.Add( wrapper );
        }

        protected string GetStringBySetup ( SetupInfoModel setupInfo , string name )
        {
            // An empty string for a missing or unselected series lets callers join names without
            // filtering.
            if ( setupInfo == null || !setupInfo.IsSelected )
            {
                return string.Empty;
            }
            return name;
        }

        protected string GetTextSource ( string key ) => TextSourceValueConverter.Instance.GetTranslation( key );

        #endregion
    }
}
