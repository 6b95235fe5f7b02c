/*
 * Maps report values (badge types, lactation statuses, sorting report names, sorted statuses,
 * report key types, report categories and KPI codes) to icon names, hex colours and translated
 * titles, and turns a past DateTime into short elapsed-time text measured from DateTime.Now. Most
 * lookups answer an unknown value with an empty or null result and log it through the log service
 * held in a static field, but GetIconByReportCategory throws instead. Translated text comes from
 * TextSourceValueConverter.Instance. GetCalcDateReport relies on GetYears for whole years,
 * GetCalaDateFromMinutiesAgo converts a minute count into a date and passes it to
 * GetCalcDateDashboard, and the string overload of GetLocalizationName deserializes its input and
 * then calls the model overload to fill in Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Reports.Client;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.ViewModels.Reports;
using MvvmCross;
using Newtonsoft.Json;

namespace Seldetro.Core.Helpers
{
    public static class ReportHelper
    {
        /// <summary>
        /// Resolved once, when the class is first touched, so ILogService must already be
        /// registered in the MvvmCross container before any ReportHelper member runs, including
        /// members that never log.
        /// </summary>
        private static readonly ILogService _logService = Mvx.IoCProvider.Resolve<ILogService>();
        public static BadgeWrapper GetBadge(BadgeType badgeType)
        {
            // The badge starts hidden with an empty title, and only the three handled types change
            // it. None and unknown types are returned in this state with BadgeColor left unset,
            // and unknown types are also logged.
            var badge = new BadgeWrapper
            {
                BadgeType = badgeType,
                BadgeTitle = "",
                HasBadge = false
            };

            switch (badgeType)
            {
                case BadgeType.DNB:
                    // Each shown badge gets a translated title and a hex colour. Male and Bull use
                    // the same colour and differ only in their translation key.
                    badge.BadgeTitle = Seldetro.Core.Converters.TextSourceValueConverter.Instance.GetTranslation("DNB");
                    badge.BadgeColor = "#F04C39";
                    badge.HasBadge = true;
                    break;
                case BadgeType.Male:
                    badge.BadgeTitle = Seldetro.Core.Converters.TextSourceValueConverter.Instance.GetTranslation("Male");
                    badge.BadgeColor = "#3b4570";
                    badge.HasBadge = true;
                    break;
                case BadgeType.Bull:
                    badge.BadgeTitle = Seldetro.Core.Converters.TextSourceValueConverter.Instance.GetTranslation("EventActionView_Bull");
                    badge.BadgeColor = "#3b4570";
                    badge.HasBadge = true;
                    break;
                case BadgeType.None:
                    break;
                default:
                    _logService.LogInfoAndBreak
                        (string.Format("Missing Badge for Badge Type  {0}", badgeType));
                    break;
            }

            return badge;
        }

        /// <summary>
        /// Reads the status name into the enum and hands it to the enum overload, so both overloads
        /// return the same icon names.
        /// </summary>
        public static string GetLactationStatus(string status)
        {
            // The result of the parse is ignored, so text that cannot be read falls through with
            // the default enum value.
            TextHelper.GetEnumFromString(status, out LactationStatuses response);
            return GetLactationStatus(response);
        }

        /// <summary>
        /// Returns an icon resource name. Several heifer and non-heifer statuses share one icon,
        /// for example ReadyHeifer and Ready both give "status_ready". None and unknown values give
        /// an empty string, and only unknown values are logged.
        /// </summary>
        public static string GetLactationStatus(LactationStatuses status)
        {
            var icon = "";
            switch (status)
            {
                // ILoginService is resolved on every Heifer lookup, so the login service must be
                // registered whenever a Heifer status is shown.
                case LactationStatuses.Heifer:
                    // A Heifer gets the beef icon unless the farm plan is Dairy.
                    if (Mvx.IoCProvider.Resolve<ILoginService>().FarmModePlan == FarmMode.Dairy)
                        icon = "status_heifer";
                    else
                        icon = "status_heifer_beef";
                    break;
                case LactationStatuses.HeiferFinishing:
                    icon = "status_heifer_beef";
                    break;
                case LactationStatuses.Ready:
                case LactationStatuses.ReadyHeifer:
                    icon = "status_ready";
                    break;
                case LactationStatuses.Inseminated:
                case LactationStatuses.InseminatedHeifer:
                    icon = "status_inseminated";
                    break;
                case LactationStatuses.Open:
                case LactationStatuses.OpenHeifer:
                    icon = "status_open";
                    break;
                case LactationStatuses.Colostrum:
                    icon = "status_colostrum";
                    break;
                case LactationStatuses.Pregnant:
                case LactationStatuses.PregnantHeifer:
                    icon = "status_pregnant";
                    break;
                case LactationStatuses.Dry:
                    icon = "status_dry";
                    break;
                case LactationStatuses.Fresh:
                    icon = "status_fresh";
                    break;
                case LactationStatuses.Calf:
                case LactationStatuses.BullCalf:
                    icon = "status_calf";
                    break;
                case LactationStatuses.BullCalfFinishing:
                    icon = "status_bull_calf_finish";
                    break;
                case LactationStatuses.Steer:
                    icon = "status_steer";
                    break;
                case LactationStatuses.Before:
                    icon = "status_before";
                    break;
                case LactationStatuses.NoHeatAndOpen:
                    icon = "status_open_no_heat";
                    break;
                case LactationStatuses.NoHeat:
                    icon = "status_no_heat";
                    break;
                case LactationStatuses.None:
                    break;
                default:
                    _logService.LogInfoAndBreak
                        ($"Missing Status Icon for Lactation Statuses {status}");
                    break;
            }

            return icon;
        }

        /// <summary>
        /// Returns an icon name and a hex colour as a tuple. For example, "Health" gives ("health",
        /// "#F04C39") and "Manual" gives ("cow", "#178B82").
        /// </summary>
        public static (string Icon, string IconColor) GetThemesByReportName(string sortingReasonValue)
        {
            // Only names that parse as SortingReportType get a theme. Any other text returns empty
            // strings without being logged.
            if (Enum.TryParse(sortingReasonValue, out SortingReportType type))
            {
                // Enum.TryParse is case-sensitive here and also accepts numeric text. A number
                // with no matching case, such as "99", reaches the default branch and is logged.
                switch (type)
                {
                    // The first four reasons share one colour, Health, AnimalDistress and
                    // AnimalsToInspect share a second, the maintenance and pregnancy reasons share
                    // a third, and Manual has its own.
                    case SortingReportType.AnimalsInHeat:
                        return ("breeding", "#B3C235");
                    case SortingReportType.AnestrusCows:
                        return ("heat", "#B3C235");
                    case SortingReportType.IrregularHeats:
                        return ("health", "#B3C235");
                    case SortingReportType.SuspectedForAbortion:
                        return ("abortion", "#B3C235");
                    case SortingReportType.Health:
                        return ("health", "#F04C39");
                    case SortingReportType.AnimalDistress:
                        return ("distress", "#F04C39");
                    case SortingReportType.AnimalsToInspect:
                        return ("health", "#F04C39");
                    case SortingReportType.TagMaintenanceCalls:
                        return ("maintenance", "#1999D6");
                    case SortingReportType.PregnancyProbability:
                        return ("preg_check", "#1999D6");
                    case SortingReportType.Manual:
                        return ("cow", "#178B82");
                    default:
                        _logService.LogInfoAndBreak
                            ("Missing Icon For Sorting Reason  " + sortingReasonValue);
                        break;
                }
            }

            return (string.Empty, string.Empty);
        }

        /// <summary>
        /// Gives the row background colour for a sorted state. Unknown values are logged and return
        /// an empty string instead of a colour.
        /// </summary>
        public static string GetAnimalItemColor(AnimalSortedStatus animalSortedStatus)
        {
            switch (animalSortedStatus)
            {
                case AnimalSortedStatus.Sorted:
                    return "#D0E8E6";
                case AnimalSortedStatus.NotSorted:
                    return "#EBEAEB";
                case AnimalSortedStatus.Uncertain:
                    return "#f2d3a8";
                default:
                    _logService.LogInfoAndBreak($"Missing AnimalSortedStatus Color {animalSortedStatus}");
                    return string.Empty;
            }
        }

        /// <summary>
        /// Counts full years, so a year is added only once the anniversary month and day are
        /// reached. For example, 2020-05-10 to 2023-05-09 gives 2.
        /// </summary>
        public static int GetYears(DateTime start, DateTime end)
        {
            // The year difference minus one counts the years certainly completed, and one more is
            // added once the month and day are reached. For example, 2020-05-10 to 2023-05-09
            // gives 3 - 1 + 0 = 2, and to 2023-05-10 gives 3. Time of day is ignored, and a start
            // of Feb 29 counts a year only from Mar 1 in non-leap years. An end before the start
            // gives zero or a negative number.
            return (end.Year - start.Year - 1) +
                   (((end.Month > start.Month) ||
                     ((end.Month == start.Month) && (end.Day >= start.Day))) ? 1 : 0);
        }

        /// <summary>
        /// Uses the largest unit that applies: years, then days, then hours, then minutes, then
        /// seconds. A second unit is added only for exactly 1 day (hours) and for the hours range
        /// (minutes). Less than one second gives an empty string.
        /// </summary>
        public static string GetCalcDateReport(DateTime calaDate)
        {
            var response = string.Empty;

            // The span supplies days, hours and minutes, while years come from the calendar
            // comparison in GetYears.
            var diffTs = DateTime.Now - calaDate;
            var diffYears = GetYears(calaDate, DateTime.Now);

            // A future date makes every component zero or negative and GetYears non-positive, so
            // no branch matches and the result is empty.
            if (diffYears > 0)
            {
                response += diffYears.ToString();
                response += Seldetro.Core.Converters.TextSourceValueConverter.Instance.GetTranslation("Years_Short");
            }
            else if (diffTs.Days > 1)
            {
                // More than one day shows days only. For example, 200 days and 5 hours gives "200"
                // plus Days_Short, and the hours are dropped.
                response += diffTs.Days.ToString();
                response += Seldetro.Core.Converters.TextSourceValueConverter.Instance.GetTranslation("Days_Short");
            }
            else if (diffTs.Days == 1)
            {
                // Exactly one day adds hours when there are any. For example, 1 day 5 hours gives
                // "1" plus Days_Short, then " 5" plus Hours_Short.
                response += diffTs.Days.ToString();
                response += Seldetro.Core.Converters.TextSourceValueConverter.Instance.GetTranslation("Days_Short");
                if (diffTs.Hours > 0)
                {
                    response += " " + diffTs.Hours;
                    response += Seldetro.Core.Converters.TextSourceValueConverter.Instance.GetTranslation("Hours_Short");
                }
            }
            else if (diffTs.Hours > 0)
            {
                // Under a day, hours come with minutes. For example, 3 h 20 min gives "3" plus
                // Hours_Short, then " 20" plus Minutes_Short.
                response += diffTs.Hours.ToString();
                response += Seldetro.Core.Converters.TextSourceValueConverter.Instance.GetTranslation("Hours_Short");
                if (diffTs.Minutes > 0)
                {
                    response += " " + diffTs.Minutes;
                    response += Seldetro.Core.Converters.TextSourceValueConverter.Instance.GetTranslation("Minutes_Short");
                }
            }
            else if (diffTs.Minutes > 0)
            {
                // The minutes and seconds branches start with a space and use the long translation
                // keys, unlike the branches above.
                response += " " + diffTs.Minutes;
                response += Seldetro.Core.Converters.TextSourceValueConverter.Instance.GetTranslation("Minutes_Long");
            }
            else if (diffTs.Seconds > 0)
            {
                response += " " + diffTs.Seconds;
                response += Seldetro.Core.Converters.TextSourceValueConverter.Instance.GetTranslation("Seconds_Long");
            }

            return response;
        }

        /// <summary>
        /// Uses days, then hours, otherwise minutes. Because Minutes &gt;= 0 is true for any
        /// elapsed time under an hour, the seconds branch is reached only for a future date, and a
        /// future date can show a negative number.
        /// </summary>
        public static string GetCalcDateDashboard(DateTime calaDate, bool showLatest, bool showAgo)
        {
            var value = 0;
            var text = "";

            // Only the largest non-zero TimeSpan component is kept. For example, 2 days 3 hours
            // gives 2 with Alarts_Days, 90 minutes gives 1 with Alarts_Hour, and 30 seconds gives
            // 0 with Alarts_Minuts.
            var diffTs = DateTime.Now - calaDate;

            if (diffTs.Days > 0)
            {
                value = diffTs.Days;
                text = "Alarts_Days";
            }
            else if (diffTs.Hours > 0)
            {
                value = diffTs.Hours;
                text = "Alarts_Hour";
            }
            else if (diffTs.Minutes >= 0)
            {
                value = diffTs.Minutes;
                text = "Alarts_Minuts";
            }
            else if (diffTs.Seconds >= 0)
            {
                value = diffTs.Seconds;
                text = "Alarts_Seconds";
            }


            // showLatest has an effect only when showAgo is also true.
            if (showLatest & showAgo)
            {
                // Produces the latest label, " :", the value, the unit and the ago label. Every
                // variant starts with a space before the value.
                return TextSourceValueConverter.Instance.GetTranslation("Alarts_latest") + " :" +
                       $" {value}" + " " + TextSourceValueConverter.Instance.GetTranslation(text) + " " +
                       TextSourceValueConverter.Instance.GetTranslation("Alarts_Ago");
            }
            else if (showAgo)
            {
                return $" {value}" + " " + TextSourceValueConverter.Instance.GetTranslation(text) + " " +
                       TextSourceValueConverter.Instance.GetTranslation("Alarts_Ago");
            }

            // With showAgo false, only the value and the unit are returned, whatever showLatest
            // is.
            return $" {value}" + " " + TextSourceValueConverter.Instance.GetTranslation(text);

        }

        /// <summary>
        /// Counts back from now by the given minutes. For example, 90.7 gives a date 90.7 minutes
        /// ago, which shows as 1 with Alarts_Hour. A negative count such as -5 gives a future date
        /// instead of null.
        /// </summary>
        public static string GetCalaDateFromMinutiesAgo(double minutes, bool showLatest = false, bool showAgo = false)
        {
            // Returns null when there is less than one whole minute, because the value is
            // truncated to an int.
            if ((int)minutes == 0) { return null; }
            return GetCalcDateDashboard(DateTime.Now.AddMinutes(-minutes), showLatest, showAgo);
        }

        /// <summary>
        /// Builds one title per display cell, in the order DisplayCells.Values yields them. A null
        /// row throws.
        /// </summary>
        public static List<string> GetHeadersToPrint(ReportRowViewModel row)
        {
            return row.DisplayCells.Values
                      .Select(c => c.DisplayTitle)
                      .ToList();
        }

        public static string GetCellColorBreeding(object value)
        {
            // Convert.ToInt32 turns a null value into 0, which gives red, and rounds fractions to
            // the nearest even integer. For example, 1.5 becomes 2 and gives amber, while 7.5
            // becomes 8 and gives green.
            try
            {
                // Values up to 1 are red, 2 to 7 and 24 or more are amber, and everything else is
                // green. A value that cannot convert to an int is logged and gets the fallback
                // colour.
                var val = Convert.ToInt32(value);

                if (val <= 1)
                {
                    return "#E42420";
                }

                if (val >= 24 || (val >= 2 && val <= 7))
                {
                    return "#DF9226";
                }

                return "#819E3D";
            }
            catch (Exception ex)
            {
                _logService.LogInfoAndBreak($"{ex.Message} -> {ex}");
                return "#003040"; // default
            }
        }

        /// <summary>
        /// Herd and Parlor share the same icon. Unknown key types are logged and return null.
        /// </summary>
        public static string GetToolbarRightIcon(ReportKeyType reportKeyType)
        {
            switch (reportKeyType)
            {
                case ReportKeyType.Cow:
                    return "cow";
                case ReportKeyType.Tag:
                    return "tag_assign";
                case ReportKeyType.Group:
                    return "group";
                case ReportKeyType.Herd:
                    return "milk_drop";
                case ReportKeyType.Parlor:
                    return "milk_drop";
                default:
                    _logService.LogInfoAndBreak
                        ($"Missing Toolbar icon, ReportKeyType {reportKeyType}");
                    break;
            }

            return null;
        }

        /// <summary>
        /// Plain text, and also null, is wrapped as a model that is not localized, for example
        /// "North" becomes a model holding "North" with false. Text containing the marker must be
        /// valid JSON, because a deserialization error is not caught here and reaches the caller.
        /// </summary>
        public static DynamicLocalizationModel GetLocalizationName(string dataModel)
        {
            DynamicLocalizationModel dynModel = null;
            // Only strings containing "islocalization", in any case, are parsed as JSON. Any other
            // string is wrapped as a plain value.
            if (dataModel != null && dataModel.ToLower().Contains("islocalization"))
            {
                // After deserializing, Value is replaced with the result of the model overload. A
                // null result from the deserializer falls through to the plain wrapper below.
                dynModel = JsonConvert.DeserializeObject<DynamicLocalizationModel>(dataModel);
                if (dynModel != null)
                    dynModel.Value = GetLocalizationName(dynModel);
            }

            return dynModel ?? new DynamicLocalizationModel(dataModel,false);
        }

        public static string GetLocalizationName(DynamicLocalizationModel model)
        {
            // The "Enum_Branch_" prefix is the same one GetTranslateKeyFilter puts on
            // GroupBranchCalculation values. A null model gives an empty string.
            return model != null ? model.GetDisplayValueWithPrefix("Enum_Branch_") : string.Empty;
        }

        /// <summary>
        /// Reproduction and Fertility share the "heat" icon.
        /// </summary>
        public static string GetIconByReportCategory(ReportCategory reportCategory)
        {
            string icon = null;
            switch (reportCategory)
            {
                case ReportCategory.Reproduction:
                    icon = "heat";
                    break;
                case ReportCategory.Maintenance:
                    icon = "maintenance";
                    break;
                case ReportCategory.Health:
                    icon = "health";
                    break;
                case ReportCategory.Group:
                    icon = "group";
                    break;
                case ReportCategory.YoungStock:
                    icon = "young_stock";
                    break;
                case ReportCategory.Fertility:
                    icon = "heat";
                    break;
                case ReportCategory.Milk:
                    icon = "milking";
                    break;
                case ReportCategory.Herd:
                    icon = "cow";
                    break;
                case ReportCategory.Sorting:
                    icon = "sorting";
                    break;
                default:
                    // Unlike the other lookups, an unknown category throws here instead of being
                    // logged.
                    throw new ArgumentOutOfRangeException(nameof(reportCategory), reportCategory, null);
            }

            return icon;
        }

        public static string GetIconColorByReportCategory(ReportCategory reportCategory)
        {
            // Only Health gets the alert colour. Every other category, including values with no
            // named member, keeps this default.
            var color = "#053040";

            if (reportCategory == ReportCategory.Health)
            {
                color = "#F04C39";
            }

            return color;
        }

        public static string GetIconColorByKpiColorCode(KpiColorCode code)
        {
            // White is returned for any code other than the three listed.
            var color = "#FFFFFF";
            switch (code)
            {
                case KpiColorCode.Positive:
                    color = "#819E3D";
                    break;
                case KpiColorCode.Intermediate:
                    color = "#DF9226";
                    break;
                case KpiColorCode.Negative:
                    color = "#F04C39";
                    break;
            }

            return color;
        }
    }
}
