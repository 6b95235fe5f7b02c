/*
 * Turns a timeline result into a ring of dated events for display. For breeding results it builds
 * start, breeding, dry-off and expected calving events, adds a today marker, sorts by date and
 * gives each event an angle between 0 and MaxValue in proportion to its day count from the start.
 * Two passes then keep neighbours at least 30 degrees apart and rotate every angle by StartAngle,
 * and a last pass places day-count labels between neighbours. Any other result type leaves Events
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Converters;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Reports.Client;
using Seldetro.Core.Models.Timeline.Wrappers.Events;
using MvvmCross;
using Seldetro.Core.Helpers;

namespace Seldetro.Core.Models.Timeline.Wrappers
{
    public sealed class TimelineWrapper
    {
        private readonly ILocalizationService _localizationService;
        /// <summary>
        /// Full circle, used to wrap rotated angles back under 360.
        /// </summary>
        private readonly float _circleAangle = 360;
        /// <summary>
        /// Smallest gap in degrees that the offset passes keep between neighbouring events.
        /// </summary>
        private readonly float _minOffsetAngle = 30;

        /// <summary>
        /// Rotation added to every absolute angle, so angle 0 sits at 290 on the ring.
        /// </summary>
        public readonly float StartAngle = 290;
        /// <summary>
        /// Span of the arc: the end maps to 330, which rotates to 260, leaving a 30-degree gap
        /// before the start at 290.
        /// </summary>
        public readonly float MaxValue = 330;

        public BadgeWrapper AnimalBadge { get; set; }
        public bool IsHeifer { get; set; }
        public bool IsFinishing { get; set; }
        public int? Dim { get; set; }
        public LactationStatuses LactationStatus { get; set; }
        public DateTime? StartDate { get; private set; }

        public TimelineTodayEvent TodayEvent { get; set; }
        public List<BaseTimelineEvent> Events { get; set; }
        public DateTime MaxDate { get; set; }
        public int TotalDays { get; set; }

        /// <summary>
        /// Heifer is checked before finishing; e.g. a cow with Dim 120 gives the EventList_Dim text
        /// followed by " : 120", and a null Dim leaves nothing after the colon.
        /// </summary>
        public string DimTranslation
        {
            get
            {
                string dimText;

                if (IsHeifer)
                    dimText = _localizationService.TextSource["EventList_Age"];
                else if (!IsFinishing)
                    dimText = _localizationService.TextSource["EventList_Dim"];
                else
                    dimText = _localizationService.TextSource["EventList_Entry"];

                return $"{dimText} : {Dim}";
            }
        }

        /// <summary>
        /// Open gives an empty string; any other status looks up a key built from the enum member
        /// name.
        /// </summary>
        public string LactationTranslation
        {
            get
            {
                if (LactationStatus == LactationStatuses.Open)
                    return "";

                return _localizationService.TextSource[$"Enum_LactationStatuses_{LactationStatus}"];
            }
        }

        /// <summary>
        /// Localization is resolved before anything else because the text properties need it;
        /// TodayEvent must exist before building, since IsValidLifeCycle inserts it into Events.
        /// </summary>
        public TimelineWrapper(ITimelineResult timelineRes)
        {
            _localizationService = AppServices.GetIocDependcy<ILocalizationService>();

            IsFinishing = timelineRes is TimelineFinishResult;

            TodayEvent = new TimelineTodayEvent
            {
                EventDate = DateTime.Now
            };

            BuildTimelineEvents(timelineRes);
        }

        /// <summary>
        /// StartDate must be set before BuildTimelineEventsBreeding, which reads StartDate.Value; a
        /// missing start date becomes DateTime.MinValue. The offset passes run before labels
        /// because labels use the final angles; on an empty list all three steps do nothing.
        /// </summary>
        private void BuildTimelineEvents(ITimelineResult data)
        {
            Events = new List<BaseTimelineEvent>();

            if (data is TimelineBreedingResult breedingData)
            {
                StartDate = breedingData.StartDate.GetValueOrDefault().Date;
                IsHeifer = breedingData.LactationNumber == 0;
                BuildTimelineEventsBreeding(breedingData);
                LactationStatus = breedingData.LactationStatus;
                Dim = breedingData.Dim; 
                AnimalBadge = ReportHelper.GetBadge(breedingData.AnimalBadge);
            }
            
            EnsureOffsetFromStart();
            EnsureOffsetFromEnd();
            BuildLabels();
        }


        private void BuildTimelineEventsBreeding(TimelineBreedingResult data)
        {
            // An unknown status returns with Events empty, so no today marker is added and no
            // angles are computed.
            if (data == null || data.IsUnknownStatus)
                return;

            if (!IsHeifer)
                Events.Add(new TimelineStartDateEvent
                {
                    Number = data.LactationNumber,
                    EventDate = StartDate.Value,
                    ImagePath = "calving"
                });
            else
                Events.Add(new TimelineBirthEvent
                {
                    EventDate = StartDate.Value,
                    ImagePath = "birth"
                });

            if (data.BreedingDate.HasValue)
            {
                var breedingEvent = new TimelineBreedingEvent
                {
                    EventDate = data.BreedingDate.Value.Date,
                    Number = data.BreedingNumber.GetValueOrDefault()
                };

                // The image follows the pregnancy check, compared case-insensitively: none gives
                // plain breeding, positive gives effective, negative gives abortion, and any other
                // text leaves ImagePath null.
                if (string.IsNullOrEmpty(data.PregnancyCheckResult))
                    breedingEvent.ImagePath = "breeding";
                else if (data.PregnancyCheckResult.ToLower() == "positive")
                    breedingEvent.ImagePath = "effective_breeding";
                else if (data.PregnancyCheckResult.ToLower() == "negative")
                    breedingEvent.ImagePath = "abortion_same_lactation";

                Events.Add(breedingEvent);
            }

            if (data.DryOffDate.HasValue)
                Events.Add(new TimelineDryOffEvent
                {
                    EventDate = data.DryOffDate.Value.Date,
                    ImagePath = "dry_off"
                });

            if (data.ExpectedCalvingDate.HasValue)
                Events.Add(new TimelineExpectedCalvingEvent
                {
                    EventDate = data.ExpectedCalvingDate.Value.Date,
                    AbsolutePositionAngle = MaxValue
                });

            var LifeCycleOk = IsValidLifeCycle(data.ExpectedCalvingDate);

            if (LifeCycleOk) BuildCircles(data.IsExpectedDryOffPassed);
            

        }

        /// <summary>
        /// Inserts TodayEvent and sorts by date so the index-based passes see events in time order;
        /// OrderBy is stable, so same-day events keep their insertion order. The list cannot be
        /// empty here, since TodayEvent was just added. MaxDate is the later of the last event and
        /// endDateOption (null reads as DateTime.MinValue), and TotalDays spans from the earliest
        /// event to MaxDate.
        /// </summary>
        private bool IsValidLifeCycle(DateTime? endDateOption, int? ageInDays = null)
        {

            Events.Add(TodayEvent);

            Events = Events.OrderBy(e => e.EventDate).ToList();

            var minDateEvent = Events.FirstOrDefault();
            var maxDateEvent = Events.LastOrDefault();

            var validLifecycle = minDateEvent != null && maxDateEvent != null;

            if (validLifecycle)
            {
                MaxDate = maxDateEvent.EventDate >= endDateOption.GetValueOrDefault()
                                    ? maxDateEvent.EventDate
                                    : endDateOption.GetValueOrDefault();

                TotalDays = ageInDays ?? GetDaysBetweenDates(MaxDate, minDateEvent.EventDate);
            }

            return validLifecycle;
        }

        /// <summary>
        /// Needs the sorted Events and TotalDays from IsValidLifeCycle. Each angle is MaxValue
        /// times the event's share of TotalDays: with TotalDays 280, an event 140 days after
        /// StartDate gets 50% and angle 165. Passed compares dates only, so an event dated today
        /// counts as passed.
        /// </summary>
        private void BuildCircles(bool isExpectedDryOffPassed)
        {
            for (int i = 0; i < Events.Count; i++)
            {
                Events[i].DaysFromFirstEvent = GetDaysBetweenDates(Events[i].EventDate, StartDate.Value);
                Events[i].Passed = Events[i].EventDate.Date <= TodayEvent.EventDate.Date;

                //Fix for RPH-743
                if (Events[i] is TimelineDryOffEvent && isExpectedDryOffPassed)
                    Events[i].Passed = false;

                float processPercentage;
                // A zero span means every event shares one day, so today goes to the end of the
                // arc and the others get 0.
                if (TotalDays == 0)
                {
                    if (Events[i] is TimelineTodayEvent)
                        processPercentage = 100;
                    else
                        processPercentage = Events[i].DaysFromFirstEvent / 1 * 100;
                }
                else
                    processPercentage = Events[i].DaysFromFirstEvent / TotalDays * 100;

                Events[i].AbsolutePositionAngle = MaxValue * processPercentage / 100;

                if (i > 0)
                    Events[i].DaysFromPreviusEvent = Events[i].DaysFromFirstEvent - Events[i - 1].DaysFromFirstEvent;
            }
        }

        /// <summary>
        /// Forward pass: a later neighbour that is closer than 30 degrees, or behind, is pushed to
        /// current + 30, capped at MaxValue, and pushes cascade down the list. E.g. 300, 320, 325
        /// become 300, 330, 330. Every event gets its rotated angle here.
        /// </summary>
        private void EnsureOffsetFromStart()
        {
            for (int i = 0; i < Events.Count; i++)
            {
                BaseTimelineEvent current = Events[i];
                BaseTimelineEvent next = i < Events.Count - 1 ? Events[i + 1] : null;

                if (next != null && (next.AbsolutePositionAngle - current.AbsolutePositionAngle) < _minOffsetAngle)
                    next.AbsolutePositionAngle = Math.Min(MaxValue, (current.AbsolutePositionAngle + _minOffsetAngle));

                current.ReleativePositionAngle = GetReleativePosition(current.AbsolutePositionAngle);
            }
        }

        /// <summary>
        /// Backward pass from the last event down to index 1: an earlier neighbour closer than 30
        /// degrees is pulled to current − 30, floored at 0. E.g. 300, 330, 330 become 270, 300,
        /// 330. Index 0 is never current, so its rotated angle stays as the forward pass set it.
        /// </summary>
        private void EnsureOffsetFromEnd()
        {
            for (int i = Events.Count - 1; i > 0; i--)
            {
                BaseTimelineEvent current = Events[i];
                BaseTimelineEvent next = i > 0 ? Events[i - 1] : null;

                if (next != null && (current.AbsolutePositionAngle - next.AbsolutePositionAngle) < _minOffsetAngle)
                    next.AbsolutePositionAngle = Math.Max(0, (current.AbsolutePositionAngle - _minOffsetAngle));

                current.ReleativePositionAngle = GetReleativePosition(current.AbsolutePositionAngle);
            }
        }

        /// <summary>
        /// Labels start at index 1, so the first event has none; each label sits midway between an
        /// event and the one before it and shows their day gap. After an expected calving event,
        /// that event's own label is widened to span from the event before it to the current one,
        /// showing both gaps summed, and the current event gets no label.
        /// </summary>
        private void BuildLabels()
        {
            if (Events.IsNullOrEmpty())
                return;

            for (int i = 1; i < Events.Count; i++)
            {
                BaseTimelineEvent previousEvent = i > 0 ? Events[i - 1] : null;

                if (previousEvent is TimelineExpectedCalvingEvent)
                {
                    int previousPreviousIndex = Math.Max(i - 2, 0);
                    BaseTimelineEvent precvious = Events[previousPreviousIndex];

                    previousEvent.EventLabel.Position =
                        GetReleativePosition((Events[i].AbsolutePositionAngle + precvious.AbsolutePositionAngle) / 2);
                    previousEvent.EventLabel.Text =
                        $"{previousEvent.DaysFromPreviusEvent + Events[i].DaysFromPreviusEvent} {TextSourceValueConverter.Instance.GetTranslation("Days_Short")}";
                }
                else
                {
                    Events[i].EventLabel = new TimelineLabel();
                    float previousAbsolutePositionAngle = previousEvent?.AbsolutePositionAngle ?? 0;
                    // The midpoint is taken on absolute angles and then rotated: 100 and 160 give
                    // 130, which rotates to 60.
                    Events[i].EventLabel.Position = GetReleativePosition((Events[i].AbsolutePositionAngle + previousAbsolutePositionAngle) / 2);
                    Events[i].EventLabel.Text =
                        $"{Events[i].DaysFromPreviusEvent} {TextSourceValueConverter.Instance.GetTranslation("Days_Short")}";
                }
            }
        }

        /// <summary>
        /// Compares the date parts only, so time of day is ignored; the result is negative when
        /// endDate is the earlier date.
        /// </summary>
        private int GetDaysBetweenDates(DateTime endDate, DateTime startDate)
        {
            return (int)Math.Round((endDate.Date - startDate.Date).TotalDays);
        }

        /// <summary>
        /// Adds StartAngle and wraps once past 360: 0 maps to 290, 100 to 30, 330 to 260, and
        /// exactly 360 stays 360.
        /// </summary>
        private float GetReleativePosition(float position)
        {
            float releativePosition = position + StartAngle;
            if (releativePosition > _circleAangle)
                releativePosition -= _circleAangle;

            return releativePosition;
        }
    }
}
