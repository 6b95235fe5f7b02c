// Stand-in of the farm server, for running Seldetro off the farm: the cow card (info, timeline,
// details, events), adding and culling animals, and the sire list. An event the app records changes
// the animal (breeding, pregnancy checks, calving, dry-off, group change, culling, do-not-breed),
// so the reports and KPIs computed from the animals follow it.
using Newtonsoft.Json.Linq;
using static FarmServer.Reply;

namespace FarmServer;

public static class AnimalHandlers
{
    private static readonly string[] FemaleEvents =
        { "Breeding", "PositivePregnancyTest", "NegativePregnancyTest", "Calving", "DryOff", "Abortion", "Heat", "DoNotBreed", "ChangeGroup", "BodyScoring", "General", "Culling", "ReplaceTag",
          "AbortionSameLactation", "Weaning", "AlertToParlor", "Unsort", "AssignRfIdTag", "ChangeRfIdTag", "RemoveRfIdTag", "AssignRenrevelTag", "ChangeRenrevelTag", "RemoveRenrevelTag" };
    private static readonly string[] MaleEvents = { "ChangeGroup", "BodyScoring", "General", "Culling", "ReplaceTag" };

    public static long? Epoch(JToken t) =>
        t == null || t.Type == JTokenType.Null ? null : long.TryParse(t.ToString(), out var v) ? v : null;

    private static readonly string[] DateKeys = { "StartDateTime", "ReportingDateTime", "EndDate", "ExpirationDate", "MinDate", "MaxDate" };

    /// <summary>The app writes its dates as strings of seconds; they are kept as numbers.</summary>
    private static void NormalizeDates(JObject e)
    {
        foreach (var key in DateKeys.Where(k => e[k]?.Type == JTokenType.String))
            e[key] = Epoch(e[key]);
    }

    private static object Tag(int id, string type, string number) => number == null ? null : new { Id = id, TagType = type, TagNumber = number };

    public static object Details(Call c)
    {
        var s = c.S;
        var a = s.AnimalById(c.Arg(0));
        if (a == null)
            return Reply.NotFound();
        var g = s.GroupOf(a);
        switch (c.Q("projection"))
        {
            case "animalInfo":
                return new
                {
                    AnimalId = a.AnimalName, a.Id, GroupNumber = g?.Number ?? 0, GroupName = g?.Name, BranchName = g?.Branch, NumberOfAnimals = 1,
                    a.IsCulled, a.AnimalName, a.Sex, Status = a.Status
                };
            case "eventsTimeline":
                var expected = s.ExpectedCalving(a);
                return new
                {
                    IsUnknownStatus = false,
                    AnimalBadge = a.Dnb ? "DNB" : a.Sex == "Male" ? "Bull" : "None",
                    Dim = s.Dim(a), a.LactationNumber, BreedingNumber = a.BreedingNumber > 0 ? a.BreedingNumber : (int?)null,
                    PregnancyCheckResult = s.DaysPregnant(a) != null ? "Positive" : a.Status is "Open" or "OpenHeifer" ? "Negative" : null,
                    IsExpectedDryOffPassed = expected != null && expected - 60 * 86400 < FarmState.Now,
                    LactationStatus = a.Status,
                    StartDate = a.LastCalvingDate ?? a.BirthDate,
                    BreedingDate = a.LastBreedingDate,
                    DryOffDate = expected - 60 * 86400,
                    ExpectedCalvingDate = expected
                };
            case "animalInfoMetaData":
                var births = s.Animals.Where(x => x.BirthDate != null).Select(x => x.BirthDate.Value).DefaultIfEmpty(FarmState.Now);
                return new
                {
                    SireList = s.Sires.Select(s.SireJson),
                    RenrevelTags = new string[0],
                    RfIdTags = new string[0],
                    BirthDates = new { MinDate = births.Min() - 3650L * 86400, MaxDate = FarmState.Now },
                    CalvingDates = new { MinDate = a.BirthDate, MaxDate = FarmState.Now },
                    EntryDates = new { MinDate = a.BirthDate, MaxDate = FarmState.Now },
                    Groups = s.Groups.Select(s.GroupMeta),
                    DamList = s.Animals.Where(x => x.Sex == "Female" && x.Id != a.Id).Select(x => new { x.Id, Name = x.AnimalName })
                };
        }
        var sire = s.Sires.FirstOrDefault(x => x.Id == a.SireId);
        var dam = s.AnimalById(a.DamId ?? 0);
        var details = new List<object>
        {
            Detail("AnimalName", "AnimalId", "String", "Text", a.AnimalName),
            Detail("Sex", "AnimalId", "String", null, a.Sex, false),
            Detail("RfidTag", "AnimalId", "TagModel", "Text", Tag(a.Id * 10 + 1, "RfId", a.RfidTag)),
            Detail("RenrevelTag", "AnimalId", "TagModel", "Text", Tag(a.Id * 10 + 2, "Renrevel", a.RenrevelTag)),
            Detail("Orn", "AnimalId", "String", "Text", a.Orn),
            Detail("Group", "Assignment", "GroupMetaDataModel", "List", g == null ? null : s.GroupMeta(g)),
            Detail("BirthDate", "Pedigree", "Long", "Date", a.BirthDate),
            Detail("Sire", "Pedigree", "SireModel", "List", sire == null ? null : s.SireJson(sire)),
            Detail("Dam", "Pedigree", "DamModel", "List", dam == null ? null : new { dam.Id, Name = dam.AnimalName }),
        };
        if (a.Sex == "Female")
        {
            details.Add(Detail("LactationNumber", "Lactation", "Integer", "Number", a.LactationNumber));
            details.Add(Detail("LastCalvingDate", "Lactation", "Long", "Date", a.LastCalvingDate));
        }
        return new { AnimalId = a.Id, Details = details };
    }

    private static object Detail(string name, string category, string type, string editType, object value, bool editable = true) =>
        new { Name = name, IsEditable = editable, Category = category, Type = type, Metadata = (string)null, EditType = editType, Value = value };

    public static object EditDetails(Call c)
    {
        var s = c.S;
        var a = s.AnimalById(c.Arg(0));
        if (a == null)
            return Reply.NotFound();
        if (c.BodyObject["details"] is not JArray details)
            return new { Result = c.Body };
        foreach (var d in details.OfType<JObject>())
        {
            var v = d["Value"] ?? d["value"];
            var isNull = v == null || v.Type == JTokenType.Null;
            switch ((string)d["Name"])
            {
                case "AnimalName":
                    var name = ((string)v)?.Trim();
                    if (string.IsNullOrEmpty(name))
                        return DetailFailure("AnimalIDCantBeEmpty", "AnimalName", name);
                    if (s.Animals.Any(x => x.Id != a.Id && x.AnimalName == name))
                        return DetailFailure("AnimalIdAlreadyInUse", "AnimalName", name);
                    a.AnimalName = name;
                    break;
                case "Orn": a.Orn = (string)v; break;
                case "RfidTag": a.RfidTag = isNull ? null : (string)v["TagNumber"]; break;
                case "RenrevelTag": a.RenrevelTag = isNull ? null : (string)v["TagNumber"]; break;
                case "BirthDate": a.BirthDate = Epoch(v); break;
                case "LastCalvingDate": a.LastCalvingDate = Epoch(v); break;
                case "LactationNumber": a.LactationNumber = isNull ? 0 : (int)v; break;
                case "Sire": a.SireId = isNull ? null : (int?)v["Id"]; break;
                case "Dam": a.DamId = isNull ? null : (int?)v["Id"]; break;
                case "Group":
                    var groupId = isNull ? 0 : (int?)v["Id"] ?? 0;
                    if (s.Groups.All(g => g.Id != groupId))
                        return DetailFailure("GroupNotExist", "Group", groupId.ToString());
                    a.GroupId = groupId;
                    break;
            }
        }
        s.Touch("Search", "ReportsBrowse", "RfIdTags");
        return Reply.Empty;
    }

    /// <summary>A refused detail, as the app reads it: the field, its value and the error's name.</summary>
    private static Reply DetailFailure(string error, string field, string value) =>
        new(400, new { FieldName = field, FieldValue = value, Description = error });

    public static object Events(Call c)
    {
        var s = c.S;
        var a = s.AnimalById(c.Arg(0));
        if (a == null)
            return Reply.NotFound();
        switch (c.Q("projection"))
        {
            case "availableEvents":
                var last = s.EventsOf(a.Id).Select(e => Epoch(e["StartDateTime"]) ?? 0).DefaultIfEmpty(a.BirthDate ?? 0).Max();
                var available = (a.Sex == "Male" ? MaleEvents : FemaleEvents).Select(type => (type, allowed: !a.IsCulled && Allowed(s, a, type))).Select(x => new
                {
                    Type = x.type,
                    Category = x.type.EndsWith("Tag") ? "TagManagement" : "ReproductionAndGeneral",
                    MinDate = x.type == "Culling" ? last : a.BirthDate ?? last,
                    MaxDate = FarmState.Now,
                    IsEnabled = x.allowed,
                    IsVisible = x.allowed
                }).ToList();
                return Collection(available);
            case "metaData":
                var groups = s.Groups.Where(g => g.GroupType != "Culled").Select(s.GroupMeta).ToList();
                var type = c.Q("type");
                return new
                {
                    Type = type,
                    Groups = groups, CowGroups = groups, MaleNewbornsGroups = groups, FemaleNewbornsGroups = groups,
                    Sires = s.Sires.Select(s.SireJson),
                    CullingReasons = s.CullingReasons.Select((r, i) => new { Id = i + 1, Value = new { Value = r, IsLocalization = false } }),
                    Types = s.GeneralEventTypes.Select((r, i) => new { Id = i + 1, Name = new { Value = r, IsLocalization = false } }),
                    Inseminations = s.EventsOf(a.Id).Where(e => (string)e["Type"] is "Breeding" or "Insemination" && (Epoch(e["StartDateTime"]) ?? 0) >= (a.LastCalvingDate ?? 0)),
                    AllowedNegative = true, AllowedPositive = true, AllowedUncertain = false,
                    AnimalRenrevelTag = Tag(a.Id * 10 + 2, "Renrevel", a.RenrevelTag),
                    AnimalRfidTag = Tag(a.Id * 10 + 1, "RfId", a.RfidTag),
                    UnassignedRenrevelTags = new object[0],
                    UnassignedRfidTags = new object[0]
                };
        }
        return new { Result = s.EventsOf(a.Id).OrderByDescending(e => Epoch(e["StartDateTime"]) ?? 0) };
    }

    private static bool Allowed(FarmState s, Animal a, string type) => type switch
    {
        "Breeding" => !a.Dnb && a.Status is not ("Pregnant" or "PregnantHeifer" or "Dry"),
        "PositivePregnancyTest" or "NegativePregnancyTest" => a.Status is "Inseminated" or "InseminatedHeifer",
        "Calving" or "Abortion" or "AbortionSameLactation" => s.DaysPregnant(a) != null,
        "Weaning" => a.Status == "Heifer",
        "AlertToParlor" => a.LactationNumber > 0,
        "Unsort" => a.SortPenId != null,
        "AssignRfIdTag" or "ChangeRfIdTag" or "RemoveRfIdTag" => type.StartsWith("Assign") == (a.RfidTag == null),
        "AssignRenrevelTag" or "ChangeRenrevelTag" or "RemoveRenrevelTag" => type.StartsWith("Assign") == (a.RenrevelTag == null),
        "DryOff" => a.LactationNumber > 0 && a.Status != "Dry",
        _ => true
    };

    public static object CreateEvent(Call c)
    {
        var s = c.S;
        var a = s.AnimalById(c.Arg(0));
        var e = c.BodyObject;
        var start = Epoch(e["StartDateTime"]);
        string error = a == null ? "AnimalNotFound"
            : a.IsCulled ? "AnimalIsCulled"
            : start == null ? "EventDateStartDateNotExist"
            : start > FarmState.Now + 86400 ? "EventDateStartDateInTheFuture"
            : (string)e["Type"] == "ChangeGroup" && s.Groups.All(g => g.Id != (int?)e["NewGroupId"]) ? "ChangeGroupEventInvalidGroup"
            : null;
        if (error != null)
            return new Reply(400, new { Result = new { EventId = 0, Succeeded = false, Failures = new[] { new { Key = error } } } });

        AddNewborns(s, a, e, start.Value);
        e["EventId"] = FarmState.NextId(s.Events, "EventId");
        e["AnimalId"] = a.Id;
        NormalizeDates(e);
        Apply(s, a, e);
        s.Events.Add(e);
        s.Touch("Search", "ReportsBrowse");
        return new { Result = new { EventId = (int)e["EventId"], Succeeded = true, Failures = new object[0] } };
    }

    /// <summary>
    /// Edit and stop share this route: the fields sent with a value replace the stored ones (an edit sends a new
    /// model, whose unset numbers and flags keep the stored event's); the reply is the stored event with the edit
    /// result beside it.
    /// </summary>
    public static object EditEvent(Call c)
    {
        var s = c.S;
        var stored = FarmState.ById(s.EventsOf(c.Arg(0)), c.Arg(1), "EventId");
        if (stored == null)
            return new Reply(400, new { Result = new { EventId = c.Arg(1), Succeeded = false, Failures = new[] { new { Key = "EventNotFound" } } } });
        foreach (var p in c.BodyObject.Properties().Where(p => p.Name is not ("EventId" or "AnimalId" or "Type")
                     && p.Value.Type != JTokenType.Null && p.Value.ToString() is not ("0" or "False")))
            stored[p.Name] = p.Value;
        NormalizeDates(stored);
        var a = s.AnimalById(c.Arg(0));
        if ((string)stored["Type"] == "DoNotBreed")
        {
            var ended = Epoch(stored["EndDate"]) != null || (bool?)stored["Active"] == false;
            stored["Active"] = !ended;
            a.Dnb = !ended;
        }
        s.Touch("Search", "ReportsBrowse");
        var reply = (JObject)stored.DeepClone();
        reply["Result"] = JObject.FromObject(new { EventId = (int)stored["EventId"], Succeeded = true, Failures = new object[0] });
        return reply;
    }

    public static object DeleteEvent(Call c)
    {
        var s = c.S;
        var stored = FarmState.ById(s.EventsOf(c.Arg(0)), c.Arg(1), "EventId");
        if (stored == null)
            return Failure("EventNotFound");
        var a = s.AnimalById(c.Arg(0));
        switch ((string)stored["Type"])
        {
            case "Birth" or "HerdEntry":
                return Failure("NotAllowDeleteHerdEntryEvent");
            case "Culling":
                a.IsCulled = false;
                break;
            case "DoNotBreed":
                a.Dnb = false;
                break;
        }
        s.Events.Remove(stored);
        s.Touch("Search", "ReportsBrowse");
        return Reply.Empty;
    }

    /// <summary>What a recorded event does to the animal.</summary>
    private static void Apply(FarmState s, Animal a, JObject e)
    {
        var start = (long)e["StartDateTime"];
        var heifer = a.LactationNumber == 0;
        int? destination = (int?)e["DestinationGroup"];
        switch ((string)e["Type"])
        {
            case "Breeding" or "Insemination" or "AutomaticNaturalBreeding":
                a.LastBreedingDate = start;
                a.BreedingNumber++;
                a.Status = heifer ? "InseminatedHeifer" : "Inseminated";
                e["BreedingNumber"] = a.BreedingNumber;
                break;
            case "PositivePregnancyTest":
                a.Status = heifer ? "PregnantHeifer" : "Pregnant";
                break;
            case "NegativePregnancyTest" or "AbortionSameLactation" or "PregnancyTermination":
                a.Status = heifer ? "OpenHeifer" : "Open";
                break;
            case "Calving" or "Abortion" or "AbortionNewLactation":
                e["OldLactationNumber"] = a.LactationNumber;
                a.LactationNumber = (int?)e["NewLactationNumber"] is > 0 and var n ? n : a.LactationNumber + 1;
                e["NewLactationNumber"] = a.LactationNumber;
                // The newborns are kept under Newborns alone (the app's model also writes them as Newborns1).
                e.Remove("Newborns1");
                a.LastCalvingDate = start;
                a.LastBreedingDate = null;
                a.BreedingNumber = 0;
                a.Status = (string)e["Type"] == "Calving" ? "Fresh" : "Open";
                break;
            case "DryOff":
                e["DaysPregnant"] = s.DaysPregnant(a);
                a.Status = "Dry";
                a.DailyMilk = 0;
                break;
            case "ChangeGroup" or "TransferGroup":
                e["OldGroupId"] = a.GroupId.ToString();
                destination = (int)e["NewGroupId"];
                break;
            case "Culling":
                a.IsCulled = true;
                break;
            case "DoNotBreed" or "PreventInsemination":
                a.Dnb = true;
                e["Active"] = true;
                break;
            case "ReplaceTag" or "ChangeRenrevelTag":
                // A tag event carrying the animal's own tag (as the remove screens send it) takes the tag off.
                var tag = e["Tag"] as JObject;
                var rfid = (string)tag?["TagType"] == "RfId";
                var number = (int?)tag?["Id"] == a.Id * 10 + (rfid ? 1 : 2) ? null : (string)tag?["TagNumber"];
                if (rfid) a.RfidTag = number;
                else if (tag != null) a.RenrevelTag = number;
                s.Touch("RfIdTags");
                // The events list shows every tag change as a tag replacement.
                e["Type"] = "ReplaceTag";
                break;
            case "Unsort":
                a.SortPenId = null;
                break;
            case "General":
                e["EventName"] = s.GeneralEventTypes.ElementAtOrDefault(((int?)e["TypeId"] ?? 0) - 1);
                break;
        }
        if (s.GroupById(destination) is Group group)
        {
            a.GroupId = group.Id;
            e["GroupName"] = group.Name;
        }
        e["AnimalName"] = a.AnimalName;
        e["LactationNumber"] = a.LactationNumber;
        // The app reads a culling's days in lactation as a number, also for a dry cow or a heifer.
        e["DaysInLactation"] = (string)e["Type"] == "Culling" ? s.Dim(a) ?? 0 : s.Dim(a);
        e["ReportingDateTime"] = FarmState.Now;
        e["Deletable"] = true;
        e["Editable"] = true;
    }

    /// <summary>A calving's live newborns with a number and a destination group join the herd in that group, born on its date.</summary>
    private static void AddNewborns(FarmState s, Animal dam, JObject calving, long born)
    {
        foreach (var calf in calving["Newborns"]?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
        {
            var name = ((string)calf["AnimalName"])?.Trim();
            var groupId = (int?)calf["DestinationGroup"] ?? 0;
            if ((string)calf["Condition"] != "Alive" || Refusal(s, name, groupId) != null)
                continue;
            var sex = (string)calf["Sex"] ?? "Female";
            Join(s, new Animal
            {
                AnimalName = name, Sex = sex, GroupId = groupId,
                Status = sex == "Male" ? "None" : "Heifer", BirthDate = born, EntryDate = born, Orn = (string)calf["Orn"], DamId = dam.Id
            }, "Birth");
        }
    }

    /// <summary>Why an animal of that number can't join the herd in that group, or null.</summary>
    private static (string Key, string Field)? Refusal(FarmState s, string name, int groupId) =>
        string.IsNullOrEmpty(name) ? ("AnimalIDCantBeEmpty", "AnimalName")
        : s.Animals.Any(a => a.AnimalName == name) ? ("AnimalIdAlreadyInUse", "AnimalName")
        : s.GroupById(groupId) == null ? ("GroupNotExist", "Group")
        : null;

    /// <summary>The animal joins the herd under the next id, with its first event on its entry date.</summary>
    private static void Join(FarmState s, Animal animal, string entryType)
    {
        animal.Id = FarmState.NextId(s.Animals.Select(a => a.Id));
        s.Animals.Add(animal);
        s.Events.Add(JObject.FromObject(new
        {
            Type = entryType, AnimalId = animal.Id, animal.AnimalName, EventId = FarmState.NextId(s.Events, "EventId"),
            StartDateTime = animal.EntryDate, ReportingDateTime = FarmState.Now, animal.LactationNumber, EntryStatus = animal.Status, Deletable = false, Editable = false
        }));
        s.Touch("Search", "ReportsBrowse", "RfIdTags");
    }

    public static Reply AddAnimal(Call c, string sex)
    {
        var s = c.S;
        var body = c.BodyObject;
        var name = ((string)body["AnimalName"])?.Trim();
        var groupId = (int?)body.SelectToken("Group.Id") ?? s.Groups.FirstOrDefault(g => g.IsDefault)?.Id ?? 0;
        if (Refusal(s, name, groupId) is { } refusal)
            return Failure(refusal.Key, refusal.Field);
        var lactation = (int?)body["Lactation"] ?? 0;
        var animal = new Animal
        {
            AnimalName = name, Sex = sex, GroupId = groupId,
            Status = sex == "Male" ? "None" : lactation > 0 ? "Open" : "Heifer",
            LactationNumber = sex == "Male" ? 0 : lactation,
            BirthDate = Epoch(body["BirthDate"]), EntryDate = FarmState.Now, LastCalvingDate = Epoch(body["CalvingDate"]),
            RfidTag = (string)body.SelectToken("RfidTag.TagNumber"), RenrevelTag = (string)body.SelectToken("RenrevelTag.TagNumber"), Orn = (string)body["ORN"],
            SireId = (int?)body["Sire"], DamId = (int?)body["DamCow"]
        };
        Join(s, animal, "HerdEntry");
        return new Reply(200, new { Succeeded = true, Failures = new object[0], Id = animal.Id });
    }

    public static object SetCulled(Call c)
    {
        var a = c.S.AnimalById((int?)c.BodyObject["cowId"] ?? c.Arg(0));
        if (a == null)
            return Failure("AnimalNotFound");
        var culled = (bool?)c.BodyObject["newState"] ?? false;
        if (a.IsCulled == culled)
            return Failure("CullingStateNotChanged");
        a.IsCulled = culled;
        c.S.Touch("Search", "ReportsBrowse");
        return new { Succeeded = true, Failures = new object[0], Id = a.Id };
    }

    public static object Sires(Call c) => Collection(c.S.Sires.Select(c.S.SireJson).ToList());

    public static object AddSire(Call c) => SaveSire(c, new Sire { Id = FarmState.NextId(c.S.Sires.Select(x => x.Id)) }, true);

    public static object EditSire(Call c)
    {
        var sire = c.S.Sires.FirstOrDefault(x => x.Id == c.Arg(0));
        return sire == null ? Reply.NotFound() : SaveSire(c, sire, false);
    }

    private static object SaveSire(Call c, Sire sire, bool add)
    {
        var body = c.BodyObject;
        var number = ((string)body["Number"])?.Trim();
        if (string.IsNullOrEmpty(number))
            return Failure("SireDetailsMissing", "Number", true);
        sire.Number = number;
        sire.Name = (string)body["Name"];
        sire.Favorite = (bool?)body["Favorite"] ?? false;
        if (add)
            c.S.Sires.Add(sire);
        c.S.Touch("SireList");
        return new { Result = c.S.SireJson(sire) };
    }

    public static object DeleteSire(Call c)
    {
        var s = c.S;
        var sire = s.Sires.FirstOrDefault(x => x.Id == c.Arg(0));
        if (sire == null)
            return Reply.NotFound();
        if (s.Groups.Any(g => g.BullIds.Contains(sire.Id)))
            return new Reply(400, new { Result = new { Succeeded = false, failures = new[] { "BullAssignedToGroup" } } });
        s.Sires.Remove(sire);
        s.Touch("SireList");
        return new { Result = new { Succeeded = true, failures = new string[0] } };
    }
}
