/*
 * Display model for one KPI card in the KPI browser. The constructor turns an optional number into
 * display text and a color, and the remaining properties (name text, description, secondary value,
 * breeding window, favourite and expanded state) are set afterwards and raise change
 * notifications. Setting IsFavourite or IsOpen also raises a notification for the icon name
 * derived from it, so bindings to the icon refresh with the flag.
 */
namespace Seldetro.Core.Models.KPI.Wrappers
{
	using Seldetro.Core.Enums;
	using Seldetro.Core.Helpers;
	using Seldetro.Core.Models.Wrappers;
	using Seldetro.Core.ViewModels.KPI;
	using MvvmCross.ViewModels;
	using global::System.Linq.Expressions;
	using global::System.Windows.Input;

	public class KpiWrapper : MvxNotifyPropertyChanged
	{
		#region Private Feilds

		private readonly KpiBrowserViewModel _parentViewModel;

		private BreedingWindowWrapper _breedingWindow;
		private string _kpiName;
		private string _descriptionKpi;
		private string _secondaryValue = string.Empty;
		private string _mainValue;
		private string _mainValueColor;
		private bool _isFavourite;
		private bool _isOpen;

		#endregion Private Feilds

		#region Constructors

		/// <summary>
		/// A missing value shows -- in #FFFFFF; otherwise the number uses default double formatting
		/// followed by PrefixLabel, e.g. 42.5 with isPrecented becomes 42.5%, and the color comes
		/// from ReportHelper for mainValueColor.
		/// </summary>
		public KpiWrapper(KpiBrowserViewModel parentViewModel, KpiName name, double? mainValue, KpiColorCode mainValueColor, bool isPrecented)
		{
			_parentViewModel = parentViewModel;
			Name = name;
			if (isPrecented)
			{
				PrefixLabel = "%";
			}
			var value = "--";
			if (mainValue.HasValue)
			{
				value = $"{mainValue}{PrefixLabel}";
				MainValueColor = ReportHelper.GetIconColorByKpiColorCode(mainValueColor);
			}
			else
			{
				MainValueColor = "#FFFFFF";
			}
			MainValue = value;
		}

		#endregion Constructors

		#region Public Properties

		/// <summary>
		/// Appended after the number in MainValue; empty unless the constructor was told
		/// isPrecented, and read-only afterwards.
		/// </summary>
		public string PrefixLabel { get; } = string.Empty;

		public KpiName Name { get; }

		public BreedingWindowWrapper BreedingWindow
		{
			get => _breedingWindow;
			set => SetProperty(ref _breedingWindow, value);
		}

		public string KpiName
		{
			get => _kpiName;
			set => SetProperty(ref _kpiName, value);
		}

		public string DescriptionKpi
		{
			get => _descriptionKpi;
			set => SetProperty(ref _descriptionKpi, value);
		}

		public string MainValue
		{
			get => _mainValue;
			set => SetProperty(ref _mainValue, value);
		}

		public string MainValueColor
		{
			get => _mainValueColor;
			set => SetProperty(ref _mainValueColor, value);
		}

		public string SecondaryValue
		{
			get => _secondaryValue;
			set => SetProperty(ref _secondaryValue, value);
		}

		public bool IsFavourite
		{
			get => _isFavourite;
			set
			{
				// The IconName notification is raised on every set, even when SetProperty found no
				// change.
				SetProperty(ref _isFavourite, value);
				RaisePropertyChanged(() => IconName);
			}
		}

		public string IconName => IsFavourite ? "favorites" : "favorites_remove";

		public bool IsOpen
		{
			get => _isOpen;
			set
			{
				SetProperty(ref _isOpen, value);
				RaisePropertyChanged(() => ExtendIconName);
			}
		}

		public string ExtendIconName => IsOpen ? "trend_increase" : "trend_decrease";

		#endregion Public Properties

		#region Public Commands

		/// <summary>
		/// Assigned from outside and null until then.
		/// </summary>
		public ICommand ExpandCollapseCommand { get; set; }

		#endregion Public Commands
	}
}
