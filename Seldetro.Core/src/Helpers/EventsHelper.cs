/*
 * Turns server-side event data into app models and supplies the display data for events:
 * translated names, view-model routing, icon names, weight strings and two small numeric helpers.
 * ConvertToEventModel reads the "Type" field of a JObject and deserializes it through a static
 * table of per-type factories. GetAllowedEventAction filters visible events, builds an
 * EventActionModel for each through GetEventActionModel and drops those left without a name.
 * GetEventActionModel names and routes the action through a second static table, then attaches an
 * icon from GetEventIcon. The two tables are built once and shared by every caller; a type missing
 * from a table is logged through an ILogService resolved from the MvvmCross IoC container, and the
 * method returns a null or empty result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Enums;
using MvvmCross;
using Newtonsoft.Json.Linq;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Events.Lactation;
using Seldetro.Core.Models.Events.NonLactation;
using Seldetro.Core.Models.Events.NonLactation.Tags;
using Seldetro.Core.Models.Events.System;
using Seldetro.Core.Models.Chart.Enums;

namespace Seldetro.Core.Helpers
{
    /// <summary>
    /// Holds no instance state: every member is static, so the lookup tables and helpers are shared
    /// process-wide and need no instance.
    /// </summary>
    public class EventsHelper
    {
        #region events models

        /// <summary>
        /// Maps each event type to a factory that deserializes the raw JSON into its concrete
        /// model. Several types share one model class, for example Breeding and Insemination both
        /// become BreedingEventModel, and User and Unsort both stay plain BaseEventModel. A type
        /// with no entry here makes ConvertToEventModel log and return null, so adding a new event
        /// type means adding a factory here.
        /// </summary>
        private static readonly IDictionary<EventType, Func<JObject, BaseEventModel>>
            EventsModelsDictionary = new Dictionary<EventType, Func<JObject, BaseEventModel>>
            {
                {EventType.Calving, jsonObject => jsonObject.ToObject<CalvingEventModel>()},
                {EventType.Breeding, jsonObject => jsonObject.ToObject<BreedingEventModel>()},
                {EventType.Insemination, jsonObject => jsonObject.ToObject<BreedingEventModel>()},
                {EventType.AutomaticNaturalBreeding, jsonObject => jsonObject.ToObject<BreedingAutomaticEventModel>()},
                {EventType.PositivePregnancyTest, jsonObject => jsonObject.ToObject<PositivePregnancyCheckEventModel>()},
                {EventType.NegativePregnancyTest, jsonObject => jsonObject.ToObject<NegativePregnancyCheckEventModel>()},
                {EventType.DryOff, jsonObject => jsonObject.ToObject<DryOffEventModel>()},
                {EventType.AbortionSameLactation, jsonObject => jsonObject.ToObject<AbortionSameLactationEventModel>()},
                {EventType.PregnancyTermination, jsonObject => jsonObject.ToObject<AbortionSameLactationEventModel>()},
                {EventType.Abortion, jsonObject => jsonObject.ToObject<AbortionEventModel>()},
                {EventType.ChangeGroup, jsonObject => jsonObject.ToObject<ChangeGroupEventModel>()},
                {EventType.TransferGroup, jsonObject => jsonObject.ToObject<ChangeGroupEventModel>()},
                {EventType.Culling, jsonObject => jsonObject.ToObject<CullingEventModel>()},
                {EventType.DoNotBreed, jsonObject => jsonObject.ToObject<DoNotBreedEventModel>()},
                {EventType.PreventInsemination, jsonObject => jsonObject.ToObject<DoNotBreedEventModel>()},
                {EventType.HerdEntry, jsonObject => jsonObject.ToObject<HerdEntryEventModel>()},
                {EventType.EnterHerd, jsonObject => jsonObject.ToObject<HerdEntryEventModel>()},
                {EventType.Birth, jsonObject => jsonObject.ToObject<BirthEventModel>()},
                {EventType.Distress, jsonObject =>
                    {
                        // Distress is the only entry that post-processes the model before
                        // returning it, besides Milestone, which goes through ConvertMilestone.
                        var obj = jsonObject.ToObject<DistressEventModel>(); 
                        // The null-conditional call means SetDisplayTexts runs only when
                        // deserialization produced an object; a null model is passed through
                        // unchanged.
                        obj?.SetDisplayTexts();
                        return obj;
                    }
                },
                {EventType.SystemHeat, jsonObject => jsonObject.ToObject<SystemHeatEventModel>()},
                {EventType.HeatBySystem, jsonObject => jsonObject.ToObject<SystemHeatEventModel>()},
                {EventType.SystemHealth, jsonObject => jsonObject.ToObject<SystemHealthEventModel>()},
                {EventType.WeanedCalf, jsonObject => jsonObject.ToObject<WeanedCalfEventModel>()},
                {EventType.Weaning, jsonObject => jsonObject.ToObject<WeaningEventModel>()},
                {EventType.User, jsonObject => jsonObject.ToObject<BaseEventModel>()},
                {EventType.Unsort, jsonObject => jsonObject.ToObject<BaseEventModel>()},
                {EventType.General, jsonObject => jsonObject.ToObject<GeneralEventModel>()},
                {EventType.ReplaceTag, jsonObject => jsonObject.ToObject<ReplaceTagEventModel>()},
                {EventType.Milestone, ConvertMilestone},
                {EventType.CowEndRestPeriod, jsonObject => jsonObject.ToObject<GeneralEventModel>()},
                {EventType.TagSoftwareUpdate, jsonObject => jsonObject.ToObject<UpdateTagEventModel>()},
                {EventType.Veterinary, jsonObject => jsonObject.ToObject<VeterinaryEventModel>()},
                {EventType.DisqualifiedByBreeder, jsonObject => jsonObject.ToObject<DisqualifiedByBreederEventModel>()},
                {EventType.BodyScoring, jsonObject => jsonObject.ToObject<BodyScoringEventModel>()},
                {EventType.AlertToParlor, jsonObject => jsonObject.ToObject<AlertToParlorEventModel>()},
                {EventType.WalkOnScale, jsonObject => jsonObject.ToObject<GeneralEventModel>()},
                {EventType.EditAnimalDetails, jsonObject => jsonObject.ToObject<EditAnimalDetailsEventModel>()},
                {EventType.Heat, jsonObject => jsonObject.ToObject<GeneralEventModel>()},
                {EventType.MilkedOutsideHerGroup, jsonObject => jsonObject.ToObject<MilkedOutsideHerGroupEventModel>()},
            };

        /// <summary>
        /// Maps an event type to a routine that sets the action's display name and the view model
        /// that opens it. The string argument is the translation key that GetEventActionModel
        /// builds as "EventType_" plus the enum name. Each routine mutates and returns the same
        /// EventActionModel it was given. Types with no entry here get no name or view model, and
        /// GetAllowedEventAction then filters them out. Unlike the models table, this field is not
        /// readonly, so the reference itself could be replaced at run time.
        /// </summary>
        private static IDictionary<EventType, Func<EventActionModel, string, EventActionModel>>
            _eventActionViewModel =
                new Dictionary<EventType, Func<EventActionModel, string, EventActionModel>>
                {
                    {
                        EventType.Calving, (eventAction, nameTranslate) =>
                        {
                            // For a Breeding event the incoming key is "EventType_Breeding"; the
                            // translated text becomes the name shown for the action.
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.CalvingActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.Breeding, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.BreedingActionViewModel;
                            return eventAction;
                        }
                    },
                    {   EventType.Insemination, (eventAction, nameTranslate) =>
                        {
                            // Insemination shares the breeding view model with Breeding and
                            // AutomaticNaturalBreeding; only the translation key differs.
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.BreedingActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.AutomaticNaturalBreeding, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.BreedingActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.DryOff, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.DryOffActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.PregnancyTermination, (eventAction, _) =>
                        {
                            // Ignores the generated key and uses a fixed one. For this type the
                            // fixed key equals the generated one, so the result is the same either
                            // way. The action opens the general abortion view model rather than
                            // its own.
                            eventAction.EventName = GetTranslation($"EventType_PregnancyTermination");
                            eventAction.ViewModelType = ViewModelType.AbortionActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.AbortionSameLactation, (eventAction, _) =>
                        {
                            // The fixed key here has an extra underscore
                            // ("EventType_Abortion_SameLactation"), so it differs from the
                            // generated "EventType_AbortionSameLactation". This is why this entry
                            // discards the incoming key.
                            eventAction.EventName = GetTranslation($"EventType_Abortion_SameLactation");
                            eventAction.ViewModelType = ViewModelType.AbortionSameLactationActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.Abortion, (eventAction, _) =>
                        {
                            // Abortion and PregnancyTermination both open AbortionActionViewModel;
                            // only the translated name tells them apart.
                            eventAction.EventName = GetTranslation($"EventType_Abortion");
                            eventAction.ViewModelType = ViewModelType.AbortionActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.Newborns, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.NewBornActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.ChangeGroup, (eventAction, nameTranslate) =>
                        {
                            // ChangeGroup and TransferGroup share one view model, just as they
                            // share one deserialized model and one icon.
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.ChangeGroupActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.TransferGroup, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.ChangeGroupActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.SortAnimal, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.SortAnimalActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.Culling, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.CullingActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.DoNotBreed, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.DoNotBreedActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.PreventInsemination, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.DoNotBreedActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.Unsort, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.UnsortActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.Weaning, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.WeaningActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.General, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.GeneralEventActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.ReplaceTag, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.ReplaceTagActionViewModel;
                            return eventAction;
                        }
                    },
                    {EventType.AssignRfIdTag, (eventAction, nameTranslate) => OpenWith(eventAction, nameTranslate, ViewModelType.AssignRfIdTagActionViewModel)},
                    {EventType.AssignRenrevelTag, (eventAction, nameTranslate) => OpenWith(eventAction, nameTranslate, ViewModelType.AssignRenrevelTagActionViewModel)},
                    {EventType.ChangeRfIdTag, (eventAction, nameTranslate) => OpenWith(eventAction, nameTranslate, ViewModelType.ChangeRfIdTagActionViewModel)},
                    {EventType.ChangeRenrevelTag, (eventAction, nameTranslate) => OpenWith(eventAction, nameTranslate, ViewModelType.ChangeRenrevelTagActionViewModel)},
                    {EventType.RemoveRfIdTag, (eventAction, nameTranslate) => OpenWith(eventAction, nameTranslate, ViewModelType.RemoveRfIdTagActionViewModel)},
                    {EventType.RemoveRenrevelTag, (eventAction, nameTranslate) => OpenWith(eventAction, nameTranslate, ViewModelType.RemoveRenrevelTagActionViewModel)},
                    {
                        EventType.CowEndRestPeriod, (eventAction, nameTranslate) =>
                        {
                            // CowEndRestPeriod, BeginNoHeat, TagSoftwareUpdate, Veterinary,
                            // DisqualifiedByBreeder and BodyScoring all open the generic
                            // GeneralEventActionViewModel, so their screens differ only by the
                            // translated name.
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.GeneralEventActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.BeginNoHeat, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.GeneralEventActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.NegativePregnancyTest, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.NegativePregnancyTestActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.TagSoftwareUpdate, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.GeneralEventActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.Veterinary, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.GeneralEventActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.DisqualifiedByBreeder, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.GeneralEventActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.BodyScoring, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.GeneralEventActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.AlertToParlor, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.AlertToParlorActionViewModel;
                            return eventAction;
                        }
                    },
                    {
                        EventType.PositivePregnancyTest, (eventAction, nameTranslate) =>
                        {
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.PositivePregnancyTestActionViewModel;
                            return eventAction;
                        }
                    },
                     {
                        EventType.Heat, (eventAction, nameTranslate) =>
                        {
                            // Heat has a dedicated view model here, while in the models table it
                            // deserializes as a GeneralEventModel.
                            eventAction.EventName = GetTranslation(nameTranslate);
                            eventAction.ViewModelType = ViewModelType.HeatActionViewModel;
                            return eventAction;
                        }
                     },
                };

        /// <summary>
        /// Names the action from its translation key and opens it with the given view model.
        /// </summary>
        private static EventActionModel OpenWith(EventActionModel eventAction, string nameTranslate, ViewModelType viewModelType)
        {
            // Shared by the six tag entries (assign, change and remove, for both tag kinds) so
            // that each of those needs one line instead of a block.
            eventAction.EventName = GetTranslation(nameTranslate);
            eventAction.ViewModelType = viewModelType;
            return eventAction;
        }

        /// <summary>
        /// Every name in the tables passes through the translation converter's singleton instance,
        /// so names follow whatever language that converter currently uses.
        /// </summary>
        private static string GetTranslation(string key) => TextSourceValueConverter.Instance.GetTranslation(key);

        #endregion

        /// <summary>
        /// Builds the actions for a list of allowed events on a background thread and returns the
        /// task, so callers can await it without blocking the UI thread.
        /// </summary>
        public static Task<List<EventActionModel>> GetAllowedEventAction(
            List<AvailableEventsModel> allowedEvents)
        {
            // Only visible entries are converted, and each result whose EventName is null or empty
            // is dropped. Types absent from the action table end up with no name, so they never
            // reach the caller, even though an icon was already assigned. The input list must not
            // be null; it is first read inside the task, so a null list faults the task rather
            // than throwing at the call.
            return Task.Run(() =>
                allowedEvents.Where(e => e.IsVisible).ToList().Select(GetEventActionModel).Where(a => !string.IsNullOrEmpty(a.EventName))
                    .ToList());
        }

        /// <summary>
        /// Produces a single action for one available event: the translation key, the view-model
        /// route and the icon. It does not filter; a type absent from the action table still yields
        /// an action, just with no name or view model.
        /// </summary>
        public static EventActionModel GetEventActionModel(AvailableEventsModel availableEvents)
        {
            // Keeps a reference to the source entry so later consumers of the action can reach the
            // original availability data.
            var eventAction = new EventActionModel
            {
                AvailableEvents = availableEvents
            };


            // nameof yields the literal "EventType", so the key is built from the enum's name
            // rather than a hard-coded prefix.
            var eventTypePrefix = nameof(EventType);
            // The key joins the prefix and the enum value's name with an underscore; for
            // EventType.DryOff it becomes "EventType_DryOff".
            var nameTranslate = $"{eventTypePrefix}_{availableEvents.Type}";

            // A missing entry is not fatal: it is logged, the out variable stays null, and the
            // action continues without a name.
            if (!_eventActionViewModel.TryGetValue(availableEvents.Type, out var eventViewModel))
            {
                Mvx.IoCProvider.Resolve<ILogService>().LogInfoAndBreak($"Missing available event type for {nameTranslate}");
            }

            // When there is no entry this call is skipped, leaving EventName unset;
            // GetAllowedEventAction relies on that to discard the action.
            eventViewModel?.Invoke(eventAction, nameTranslate);
            // The icon is set for every action, mapped or not, using the same event type.
            eventAction.IconName = GetEventIcon(availableEvents.Type);
            return eventAction;
        }

        /// <summary>
        /// Requires a JSON object with a "Type" property; without it the indexer yields null and
        /// the ToString call throws. An unmapped type returns null rather than throwing.
        /// </summary>
        public static BaseEventModel ConvertToEventModel(JObject jsonObject)
        {
            var eventType = jsonObject["Type"].ToString();
            // The parse result is not checked here; whichever EventType value ends up in the out
            // variable is what the table lookup uses.
            TextHelper.GetEnumFromString<EventType>(eventType, out var type);

            // Logs the original string from the JSON, not the parsed value, so the log shows
            // exactly what the server sent.
            if(!EventsModelsDictionary.TryGetValue(type, out var eventModel))
            {
                Mvx.IoCProvider.Resolve<ILogService>().LogInfoAndBreak("Missing event model type: " + eventType);
            }
            
            // Returns null when no factory exists; otherwise the factory's own result, which may
            // itself be null.
            return eventModel?.Invoke(jsonObject);
        }

        /// <summary>
        /// Returns the icon resource name for an event type. Several types share one icon, for
        /// example the three breeding types all map to "breeding", and the milestone-like types
        /// (BeginNoHeat, CowEndRestPeriod, EndColostrum and others) all map to "event_milestone".
        /// Unknown deliberately returns an empty string without logging. Any other unlisted type is
        /// logged and also yields an empty string, so callers get "" and never null from this
        /// method.
        /// </summary>
        public static string GetEventIcon(EventType type)
        {
            switch (type)
            {
                case EventType.Calving: return "calving";
                case EventType.Insemination:
                case EventType.Breeding:
                case EventType.AutomaticNaturalBreeding:
                    return "breeding";
                case EventType.DryOff: return "dry_off";
                case EventType.Abortion:
                case EventType.PregnancyTermination:
                case EventType.AbortionSameLactation:
                case EventType.AbortionNewLactation:
                    return "abortion";
                case EventType.TransferGroup:
                case EventType.ChangeGroup:
                    return "group";
                case EventType.SortAnimal: return "sorting";
                case EventType.Culling: return "culling";
                case EventType.PreventInsemination:
                case EventType.DoNotBreed:
                    return "do_not_breed";
                case EventType.EnterHerd:
                case EventType.HerdEntry:
                    return "add_cow";
                case EventType.Birth: return "birth";
                case EventType.Distress: return "distress";
                case EventType.SystemHeat:
                case EventType.HeatBySystem:
                    return "heat";
                case EventType.SystemHealth: return "health";
                case EventType.Weaning: return "weaning";
                case EventType.WeanedCalf: return "weaned_calf";
                case EventType.TagSoftwareUpdate: return "tag_update";
                case EventType.Unsort: return "unsort";
                case EventType.General: return "comment";
                case EventType.ReplaceTag: 
                case EventType.ChangeRenrevelTag:
                case EventType.ChangeRfIdTag:
                    return "tag_change";
                case EventType.Milestone: 
                case EventType.BeginNoHeat:
                case EventType.BeginOpenNoHeat:
                case EventType.CowEndRestPeriod:
                case EventType.EndColostrum:
                case EventType.HeiferEndRestPeriod:
                    return "event_milestone";
                case EventType.NegativePregnancyTest: return "preg_check_result_negative";
                case EventType.Veterinary: return "veterinary";
                case EventType.DisqualifiedByBreeder: return "disqualified_by_breeder";
                case EventType.BodyScoring: return "body_scoring";
                case EventType.AlertToParlor: return "event_alert_to_parlor";
                case EventType.Weight:
                case EventType.WalkOnScale:
                    return "walk_on_scale";
                case EventType.PositivePregnancyTest: return "preg_check_result_positive";
                case EventType.EditAnimalDetails: return "edit_animal_details";
                // Heat shares the "heat" icon with SystemHeat and HeatBySystem.
                case EventType.Heat: return "heat";
                case EventType.MilkedOutsideHerGroup: return "milked_outside_her_group";
                // EditCowProperties and EditAnimalDetails resolve to the same icon, as do Scoring
                // and BodyScoring on the next case.
                case EventType.EditCowProperties: return "edit_animal_details";
                case EventType.Scoring: return "body_scoring";
                case EventType.Unknown: return string.Empty;
                case EventType.RemoveRenrevelTag:
                case EventType.RemoveRfIdTag:
                    return "tag_remove";
                case EventType.AssignRenrevelTag: 
                case EventType.AssignRfIdTag:
                    return "tag_assign";
                // The default branch is the only one that logs, so a newly added enum member shows
                // up in the log until it is given a case.
                default:
                    Mvx.IoCProvider.Resolve<ILogService>().LogInfoAndBreak($"Missing event icon {type}");
                    return "";
            }
        }

        /// <summary>
        /// Maps the EventsName enum, a separate naming scheme from EventType, to single-event icon
        /// names. Several older "...Event" names and newer plain names resolve to the same icon,
        /// for example DistressEvent and Distress both give "distress". Unlike GetEventIcon, this
        /// method returns null both for EventsName.Null and for unmapped names, so callers must
        /// handle null.
        /// </summary>
        public static string GetIconName(EventsName eventName)
        {
            switch (eventName)
            {
                case EventsName.InseminationEvent:
                case EventsName.AutomaticNaturalBreedingEvent:
                case EventsName.Breeding:
                case EventsName.Insemination:
                    return "breeding";

                case EventsName.SystemHeatEvent:
                case EventsName.Heat:
                case EventsName.SystemHeat:
                case EventsName.HeatBySystem:
                    return "heat";

                case EventsName.DistressEvent:
                case EventsName.Distress:
                    return "distress";

                case EventsName.CalvingEvent:
                case EventsName.Calving:
                    return "calving";

                case EventsName.SystemHealthEvent:
                case EventsName.SystemHealth:
                    return "health";

                // PregnancyCheckEvent has a generic "preg_check" icon, while
                // PositivePregnancyCheck and NegativePregnancyCheck further down have
                // result-specific icons.
                case EventsName.PregnancyCheckEvent:
                    return "preg_check";

                case EventsName.ChangeGroupEvent:
                case EventsName.ChangeGroup:
                case EventsName.TransferGroup:
                    return "group";

                case EventsName.RenrevelTagReplacementEvent:
                case EventsName.TagReplacementEvent:
                    return "tag_change";

                case EventsName.AbortionEvent:
                    return "abortion";

                case EventsName.DryOffEvent:
                case EventsName.DryOff:
                    return "dry_off";

                case EventsName.WeaningEvent:
                    return "weaning";

                case EventsName.TagSwUpdateEvent:
                    return "tag_update";

                case EventsName.GeneralEvent:
                case EventsName.General:
                    return "comment";

                case EventsName.WeanedCalf:
                case EventsName.WeaningCalfEvent:
                case EventsName.WeanedCalfEvent:
                    return "weaned_calf";

                case EventsName.MilkedOutsideHerGroup:
                    return "milked_outside_her_group";

                case EventsName.TagSoftwareUpdate:
                    return "tag_update";

                case EventsName.HerdEntry:
                case EventsName.EnterHerd:
                    return "add_cow";

                case EventsName.DoNotBreed:
                case EventsName.PreventInsemination:
                    return "do_not_breed";

                case EventsName.Abortion:
                case EventsName.PregnancyTermination:
                    return "abortion";

                case EventsName.EditCowProperties:
                    return "edit_animal_details";

                case EventsName.DisqualifiedByBreeder:
                    return "disqualified_by_breeder";

                case EventsName.BodyScoring:
                case EventsName.Scoring:
                    return "body_scoring";

                case EventsName.Weight:
                case EventsName.WalkOnScale:
                    return "walk_on_scale";

                case EventsName.Veterinary:
                    return "veterinary";

                case EventsName.AlertToParlor:
                    return "event_alert_to_parlor";

                case EventsName.Milestone:
                    return "event_milestone";
                
                // An explicit Null name returns null without logging, which keeps it apart from
                // truly unmapped names that fall to the default branch.
                case EventsName.Null:
                    return null;

                case EventsName.PositivePregnancyCheck:
                    return "preg_check_result_positive";
                
                case EventsName.NegativePregnancyCheck:
                    return "preg_check_result_negative";
                
                case EventsName.Culling:
                    return "culling";
                
                case EventsName.Birth:
                    return "birth";
                
                // In this mapping AbortionSameLactation has its own icon, while the other abortion
                // names share "abortion".
                case EventsName.AbortionSameLactation:
                    return "abortion_same_lactation";
                
                // ReplaceTag is grouped with the software-update icon here, not with the
                // tag-replacement names above.
                case EventsName.ReplaceTag:
                    return "tag_update";

                default:
                    Mvx.IoCProvider.Resolve<ILogService>().LogInfoAndBreak($"Missing Event Name Icon {eventName}");
                    return null;
            }
        }

        /// <summary>
        /// Returns the "_multi" icon variants used when several events of one kind are shown
        /// together. The set of handled names is smaller than in GetIconName: EventsName.Null, for
        /// example, has no case, so it falls to the default branch, is logged and returns null.
        /// </summary>
        public static string GetMultiIconName(EventsName eventName)
        {
            switch (eventName)
            {
                case EventsName.InseminationEvent:
                case EventsName.AutomaticNaturalBreedingEvent:
                case EventsName.Breeding:
                case EventsName.Insemination:
                    return "breeding_multi";

                case EventsName.SystemHeatEvent:
                case EventsName.Heat:
                case EventsName.SystemHeat:
                case EventsName.HeatBySystem:
                    return "heat_multi";

                case EventsName.DistressEvent:
                case EventsName.Distress:
                    return "distress_multi";

                case EventsName.CalvingEvent:
                case EventsName.Calving:
                    return "calving_multi";

                case EventsName.SystemHealthEvent:
                case EventsName.SystemHealth:
                    return "health_multi";

                case EventsName.PregnancyCheckEvent:
                    return "preg_check_multi";

                case EventsName.ChangeGroupEvent:
                case EventsName.ChangeGroup:
                case EventsName.TransferGroup:
                    return "group_multi";

                // Both tag-replacement names return the same multi icon, through two separate
                // cases.
                case EventsName.RenrevelTagReplacementEvent:
                    return "tag_change_multi";

                case EventsName.TagReplacementEvent:
                    return "tag_change_multi";

                case EventsName.DryOffEvent:
                case EventsName.DryOff:
                    return "dry_off_multi";

                case EventsName.WeaningEvent:
                    return "weaning";

                case EventsName.TagSwUpdateEvent:
                // ReplaceTag and both software-update names share one multi icon, matching the
                // grouping used by GetIconName.
                case EventsName.ReplaceTag:
                case EventsName.TagSoftwareUpdate:
                    return "tag_update_multi";

                case EventsName.GeneralEvent:
                case EventsName.General:
                    return "comment_multi";

                case EventsName.WeanedCalf:
                case EventsName.WeaningCalfEvent:
                case EventsName.WeanedCalfEvent:
                    return "weaned_calf_multi";

                case EventsName.Birth:
                    return "birth_multi";

                case EventsName.EditCowProperties:
                    return "edit_animal_details_multi";

                case EventsName.DisqualifiedByBreeder:
                    return "disqualified_by_breeder_multi";

                case EventsName.BodyScoring:
                case EventsName.Scoring:
                    return "body_scoring_multi";

                case EventsName.Weight:
                case EventsName.WalkOnScale:
                    return "walk_on_scale_multi";

                case EventsName.Veterinary:
                    return "veterinary_multi";
                
                case EventsName.PositivePregnancyCheck:
                    return "preg_check_result_positive_multi";
                
                case EventsName.NegativePregnancyCheck:
                    return "preg_check_result_negative_multi";

                case EventsName.AbortionEvent:
                case EventsName.Abortion:
                case EventsName.PregnancyTermination:
                    return "abortion_multi";
                
                case EventsName.AbortionSameLactation:
                    return "abortion_same_lactation_multi";

                case EventsName.Milestone:
                    return "event_milestone_multi";

                case EventsName.Culling:
                    return "culling_multi";

                case EventsName.AlertToParlor:
                    return "event_alert_to_parlor_multi";

                case EventsName.MilkedOutsideHerGroup:
                    return "milked_outside_her_group_multi";

                case EventsName.HerdEntry:
                case EventsName.EnterHerd:
                    return "add_cow_multi";

                case EventsName.DoNotBreed:
                case EventsName.PreventInsemination:
                    return "do_not_breed_multi";

                // Any name not listed above is logged and yields null, so a caller that draws the
                // icon must tolerate a null name.
                default:
                    Mvx.IoCProvider.Resolve<ILogService>().LogInfoAndBreak($"Missing Event Name Icon {eventName}");
                    return null;
            }
        }

        /// <summary>
        /// Decides the weight unit from the user's language: true when the language code is in the
        /// configured pound-language list. The comparison lower-cases both sides, so "EN-US" and
        /// "en-us" match. The language code must not be null, because ToLower is called on it for
        /// every list entry.
        /// </summary>
        public static bool IsLbsWeight()
        {
            // Resolved on every call rather than cached, so a change of user language takes effect
            // on the next call.
            var userLanguageCode = AppServices.GetIocDependcy<ILocalizationService>().UserLanguageCode;
            return AppConsts.Conversion.PoundLanguages.Any(l => l.ToLower().Equals(userLanguageCode.ToLower()));
        }

        /// <summary>
        /// Formats a weight for display in the user's unit. If both values are null the result is
        /// an empty string. Otherwise only the value for the chosen unit is printed, and a missing
        /// value prints as 0. With kg 500 and lbs null, a kilogram user sees "500 Kg" but a pound
        /// user sees "0 Lbs".
        /// </summary>
        public static string GetWeightEventSetting(double? kg, double? lbs)
        {
            var weigth = "";
            if (kg != null || lbs != null)
            {
                // The verbatim-string markers on the unit literals have no effect here; the units
                // are fixed English suffixes and are not translated.
                weigth = IsLbsWeight() ? $"{lbs ?? 0} {@"Lbs"}" : $"{kg ?? 0} {@"Kg"}";
            }
            return weigth;
        }

        /// <summary>
        /// Takes a weight entered in the user's unit and returns it in both units, as a tuple
        /// ordered kg first, then lbs. The converted side is rounded to two decimals with
        /// Math.Round's default midpoint rule (round half to even). The value in the user's own
        /// unit is passed through unrounded.
        /// </summary>
        public static (double kg, double lbs) WeightByRegion(double? weight)
        {
            double weightByKg = 0;
            double weightByLbs = 0;
            // Only used after the null check below, where it always equals the weight's value.
            var value = weight ?? 0;
            
            // A null weight yields (0, 0) instead of throwing, so callers cannot tell "no weight"
            // from a real zero weight.
            if (weight == null) return (weightByKg,weightByLbs);
            
            // In a pound language the input is taken as pounds and kilograms are derived by
            // dividing by the KgToLbs factor; otherwise the input is taken as kilograms and pounds
            // are derived by multiplying by the same factor.
            if (IsLbsWeight())
            {
                weightByLbs = value;
                weightByKg = Math.Round(value / AppConsts.Conversion.KgToLbs, 2);
            }
            else
            {
                weightByLbs = Math.Round(value * AppConsts.Conversion.KgToLbs, 2);
                weightByKg = value;
            }

            return (weightByKg, weightByLbs);
        }

        /// <summary>
        /// Maps group-routine event types to single icon names; an unmapped type is logged and
        /// returns null.
        /// </summary>
        public static string GetGroupRoutineEventIconName(GroupRoutineEventType eventType)
        {
            switch (eventType)
            {
                case GroupRoutineEventType.Milking:
                    return "milking";

                case GroupRoutineEventType.LockUpTime:
                    return "lock_up_time";

                case GroupRoutineEventType.Cooling:
                    return "cooling";

                case GroupRoutineEventType.FeedPushUp:
                    return "feed_pushup";

                case GroupRoutineEventType.DeliverFreshFood:
                    return "deliver_fresh_food";

                case GroupRoutineEventType.OutToPasture:
                    return "out_to_pasture";

                case GroupRoutineEventType.BackFromPasture:
                    return "back_from_pasture";

                case GroupRoutineEventType.Note:
                    return "note";

                case GroupRoutineEventType.FreshFeedDeliver:
                    return "fresh_feed_deliver";

                // HeadLocking and PushupFeed have single icons here but no case in
                // GetMultiGroupRoutineEventIconName, so asking for their multi icon returns null.
                case GroupRoutineEventType.HeadLocking:
                    return "head_locking";

                case GroupRoutineEventType.PushupFeed:
                    return "pushup_feed";

                default:
                    Mvx.IoCProvider.Resolve<ILogService>().LogInfoAndBreak($"Missing Event Type Icon {eventType}");
                    return null;
            }
        }

        /// <summary>
        /// Returns the "_multi" icon variant for a routine type. It covers fewer types than the
        /// single-icon method, and every other type goes to the logged default branch and yields
        /// null.
        /// </summary>
        public static string GetMultiGroupRoutineEventIconName(GroupRoutineEventType eventType)
        {
            switch (eventType)
            {
                case GroupRoutineEventType.Milking:
                    return "milking_multi";

                case GroupRoutineEventType.LockUpTime:
                    return "lock_up_time_multi";

                case GroupRoutineEventType.Cooling:
                    return "cooling_multi";

                case GroupRoutineEventType.FeedPushUp:
                    return "feed_pushup_multi";

                case GroupRoutineEventType.DeliverFreshFood:
                    return "deliver_fresh_food_multi";

                case GroupRoutineEventType.OutToPasture:
                    return "out_to_pasture_multi";

                case GroupRoutineEventType.BackFromPasture:
                    return "back_from_pasture_multi";

                case GroupRoutineEventType.FreshFeedDeliver:
                    return "fresh_feed_deliver_multi";

                case GroupRoutineEventType.Note:
                    return "note_multi";

                default:
                    Mvx.IoCProvider.Resolve<ILogService>().LogInfoAndBreak($"Missing Event Type Icon {eventType}");
                    return null;
            }
        }

        /// <summary>
        /// Derives a chart scale from a raw scale by subtracting a fixed offset from the normalized
        /// value according to range. Up to 4 the normalized value is kept; above 4 up to 25 it is
        /// reduced by 0.6; above 25 up to 60 by 0.5. For scale 10 and normalized 1.5 the result is
        /// 0.9. Any scale above 60 falls through every branch and returns the initial 0. Negative
        /// scales count as "up to 4".
        /// </summary>
        public static double GetScale(float scale, float normalizedScale)
        {
            double chartScale = 0;
            if (scale <= 4)
            {
                chartScale = normalizedScale;
            }
            else if (scale <= 25)
            {
                chartScale = normalizedScale - 0.6;
            }
            else if (scale <= 60)
            {
                chartScale = normalizedScale - 0.5;
            }

            return chartScale;
        }

        /// <summary>
        /// Snaps a minute count to a multiple of 5 or 10. A remainder of 0 or 5 is left as is,
        /// remainders 6 to 9 round up to the next ten, and remainders 1 to 4 round down to the
        /// previous ten. So 25 stays 25, 27 becomes 30 and 23 becomes 20. Values such as 26 never
        /// round to 25, because only exact multiples of 5 are kept.
        /// </summary>
        public static int MinuteCalculation(int minutes)
        {
            // C#'s remainder keeps the sign of the dividend, so negative input gives a
            // non-positive remainder; -7 gives -7, which falls to the default branch and returns
            // 0.
            var mod = minutes % 10;

            switch (mod)
            {
                case 5:
                case 0:
                    return minutes;

                // Because 5 is handled by the case above, this guard in effect matches remainders
                // 6 to 9 only.
                case var m when m >= 5:
                    return minutes + (10 - mod);

                default:
                    return minutes - mod;
            }
        }

        /// <summary>
        /// Deserializes a milestone, then overwrites its Type with the EventType parsed from the
        /// milestone's Name. A milestone whose Name matches an enum member, such as BeginNoHeat,
        /// therefore reports that specific type instead of Milestone, and GetEventIcon maps those
        /// milestone-like types to "event_milestone".
        /// </summary>
        private static BaseEventModel ConvertMilestone(JObject jsonObject)
        {
            var obj = jsonObject.ToObject<MilestoneEventModel>();
            // Returns early on a null model so that Name is never read from a missing object.
            if (obj == null) return obj;
            
            // The parse result is ignored; the Type is overwritten with whatever value the out
            // parameter holds, even when the Name does not match any member.
            TextHelper.GetEnumFromString<EventType>(obj.Name, out var typ);
            obj.Type = typ;

            return obj;
        }
    }
}
