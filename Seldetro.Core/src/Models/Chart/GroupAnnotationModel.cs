/*
 * Builds a chart annotation for a group routine event, using either a translated name or a given
 * tooltip text.
 */
using System;
using Seldetro.Core.Converters;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;

namespace Seldetro.Core.Models.Chart
{
    public class GroupAnnotationModel : AnnotationModel
    {
        public GroupRoutineEventType EventNameEnum { get; set; }

        public GroupAnnotationModel() { }

        public GroupAnnotationModel(GroupRoutineEventType eventName, DateTime x)
        {
            EventNameEnum = eventName;
            // Unlike CowAnnotationModel, X is kept as given and not converted to local time.
            X = x;

            // The key has the form Enums_GroupRoutineEventType_ followed by the enum member name.
            var nameRef = $"{nameof(Enums)}_{nameof(GroupRoutineEventType)}_{eventName.ToString()}";
            EventName = TextSourceValueConverter.Instance.GetTranslation(nameRef);

            SetDate(x);
            SetIcon(eventName);
        }

        /// <summary>
        /// Unlike the other constructor, the tooltip text is used as the name directly, with no
        /// translation.
        /// </summary>
        public GroupAnnotationModel(GroupRoutineEventType eventName, DateTime x, string toolTip)
        {
            X = x;
            EventNameEnum = eventName;
            EventName = toolTip;

            SetDate(x);
            SetIcon(eventName);
        }

        #region Private methods

        private void SetDate(DateTime x)
        {
            // Formatted with the current culture; "yyy" prints the year with at least three
            // digits.
            EventDate = x.ToString("dd/MM/yyy HH:mm");
        }

        private void SetIcon(GroupRoutineEventType eventName)
        {
            IconName = EventsHelper.GetGroupRoutineEventIconName(eventName);
        }
        #endregion
    }
}
