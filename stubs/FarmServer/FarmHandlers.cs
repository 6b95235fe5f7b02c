// Stand-in of the farm server, for running Seldetro off the farm: groups, notes, group routine
// events, LED lighting, the sorting gate and working lists, all kept in the in-memory state.
using Newtonsoft.Json.Linq;
using static FarmServer.Reply;

namespace FarmServer;

public static class FarmHandlers
{
    public static readonly string[] Branches = { "Milking", "Dry", "Calves", "Heifers" };

    public static object Remove(List<JObject> items, int id, string key = "Id")
    {
        var item = FarmState.ById(items, id, key);
        if (item == null)
            return Reply.NotFound();
        items.Remove(item);
        return Reply.Empty;
    }

    private static List<object> LightGroups(FarmState s, JToken groups) =>
        (groups as JArray ?? new JArray()).Select(g => s.GroupById((int?)g["Id"])).Where(g => g != null).Select(s.LightGroup).ToList();

    // Groups

    public static object Group(Call c)
    {
        var s = c.S;
        var g = s.GroupById(c.Arg(0));
        if (g == null)
            return Reply.NotFound();
        var animals = s.InGroup(g.Id).ToList();
        var cows = animals.Where(a => a.LactationNumber > 0).ToList();
        var lactation = cows.Count == 0 ? 0 : cows.Average(a => a.LactationNumber);
        var pregnant = animals.Select(s.DaysPregnant).Where(d => d != null).Select(d => (double)d).DefaultIfEmpty(0).Average();
        var dim = cows.Select(s.Dim).Where(d => d != null).Select(d => (double)d).DefaultIfEmpty(0).Average();
        var percent = ReportHandlers.PercentPregnant(s, animals);
        if (c.Q("projection") == "groupInfo")
        {
            return new
            {
                AnimalId = g.Name, g.Id, GroupNumber = g.Number, GroupName = g.Name, BranchName = g.Branch, NumberOfAnimals = animals.Count,
                TotalRenrevelTag = animals.Count(a => a.RenrevelTag != null), AverageLactationNumber = (int)Math.Round(lactation),
                AverageDaysPregnant = (int)Math.Round(pregnant), PercentagePregnant = (int)Math.Round(percent), AverageDimAge = (int)Math.Round(dim),
                IsCulled = g.GroupType == "Culled"
            };
        }
        var withAverages = c.Q("projection") == "includeAverages";
        return new
        {
            g.Id, GroupNumber = g.Number, GroupName = g.Name, BranchId = Array.IndexOf(Branches, g.Branch) is var b && b >= 0 ? b : (int?)null,
            g.IsRemovable, IsDefaultGroup = g.IsDefault,
            NumberOfAnimals = (double)animals.Count, TotalRenrevelTag = (double)animals.Count(a => a.RenrevelTag != null),
            AssignedBulls = s.Sires.Where(x => g.BullIds.Contains(x.Id)).Select(s.SireJson),
            BranchName = g.Branch, g.HeatIndexThreshold,
            AverageLactationNumber = withAverages ? Math.Round(lactation, 1) : 0,
            AverageDaysPregnant = withAverages ? Math.Round(pregnant, 1) : 0,
            PercentagePregnant = withAverages ? percent : 0,
            AverageDIMAge = withAverages ? Math.Round(dim, 1) : 0,
            AverageDIMAgeCalculationName = "DIMCalculation"
        };
    }

    public static object SaveGroup(Call c, int? id)
    {
        var s = c.S;
        var body = c.BodyObject;
        var group = id == null ? new Group { Id = FarmState.NextId(s.Groups.Select(g => g.Id)) } : s.GroupById(id);
        if (group == null)
            return Failure("GroupNotExist");
        if (group.GroupType == "Culled")
            return Failure("GroupCulledCannotBeEdited");
        var name = ((string)body["GroupName"])?.Trim();
        var number = (int?)body["GroupNumber"];
        var branch = (string)body["BranchName"] ?? group.Branch;
        var threshold = (int?)body["HeatIndexThreshold"] ?? group.HeatIndexThreshold;
        var bulls = (body["BullIds"] as JArray)?.Select(b => (int)b).ToList() ?? group.BullIds;
        var error = string.IsNullOrEmpty(name) ? ("GroupNameCannotBeEmpy", "GroupName")
            : s.Groups.Any(g => g.Id != group.Id && string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase)) ? ("GroupNameAlreadyExist", "GroupName")
            : number == null ? ("GroupNumberCannotBeEmpy", "GroupNumber")
            : number < 0 ? ("GroupNumberShouldNotBeNegative", "GroupNumber")
            : s.Groups.Any(g => g.Id != group.Id && g.Number == number) ? ("GroupNumberAlreadyExist", "GroupNumber")
            : !Branches.Contains(branch) ? ("BranchNameInvalid", "BranchName")
            : threshold is < 0 or > 100 ? ("HeatIndexThresholdInvalid", "HeatIndexThreshold")
            : bulls.Any(b => s.Sires.All(x => x.Id != b)) ? ("NotExistingGroupId", "BullIds")
            : default((string, string)?);
        if (error != null)
            return Failure(error.Value.Item1, error.Value.Item2, wrap: true);
        group.Name = name;
        group.Number = number.Value;
        group.Branch = branch;
        group.HeatIndexThreshold = threshold;
        group.BullIds = bulls;
        if (id == null)
            s.Groups.Add(group);
        s.Touch("Search", "ReportsBrowse", "SireList");
        return new
        {
            group.Id, GroupNumber = group.Number, GroupName = group.Name, BranchName = group.Branch, NumberOfAnimals = (long)s.InGroup(group.Id).Count(),
            IsDefaultGroup = group.IsDefault, group.IsRemovable, BullIds = group.BullIds, group.HeatIndexThreshold
        };
    }

    public static object DeleteGroup(Call c)
    {
        var s = c.S;
        var g = s.GroupById(c.Arg(0));
        if (g == null)
            return Failure("GroupNotExist", wrap: true);
        if (!g.IsRemovable)
            return Failure("GroupCannotBeDeleted", wrap: true);
        if (s.InGroup(g.Id).Any())
            return Failure("GroupNotEmpty", wrap: true);
        s.Groups.Remove(g);
        s.Touch("Search", "ReportsBrowse", "SireList");
        return new { Result = new { Succeeded = true, Failures = new object[0], Id = g.Id } };
    }

    // Notes and group routine events

    public static object SaveNote(Call c, int? id)
    {
        var s = c.S;
        var body = c.BodyObject;
        var note = FarmState.FindOrNew(s.Notes, id);
        if (note == null)
            return Failure("NoteNotFound", wrap: true);
        if (string.IsNullOrWhiteSpace((string)body["Name"]))
            return Failure("NoteNameIsMissing", "Name", true);
        note["Name"] = body["Name"];
        note["StartDateTime"] = AnimalHandlers.Epoch(body["StartDateTime"]) ?? FarmState.Now;
        note["Groups"] = JArray.FromObject(LightGroups(s, body["Groups"]));
        if (id == null)
            s.Notes.Add(note);
        return new { Result = note };
    }

    public static object NotesMetadata(Call c) =>
        new { Result = new { CommonRoutines = c.S.CommonRoutines.Select((name, i) => new { Id = i + 1, Name = name }) } };

    private static object SingleError(string key, string field = null) =>
        new Reply(key == null ? 200 : 400, new { Result = new { succeeded = key == null, Key = key, FieldName = field } });

    public static object SaveGroupEvent(Call c, int? id)
    {
        var s = c.S;
        var body = c.BodyObject;
        var item = FarmState.FindOrNew(s.GroupEvents, id);
        if (item == null)
            return SingleError("GroupRoutineEventNotFound");
        var type = (string)body["GroupEventType"];
        var start = (long?)body["StartTime"];
        var requested = (body["Groups"] as JArray ?? new JArray()).Select(g => (int?)g["Id"]).ToList();
        var groups = LightGroups(s, body["Groups"]);
        if (string.IsNullOrEmpty(type) || type is "None" or "Note")
            return SingleError("UnsupportedEventType", "GroupEventType");
        if (start is null or < 0 or >= 86400)
            return SingleError("InvalidStartTime", "StartTime");
        if (requested.Count == 0)
            return SingleError("GroupIsEmpty", "Groups");
        if (groups.Count != requested.Count)
            return SingleError(requested.Distinct().Count() != requested.Count ? "DuplicatedGroups" : "GroupNotFound", "Groups");
        item["GroupEventType"] = type;
        item["StartTime"] = start;
        item["Groups"] = JArray.FromObject(groups);
        if (id == null)
            s.GroupEvents.Add(item);
        return SingleError(null);
    }

    public static object DeleteGroupEvent(Call c)
    {
        var item = FarmState.ById(c.S.GroupEvents, c.Arg(0));
        if (item == null)
            return SingleError("GroupRoutineEventNotFound");
        c.S.GroupEvents.Remove(item);
        return SingleError(null);
    }

    public static object GroupEventsMetadata(Call c) => new
    {
        Result = new
        {
            EventTypes = new[] { "Milking", "HeadLocking", "Cooling", "FreshFeedDeliver", "OutToPasture", "BackFromPasture", "PushupFeed", "LockUpTime", "FeedPushUp", "DeliverFreshFood" },
            Groups = c.S.Groups.Where(g => g.GroupType != "Culled").Select(c.S.LightGroup)
        }
    };

    // LED lighting

    public static bool LedOn(FarmState s) => s.Farm.IsLedOperationSupported && s.Farm.IsLedOperationEnabled && s.Farm.ServerStatus != "Suspend";

    public static object SetLedActivation(Call c)
    {
        var s = c.S;
        var enable = (bool?)c.BodyObject["IsEnabled"] ?? false;
        if (enable && (!s.Farm.IsLedOperationSupported || s.Farm.ServerStatus == "Suspend"))
            return Failure("LedOperationIsDisabled", "IsEnabled");
        s.Farm.IsLedOperationEnabled = enable;
        if (!enable)
            s.LitAnimals.Clear();
        s.Touch("LedOperationActiviation");
        return new { Succeeded = true, Failures = new object[0] };
    }

    public static object TurnOnLed(Call c)
    {
        var s = c.S;
        if (!LedOn(s))
            return Failure("LedOperationIsDisabled", wrap: true);
        var ids = (c.BodyObject["AnimalIdsList"] as JArray)?.Select(t => (string)t).ToList() ?? new List<string>();
        var reportId = (int?)c.BodyObject["ReportId"] ?? 0;
        var report = s.Reports.FirstOrDefault(r => r.Key == reportId);
        if (ids.Count == 0 && report != null)
            ids = ReportHandlers.ReportAnimals(s, report).Select(a => a.Id.ToString()).ToList();
        var known = ids.Where(id => s.AnimalByIdOrName(id) != null).ToList();
        if (known.Count == 0)
            return Failure("AnimalNotFound", "AnimalIdsList", true);
        s.LitAnimals = s.LitAnimals.Union(known).ToList();
        return new { Result = new { Succeeded = true, Failures = new object[0] } };
    }

    public static object TurnOffLed(Call c)
    {
        c.S.LitAnimals.Clear();
        return new { Result = new { Succeeded = true, Failures = new object[0] } };
    }

    public static object LedLightingReport(Call c) => new
    {
        IsEnabled = LedOn(c.S),
        Animals = c.S.LitAnimals.Select(c.S.AnimalByIdOrName)
                   .Where(a => a != null).Select(a => new { AnimalId = a.Id, a.AnimalName, GroupName = c.S.GroupOf(a)?.Name, a.Status })
    };

    public static object SaveLedTask(Call c, int? id)
    {
        var s = c.S;
        var body = c.BodyObject;
        var task = FarmState.FindOrNew(s.LedTasks, id);
        if (task == null)
            return Failure("LedTaskNotFound");
        if (id == null)
            task["IsEnabled"] = true;
        var name = (string)body["Name"];
        if (body["StartTime"] == null || body["StartTime"].Type == JTokenType.Null)
            return Failure("MissingScheduleStartTime", "StartTime");
        if (body["EndTime"] == null || body["EndTime"].Type == JTokenType.Null)
            return Failure("MissingScheduleEndTime", "EndTime");
        if ((string)body["Type"] == "ByReport" && !(body["WeekDays"] is JArray { Count: > 0 }))
            return Failure("MissingScheduleWeekDays", "WeekDays");
        if (name != null && s.LedTasks.Any(t => t != task && (string)t["Name"] == name))
            return Failure("NameAlreadyExists", "Name");
        foreach (var p in body.Properties().Where(p => p.Name != "Id"))
            task[p.Name] = p.Value;
        task["IsSuspendable"] = task["IsDeleteable"] = task["IsEditable"] = true;
        if (id == null)
            s.LedTasks.Add(task);
        return task;
    }

    public static object EnableLedTask(Call c)
    {
        var task = FarmState.ById(c.S.LedTasks, c.Arg(0));
        if (task == null)
            return Failure("LedTaskNotFound");
        task["IsEnabled"] = (bool?)c.BodyObject["IsEnabled"] ?? false;
        return Reply.Empty;
    }

    // Working lists (also the report list of the LED screens)

    public static List<object> WorkingListReports(FarmState s) =>
        s.Reports.Select(r => (object)new { Id = r.Key, r.Name, QuickFilter = (object)null }).ToList();

    public static object SaveWorkingList(Call c, int? id)
    {
        var s = c.S;
        var body = c.BodyObject;
        var list = FarmState.FindOrNew(s.WorkingLists, id);
        if (list == null)
            return Failure("WorkingListNotFound");
        var name = ((string)body["Name"])?.Trim();
        if (string.IsNullOrEmpty(name) || s.WorkingLists.Any(w => w != list && (string)w["Name"] == name))
            return Failure("WorkingListNameAlreadyTaken", "Name");
        list["Name"] = name;
        list["NumberOfBeeps"] = (int?)body["NumberOfBeeps"] ?? 1;
        list["Animals"] = body["Animals"] as JArray ?? new JArray();
        list["Reports"] = body["Reports"] as JArray ?? new JArray();
        if (id == null)
            s.WorkingLists.Add(list);
        return list;
    }

    /// <summary>The animals a working list beeps for: those put in it, and those of its reports.</summary>
    public static object WorkingListResults(Call c)
    {
        var s = c.S;
        var list = FarmState.ById(s.WorkingLists, c.Arg(0));
        if (list == null)
            return Reply.NotFound();
        var reports = s.Reports.Where(r => list["Reports"]?.Any(l => (int?)l["Id"] == r.Key) == true).ToList();
        var animals = s.Animals.Where(a => list["Animals"]?.Any(l => (int?)l["Id"] == a.Id) == true || reports.Any(r => ReportHandlers.ReportAnimals(s, r).Contains(a))).Select(a => new
        {
            AnimalId = a.Id, a.AnimalName, RfIdTagNumber = a.RfidTag, RenrevelTagNumber = int.TryParse(a.RenrevelTag, out var t) ? t : 0,
            GroupName = s.GroupOf(a)?.Name, Status = a.Status, NumberOfBeeps = (int)list["NumberOfBeeps"],
            AppearInReports = reports.Where(r => ReportHandlers.ReportAnimals(s, r).Contains(a)).Select(_ => new JObject()), ManualData = false, Unassigned = false
        });
        return new { Animals = animals };
    }

    // Sorting gate

    public static object SortingPens(Call c) => new { SortingPens = c.S.Pens };

    public static object QuickSort(Call c)
    {
        var s = c.S;
        var animal = s.AnimalById((int?)c.BodyObject["AnimalId"] ?? 0);
        var penId = (int?)c.BodyObject["PenId"] ?? s.Pens.FirstOrDefault(p => p.IsDefault)?.PenId;
        if (animal == null)
            return Failure("AnimalNotFound", "AnimalId");
        if (animal.IsCulled)
            return Failure("CulledAnimal", "AnimalId");
        if (s.Pens.All(p => p.PenId != penId))
            return Failure("GeneralFailure", "PenId");
        animal.SortPenId = penId;
        return Reply.Empty;
    }

    private static int CurrentShiftId(FarmState s)
    {
        var hour = DateTimeOffset.UtcNow.Hour;
        return s.Shifts.OrderBy(sh => sh.StartHour).LastOrDefault(sh => sh.StartHour <= hour)?.Id ?? s.Shifts.OrderBy(sh => sh.StartHour).LastOrDefault()?.Id ?? 0;
    }

    /// <summary>The last time the shift started: today at its hour, or yesterday if that is still to come.</summary>
    public static long ShiftStart(Shift sh) =>
        FarmState.Now - FarmState.Now % 86400 + sh.StartHour * 3600L - (sh.StartHour * 3600L > FarmState.Now % 86400 ? 86400 : 0);

    public static long CurrentShiftStart(FarmState s) =>
        s.Shifts.Where(sh => sh.Id == CurrentShiftId(s)).Select(ShiftStart).DefaultIfEmpty(FarmState.Now - FarmState.Now % 86400).First();

    public static object Shifts(Call c)
    {
        var current = CurrentShiftId(c.S);
        return new { Shifts = c.S.Shifts.OrderBy(sh => sh.StartHour).Select(sh => new { sh.Id, sh.Name, IsCurrent = sh.Id == current, StartDateTime = ShiftStart(sh) }) };
    }

    /// <summary>The animals sorted on the shift (none given: the current one): its tasks, and on the current shift the quick sorts.</summary>
    private static IEnumerable<(Animal animal, string pen, string task)> Sorted(FarmState s, int? shiftId)
    {
        string PenName(int? id) => s.Pens.FirstOrDefault(p => p.PenId == id)?.Name;
        var current = CurrentShiftId(s);
        var shift = s.Shifts.FirstOrDefault(sh => sh.Id == (shiftId ?? current));
        var start = shift == null ? FarmState.Now : ShiftStart(shift);
        foreach (var a in s.Animals.Where(a => a.SortPenId != null && !a.IsCulled && shift?.Id == current))
            yield return (a, PenName(a.SortPenId), "QuickSort");
        foreach (var t in s.SortingTasks.Where(t => Occurs(t, start - start % 86400, shift?.Id ?? 0)))
        {
            var names = (t["Animals"] as JArray)?.Select(x => (string)x).ToList() ?? new List<string>();
            var groups = (t["Groups"] as JArray)?.Select(x => (int)x).ToList() ?? new List<int>();
            var report = (string)t["Type"] == "report" ? s.Reports.FirstOrDefault(r => r.Key == (int?)t["ReportId"]) : null;
            var reported = report == null ? new List<Animal>() : ReportHandlers.ReportAnimals(s, report).Where(a => groups.Count == 0 || groups.Contains(a.GroupId)).ToList();
            foreach (var a in s.Animals.Where(a => !a.IsCulled && (names.Contains(a.AnimalName) || names.Contains(a.Id.ToString()) || (report == null && groups.Contains(a.GroupId)) || reported.Contains(a))))
                yield return (a, PenName((int?)t["PenId"]), (string)t["TaskName"] ?? "SortingTask");
        }
    }

    public static object SortingReport(Call c)
    {
        var s = c.S;
        var rows = Sorted(s, int.TryParse(c.Q("shiftId"), out var shiftId) ? shiftId : null).Select(x => new
        {
            AnimalIdCalculation = x.animal.AnimalName, SortingPenCalculation = x.pen, SortedStatusCalculation = "NotSorted",
            SortingReasonCalculation = new { MainReason = x.task }, SortingTaskNameCalculation = new { Value = x.task, IsLocalization = x.task == "QuickSort" },
            GroupNameCalculation = s.GroupOf(x.animal)?.Name
        }).ToList();
        var total = rows.Count;
        if (int.TryParse(c.Q("limit"), out var limit) && limit > 0)
            rows = rows.Take(limit).ToList();
        return new
        {
            Result = new
            {
                Meta = new
                {
                    ReportId = 0, ReportUid = 0, ReportKeyType = "Sorting", ReportName = "SortingReport", LastUpdated = FarmState.Now, RowCount = rows.Count, RowTotal = total,
                    SortedAnimalsCount = 0, UnsignedAnimalsCount = 0, UndefinedAnimalsCount = 0,
                    UnsignedAnimalsCountPerPen = new object[0], UndefinedAnimalsCountPerPen = new object[0], ShowFilterAndSorting = false
                },
                Rows = rows
            }
        };
    }

    /// <summary>The shifts, pens and reports a sorting task chooses from.</summary>
    public static object SortingMetaData(Call c)
    {
        var current = CurrentShiftId(c.S);
        return new
        {
            Shifts = c.S.Shifts.OrderBy(sh => sh.StartHour).Select(sh => new { ShiftId = sh.Id, sh.Name, IsCurrent = sh.Id == current }),
            Pens = c.S.Pens,
            Reports = c.S.Reports.Select(r => new { Id = r.Key, r.Name })
        };
    }

    private static long? Epoch(JToken t) => long.TryParse((string)t, out var v) ? v : null;

    private static List<int> Ints(JToken t) => (t as JArray)?.Select(x => (int)x).ToList() ?? new List<int>();

    /// <summary>Whether the task's schedule sorts on that day (epoch seconds at 00:00) and shift.</summary>
    public static bool Occurs(JObject task, long day, int shiftId)
    {
        var schedule = task["Schedule"] as JObject ?? new JObject();
        var date = Epoch(task["Date"]);
        var start = date - date % 86400;
        switch (((string)schedule["Type"] ?? "single").ToLowerInvariant())
        {
            case "single":
                return start == day && (int?)schedule["ShiftId"] == shiftId;
            case "repeatanimals":
                return start <= day && day < start + ((int?)schedule["RepeatsFor"] ?? 0) * 86400L && Ints(schedule["ShiftIds"]).Contains(shiftId);
            case "repeat":
                var weeks = (int)((day / 86400 + 4) / 7 - ((start ?? day) / 86400 + 4) / 7);
                var every = Math.Max(1, (int?)schedule["RepeatsEvery"] ?? 1);
                return weeks >= 0 && weeks % every == 0 && Ints(schedule["WeekDays"]).Contains((int)((day / 86400 + 4) % 7) + 1)
                       && Ints(schedule["ShiftIds"]).Contains(shiftId);
            default:
                return false;
        }
    }

    /// <summary>The week (Sunday first) relativeWeek weeks from this one, each task on each day and shift it sorts on.</summary>
    public static object SortingScheduler(Call c)
    {
        var s = c.S;
        var today = FarmState.Now - FarmState.Now % 86400;
        var weekStart = today - (today / 86400 + 4) % 7 * 86400L + (int.TryParse(c.Q("relativeWeek"), out var week) ? week : 0) * 7 * 86400L;
        var tasks = from d in Enumerable.Range(0, 7)
                    from sh in s.Shifts
                    from t in s.SortingTasks
                    where Occurs(t, weekStart + d * 86400L, sh.Id)
                    select new
                    {
                        Id = (int)t["TaskId"], Type = (string)t["Type"] ?? "animals", TaskName = (string)t["TaskName"], TintColor = (string)t["TintColor"] ?? "#4A90E2",
                        IconName = (string)t["IconName"] ?? "sorting", Meta = new { QuickSort = (bool?)t["Meta"]?["QuickSort"] ?? false }, ShiftId = sh.Id, Date = weekStart + d * 86400L
                    };
        return new { StartDate = weekStart, SchedulerTasks = tasks };
    }

    public static object SortingTasks(Call c)
    {
        var ids = (c.Q("ids") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).ToHashSet();
        return new { SortingTasks = c.S.SortingTasks.Where(t => ids.Count == 0 || ids.Contains((string)t["TaskId"])) };
    }

    public static object SaveSortingTask(Call c, int? id)
    {
        var s = c.S;
        var body = c.BodyObject;
        var task = FarmState.FindOrNew(s.SortingTasks, id, "TaskId");
        if (task == null)
            return Failure("GeneralFailure", "TaskId");
        var penId = (int?)body["PenId"];
        if (penId != null && s.Pens.All(p => p.PenId != penId))
            return Failure("GeneralFailure", "PenId");
        if (!(body["Animals"] is JArray { Count: > 0 }) && !(body["Groups"] is JArray { Count: > 0 }) && (string)body["Type"] != "report")
            return Failure("GroupIsEmpty", "Animals");
        foreach (var p in body.Properties().Where(p => p.Name != "TaskId"))
            task[p.Name] = p.Value;
        if (id == null)
            s.SortingTasks.Add(task);
        return Reply.Empty;
    }
}
