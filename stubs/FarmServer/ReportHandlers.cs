// Stand-in of the farm server, for running Seldetro off the farm: reports, lists, dashboard KPIs
// and search, all computed from the animals and groups in the state. A report is a table of
// columns over the animals (or groups); filter, sort and limit are applied as the app sends them
// ("Key In (a,b) And Key Gt 3", "-Key").
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace FarmServer;

public sealed record Col<T>(string Key, string Type, Func<T, object> Value, string Display = "Short", string Meta = null, string Filter = "None");

public static class ReportHandlers
{
    private const int AnimalsListId = 1001, CulledListId = 1002, GroupsListId = 1003, GroupAnimalsId = 1004;

    public static Dictionary<string, Col<Animal>> AnimalColumns(FarmState s) => new Col<Animal>[]
    {
        new("AnimalIdCalculation", "String", a => a.AnimalName, Meta: "ReportKey", Filter: "Search"),
        new("GroupNameCalculation", "String", a => s.GroupOf(a)?.Name, Meta: "ReportMinorKey", Filter: "CheckList"),
        new("LactationStatusCalculation", "String", a => a.Status, Meta: "LactationStatus", Filter: "CheckList"),
        new("DoNotBreedCalculation", "Boolean", a => a.Dnb, Meta: "Badge", Filter: "Boolean"),
        new("LactationNumberCalculation", "Integer", a => a.LactationNumber, Filter: "Numeric"),
        new("DIMCalculation", "Integer", a => s.Dim(a), Filter: "Numeric"),
        new("DaysPregnantCalculation", "Integer", a => s.DaysPregnant(a), Filter: "Numeric"),
        new("BreedingNumberCalculation", "Integer", a => a.BreedingNumber, "Long", Filter: "Numeric"),
        new("LastBreedingDateCalculation", "Date", a => a.LastBreedingDate, "Long", Filter: "Date"),
        new("LastCalvingDateCalculation", "Date", a => a.LastCalvingDate, "Long", Filter: "Date"),
        new("ExpectedCalvingDateCalculation", "Date", a => s.ExpectedCalving(a), "Long", Filter: "Date"),
        new("DailyMilkCalculation", "Double", a => a.DailyMilk, Filter: "Numeric"),
        new("HealthIndexCalculation", "Integer", a => a.HealthIndex, Filter: "Numeric"),
        new("RfIdTagCalculation", "String", a => a.RfidTag, "Long", Filter: "Search"),
        new("SexCalculation", "String", a => a.Sex, "Long", Filter: "CheckList"),
        new("TimeToInseminationCalculation", "BreedingWindow", a => s.EventsOf(a.Id).Where(e => (string)e["Type"] == "Heat").Min(e => (int?)((FarmState.Now - (long)e["StartDateTime"]) / 3600)), "Long", Filter: "Numeric"),
        new("CullingDateCalculation", "Date", a => (long?)s.EventsOf(a.Id).LastOrDefault(e => (string)e["Type"] == "Culling")?["StartDateTime"], Filter: "Date"),
    }.ToDictionary(c => c.Key);

    private static readonly string[] ListColumns =
        { "AnimalIdCalculation", "GroupNameCalculation", "LactationStatusCalculation", "DoNotBreedCalculation", "LactationNumberCalculation", "DIMCalculation", "DaysPregnantCalculation", "DailyMilkCalculation" };

    private static List<Col<Animal>> Pick(FarmState s, IEnumerable<string> keys)
    {
        var all = AnimalColumns(s);
        return keys.Where(all.ContainsKey).Select(k => all[k]).ToList();
    }

    public static IEnumerable<Animal> ReportAnimals(FarmState s, Report r) => s.Animals.Where(a =>
        !a.IsCulled && (r.Sex == null || a.Sex == r.Sex)
        && (r.Statuses.Count == 0 || r.Statuses.Contains(a.Status))
        && (r.MaxHealthIndex == null || a.HealthIndex <= r.MaxHealthIndex));

    public static object ReportHeaders(Call c)
    {
        var favoritesOnly = c.Q("favoritesOnly") == "true";
        return new
        {
            Result = c.S.Reports.Where(r => !favoritesOnly || r.IsFavorite).Select(r => new
            {
                r.Key, r.Name, r.Category, r.IsFavorite, RowCount = ReportAnimals(c.S, r).Count(), CanEnter = true, HasFavoriteAction = true
            })
        };
    }

    public static object RunReport(Call c)
    {
        var report = c.S.Reports.FirstOrDefault(r => r.Key == c.Arg(0));
        if (report == null)
            return Reply.NotFound();
        return Table(c, report.Key, report.Name, "Cow", Pick(c.S, report.Columns), ReportAnimals(c.S, report),
                     "CowDatabaseIDCalculation", a => a.Id, "report:" + report.Key, a => RowActions(c.S, a, report.Actions), report.Sort);
    }

    public static object Animals(Call c)
    {
        var projection = c.Q("projection");
        if (projection is "cowsMetaData" or "malesMetaData")
            return new { GroupList = c.S.Groups.Select(g => new { g.Id, g.Name }), RenrevelTagList = new object[0] };
        return Table(c, AnimalsListId, "AnimalsList", "Cow", Pick(c.S, ListColumns), c.S.Animals.Where(a => !a.IsCulled),
                     "CowDatabaseIDCalculation", a => a.Id, "animals", a => RowActions(c.S, a, new() { "Cull" }));
    }

    public static object Culled(Call c) =>
        Table(c, CulledListId, "CulledList", "Cow", Pick(c.S, new[] { "AnimalIdCalculation", "LactationNumberCalculation", "CullingDateCalculation" }),
              c.S.Animals.Where(a => a.IsCulled), "CowDatabaseIDCalculation", a => a.Id, "culled", a => RowActions(c.S, a, new() { "RemoveCulling" }));

    public static object GroupAnimals(Call c) =>
        Table(c, GroupAnimalsId, "GroupAnimals", "Cow", Pick(c.S, ListColumns), c.S.InGroup(c.Arg(0)),
              "CowDatabaseIDCalculation", a => a.Id, "groupanimals", null);

    /// <summary>With a limit this is the group list; without one, the group metadata the group editor reads.</summary>
    public static object Groups(Call c)
    {
        var s = c.S;
        if (c.Q("limit") == null)
        {
            return new
            {
                Result = new
                {
                    GroupMetadata = new
                    {
                        NextGroupNumber = FarmState.NextId(s.Groups.Select(g => g.Number)),
                        HealthIndexDefaultThreshold = s.Farm.HealthIndexDefaultThreshold,
                        Branches = FarmHandlers.Branches
                    }
                }
            };
        }
        var cols = new List<Col<Group>>
        {
            new("GroupNameCalculation", "String", g => g.Name, Meta: "ReportKey", Filter: "Search"),
            new("GroupNumberCalculation", "Integer", g => g.Number, Meta: "ReportMinorKey", Filter: "Numeric"),
            new("BranchNameCalculation", "String", g => g.Branch, Filter: "CheckList"),
            new("NumberOfAnimalsCalculation", "Integer", g => s.InGroup(g.Id).Count(), Filter: "Numeric"),
            new("PercentagePregnantCalculation", "Double", g => PercentPregnant(s, s.InGroup(g.Id)), "Long", "Percent", "Numeric"),
        };
        return Table(c, GroupsListId, "GroupsList", "Group", cols, s.Groups, "GroupDatabaseIDCalculation", g => g.Id, "groups",
                     g => new[] { "Edit", "AddBull", "Remove" }.Where(t => t != "Remove" || g.IsRemovable && !s.InGroup(g.Id).Any()).Select(t => (object)new { Type = t }).ToList());
    }

    public static object SetFavorite(Call c)
    {
        var report = c.S.Reports.FirstOrDefault(r => r.Key == c.Arg(0));
        if (report == null)
            return Reply.NotFound();
        report.IsFavorite = (bool?)c.BodyObject["isFavorite"] ?? false;
        c.S.Touch("ReportsBrowse");
        return new { ReportId = report.Key, report.IsFavorite };
    }

    public static object SaveSort(Call c, string list)
    {
        var body = c.BodyObject;
        var key = list == "report" ? "report:" + ((int?)body["ReportId"] ?? c.Arg(0)) : list;
        c.S.Sorts[key] = (string)body["NewSortBy"];
        return new { Result = body };
    }

    public static double PercentPregnant(FarmState s, IEnumerable<Animal> animals)
    {
        var cows = animals.Where(a => a.Sex == "Female" && a.LactationNumber > 0).ToList();
        return cows.Count == 0 ? 0 : Math.Round(100.0 * cows.Count(a => s.DaysPregnant(a) != null) / cows.Count, 1);
    }

    private static List<object> RowActions(FarmState s, Animal a, List<string> wanted)
    {
        var actions = new List<object>();
        foreach (var w in wanted)
        {
            switch (w)
            {
                case "Breed" when !a.Dnb && a.Sex == "Female":
                case "Abortion" when s.DaysPregnant(a) != null:
                case "AssignRenrevelTag" when a.RenrevelTag == null:
                case "ChangeGroup":
                case "Cull":
                case "RemoveCulling":
                    actions.Add(new { Type = w });
                    break;
                case "PregnancyCheck" when a.Status is "Inseminated" or "InseminatedHeifer":
                    actions.Add(new { Type = "PositivePregnancyCheck" });
                    actions.Add(new { Type = "NegativePregnancyCheck" });
                    break;
                case "SendToSortingGate" when s.Farm.IsSortingEnabled:
                case "Sort" when s.Farm.IsSortingEnabled:
                    actions.Add(new { Type = w });
                    break;
                case "DoNotBreed":
                    var dnb = s.EventsOf(a.Id).LastOrDefault(e => (string)e["Type"] == "DoNotBreed" && (bool?)e["Active"] != false);
                    actions.Add(a.Dnb && dnb != null
                        ? new { Type = "DoNotBreedOff", AdditionalInfo = new { EventId = (int)dnb["EventId"], EventStartDateTime = (long)dnb["StartDateTime"] } }
                        : new { Type = "DoNotBreedOn" });
                    break;
            }
        }
        return actions;
    }

    /// <summary>Builds a ReportResponseModel: one row per item, filtered, sorted and cut to the limit the app asks for.</summary>
    public static object Table<T>(Call c, int id, string name, string keyType, List<Col<T>> cols, IEnumerable<T> items, string idKey,
                                  Func<T, int> idOf, string sortKey, Func<T, List<object>> actions, string defaultSort = null)
    {
        var rows = items.Select(item =>
        {
            var row = new Dictionary<string, object> { [idKey] = idOf(item) };
            foreach (var col in cols)
                row[col.Key] = col.Value(item);
            return (item, row);
        }).ToList();

        var total = rows.Count;
        var filter = c.Q("filter");
        if (!string.IsNullOrWhiteSpace(filter))
            rows = rows.Where(r => Matches(r.row, filter)).ToList();
        var column = c.Q("filterColumnName");
        if (!string.IsNullOrEmpty(column))
            rows = rows.Where(r => Matches(r.row, $"{column} Eq {c.Q("filterValue") ?? "true"}")).ToList();

        var sort = c.Q("sort") ?? c.S.Sorts.GetValueOrDefault(sortKey) ?? defaultSort;
        if (!string.IsNullOrEmpty(sort))
        {
            var descending = sort.StartsWith('-');
            var key = sort.TrimStart('-', '+');
            rows.Sort((x, y) =>
            {
                var (vx, vy) = (x.row.GetValueOrDefault(key), y.row.GetValueOrDefault(key));
                return vx == null || vy == null ? Compare(vx, vy) : Compare(vx, vy) * (descending ? -1 : 1);
            });
        }

        if (int.TryParse(c.Q("limit"), out var limit) && limit > 0)
            rows = rows.Take(limit).ToList();
        for (var i = 0; i < rows.Count; i++)
            rows[i].row["RowNumber"] = i + 1;

        var sortedKey = sort?.TrimStart('-', '+');
        var columns = new List<object>
        {
            new { Key = "RowNumber", Name = "RowNumber", Type = "Hidden", Width = 0, DisplayType = "Full", FilterType = "None", IsSortingEnable = false, IsFilterEnable = false },
            new { Key = idKey, Name = idKey, Type = "HiddenRef", Width = 0, DisplayType = "Full", FilterType = "None", IsSortingEnable = false, IsFilterEnable = false },
        };
        columns.AddRange(cols.Select(col => new
        {
            col.Key, Name = col.Key, col.Type, Width = 1, DisplayType = col.Display, MobileMetaType = col.Meta, FilterType = col.Filter,
            Sorting = col.Key == sortedKey ? new { Order = (int?)1, Type = sort.StartsWith('-') ? "DESC" : "ASC" } : null,
            IsSortingEnable = true, IsFilterEnable = col.Filter != "None"
        }));

        var filterValues = cols.Where(col => col.Filter == "CheckList").Select(col => new
        {
            CalculationName = col.Key,
            Values = items.Select(col.Value).Where(v => v != null).Select(v => v.ToString()).Distinct().OrderBy(v => v)
                          .Select(v => col.Key == "LactationStatusCalculation"
                              ? new { Key = v, Value = new { Value = "Enum_LactationStatuses_" + v, IsLocalization = true } }
                              : new { Key = v, Value = new { Value = v, IsLocalization = false } })
        }).ToList();

        return new
        {
            Meta = new
            {
                ReportId = id, ReportUid = id, ReportKeyType = keyType, ReportName = name,
                ReportActions = new[] { new { Type = "Export" }, new { Type = "Print" } },
                LastUpdated = FarmState.Now, ReportTime = (long?)null, RunningTime = 0L,
                RowCount = rows.Count, RowTotal = total, IsAllowOverrideSorting = true,
                FilterValues = filterValues, ShowFilterAndSorting = true, WithAggregation = false
            },
            Columns = columns,
            Rows = rows.Select(r => r.row),
            Coloring = new object[0],
            Navigation = new object[0],
            RowActions = actions == null ? new List<object>() : rows.Select(r => (object)new { RowNumber = r.row["RowNumber"], Actions = actions(r.item) }).ToList()
        };
    }

    private static bool Matches(Dictionary<string, object> row, string filter)
    {
        foreach (var clause in filter.Split(" And ", StringSplitOptions.RemoveEmptyEntries))
        {
            var parts = clause.Trim().Split(' ', 3);
            if (parts.Length < 3)
                continue;
            var value = row.GetValueOrDefault(parts[0]);
            var text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
            var arg = Unquote(parts[2].Trim().TrimStart('(').TrimEnd(')'));
            var list = parts[2].Trim().TrimStart('(').TrimEnd(')').Split(',').Select(x => Unquote(x.Trim())).ToList();
            var num = Num(value);
            var ok = parts[1] switch
            {
                "In" => list.Any(x => string.Equals(x, text, StringComparison.OrdinalIgnoreCase)),
                "Eq" => Compare(value, arg) == 0,
                "Ne" => Compare(value, arg) != 0,
                "Gt" => num != null && num > Num(arg),
                "Lt" => num != null && num < Num(arg),
                "IRn" => num != null && list.Count == 2 && num >= Num(list[0]) && num <= Num(list[1]),
                "ORn" => num != null && list.Count == 2 && (num < Num(list[0]) || num > Num(list[1])),
                _ => true
            };
            if (!ok)
                return false;
        }
        return true;
    }

    /// <summary>A text value comes quoted ('a', with '' for a quote inside it).</summary>
    private static string Unquote(string v) =>
        v.Length >= 2 && v[0] == '\'' && v[^1] == '\'' ? v[1..^1].Replace("''", "'") : v;

    private static double? Num(object v) =>
        v is bool ? null : double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : null;

    private static int Compare(object x, object y)
    {
        if (x == null || y == null)
            return x == null ? (y == null ? 0 : 1) : -1;
        var (nx, ny) = (Num(x), Num(y));
        if (nx != null && ny != null)
            return nx.Value.CompareTo(ny.Value);
        return string.Compare(Convert.ToString(x, CultureInfo.InvariantCulture), Convert.ToString(y, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
    }

    public static object Search(Call c)
    {
        var s = c.S;
        var entities = s.Animals.Select(a => new
        {
            EntityType = a.Sex == "Male" ? "Male" : "Cow", EntityId = a.Id, EntityName = new { Value = a.AnimalName, IsLocalization = false },
            EntityAlias = a.Orn, EntityRfidTagNumber = a.RfidTag
        }).Concat(s.Groups.Select(g => new
        {
            EntityType = "Group", EntityId = g.Id, EntityName = new { Value = g.Name, IsLocalization = false },
            EntityAlias = g.Number.ToString(), EntityRfidTagNumber = (string)null
        })).ToList();
        return Reply.Collection(entities);
    }

    /// <summary>KPIs computed from the cows: pregnancy and breeding rates, health rate, milk per cow, group consistency.</summary>
    public static object Dashboard(Call c)
    {
        var s = c.S;
        var cows = s.Cows.Where(a => a.LactationNumber > 0).ToList();
        double Pct(Func<Animal, bool> p, IEnumerable<Animal> set)
        {
            var l = set.ToList();
            return l.Count == 0 ? 0 : Math.Round(100.0 * l.Count(p) / l.Count, 1);
        }
        var milking = cows.Where(a => a.DailyMilk > 0).ToList();
        var result = s.Kpis.Select(k =>
        {
            double value;
            var percentage = true;
            switch (k.Name)
            {
                case "HRP": value = PercentPregnant(s, cows); break;
                case "HDR": value = Pct(a => a.BreedingNumber > 0 || s.DaysPregnant(a) != null, cows.Where(a => s.Dim(a) is null or > 50)); break;
                case "HealthRate": value = Pct(a => a.HealthIndex >= s.Farm.HealthIndexDefaultThreshold, cows); break;
                case "MilkProduction":
                    value = milking.Count == 0 ? 0 : Math.Round(milking.Average(a => a.DailyMilk), 1);
                    percentage = false;
                    break;
                default:
                    value = Pct(a =>
                    {
                        var mates = milking.Where(m => m.GroupId == a.GroupId).ToList();
                        return Math.Abs(a.DailyMilk - mates.Average(m => m.DailyMilk)) <= 0.15 * mates.Average(m => m.DailyMilk);
                    }, milking);
                    break;
            }
            var (low, high, max) = percentage ? (40.0, 70.0, 100.0) : (20.0, 30.0, 60.0);
            return new
            {
                k.Name, k.Category, k.IsFavorite,
                ColorCode = value >= high ? "Positive" : value >= low ? "Intermediate" : "Negative",
                MainValue = new { RoundedValue = value, Type = percentage ? "Percentage" : "Number" },
                Graph = new
                {
                    Type = "Gradient",
                    Sections = new[]
                    {
                        new { ColorCode = "Negative", MinSectionLimit = 0.0, MaxSectionLimit = low },
                        new { ColorCode = "Intermediate", MinSectionLimit = low, MaxSectionLimit = high },
                        new { ColorCode = "Positive", MinSectionLimit = high, MaxSectionLimit = max }
                    },
                    ColorPoints = new[] { new { Position = Math.Min(value, max), ColorCode = value >= high ? "Positive" : value >= low ? "Intermediate" : "Negative" } }
                }
            };
        }).ToList();
        return new { Result = result };
    }
}
