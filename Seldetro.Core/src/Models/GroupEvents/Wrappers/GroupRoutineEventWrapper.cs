/*
 * Builds the display text for one group routine event once, at construction: an icon name from
 * EventsHelper, a title made of the localized event-type name followed by the start time, and a
 * comma-joined list of group names or a localized all-groups label.
 */
namespace Seldetro.Core.Models.GroupEvents.Wrappers
{
	using Seldetro.Core.Helpers;
	using Seldetro.Core.Infra;
	using Seldetro.Core.Infra.ExtensionMethods;
	using Seldetro.Core.Interfaces;
	using Seldetro.Core.Models.Enums;
	using MvvmCross.ViewModels;
	using global::System;
	using global::System.Linq;

	public class GroupRoutineEventWrapper : MvxNotifyPropertyChanged
	{
		#region Fields

		private string _iconName;
		private string _displayTitle;
		private string _displayGroups;

		#endregion Fields

		#region Ctor

		public GroupRoutineEventWrapper(GroupRoutineEvent groupRoutine)
		{
			ILocalizationService localizationService = AppServices.GetIocDependcy<ILocalizationService>();
			GroupRoutine = groupRoutine;
			IconName = EventsHelper.GetGroupRoutineEventIconName(GroupRoutine.GroupEventType);
			// Adding StartTime to a default DateTime and formatting with HH:mm gives a 24-hour
			// clock time, e.g. 1 hour 30 minutes becomes 01:30; whole days in StartTime are not
			// shown.
			string strDate = new DateTime().Add(GroupRoutine.StartTime).ToString("HH:mm");			
			// The localization key is built from the enum type name and value, as
			// Enums_GroupRoutineEventType_ followed by the event type's name.
			DisplayTitle = localizationService.TextSource[$"Enums_{nameof(GroupRoutineEventType)}_{GroupRoutine.GroupEventType}"] + " " + strDate;
			// A null or empty Groups list shows the AllGroups text instead of names.
			DisplayGroups = GroupRoutine.Groups.IsNotNullOrEmpty() ? string.Join(", ", GroupRoutine.Groups.Select(g => g.Name)) : localizationService.TextSource["AllGroups"];
		}

		#endregion Ctor

		#region Properites

		public GroupRoutineEvent GroupRoutine { get; private set; }

		public string IconName
		{
			get => _iconName;

			set => SetProperty(ref _iconName, value);
		}

		public string DisplayTitle
		{
			get => _displayTitle;

			set => SetProperty(ref _displayTitle, value);
		}

		public string DisplayGroups
		{
			get => _displayGroups;

			set => SetProperty(ref _displayGroups, value);
		}

		#endregion Properites
	}
}
