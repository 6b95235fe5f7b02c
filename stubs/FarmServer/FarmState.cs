// Stand-in of the farm server, for running Seldetro off the farm: the farm's state, loaded from the
// seed (farm.json) and kept in memory. Every handler runs under Lock, so what the app reads back
// follows from what it wrote.
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FarmServer;

public class FarmInfo
{
    public string FarmId { get; set; }
    public string FarmName { get; set; }
    public string FarmMode { get; set; } = "Dairy";
    public string FarmPackage { get; set; } = "Breeding";
    public string ServerVersion { get; set; } = "20.1.0";
    public string DisplayVersion { get; set; } = "20.1.0";
    public string MinAndroid { get; set; } = "1.0";
    public string MinIOS { get; set; } = "1.0";
    public string ServerStatus { get; set; } = "Suspend";
    public bool IsBizModel { get; set; } = true;
    public string BizModel { get; set; } = "Go";
    public string ApplicationBundle { get; set; } = "Starter";
    public string FinishingApplicationBundle { get; set; } = "None";
    public string YoungStockApplicationBundle { get; set; } = "None";
    public string PremiumTrialLink { get; set; }
    public int PremiumTrialDays { get; set; }
    public string PremiumTrialStatus { get; set; } = "None";
    public bool IsSortingEnabled { get; set; }
    public bool IsLedOperationEnabled { get; set; }
    public bool IsLedOperationSupported { get; set; }
    public bool IsTerminalModeEnabled { get; set; }
    public bool GroupGraphSupported { get; set; }
    public string ScaleUnitType { get; set; } = "Kg";
    public string ContactUsUrl { get; set; } = "";
    public string ProvisioningLink { get; set; }
    public string ThirdPartyName { get; set; }
    public JObject TimeZone { get; set; }
    public JObject ThirdPartyParameters { get; set; }
    public int HealthIndexDefaultThreshold { get; set; } = 86;
}

public class FarmUser
{
    public string Email { get; set; }
    public string Password { get; set; }
    public string FarmRole { get; set; } = "FarmManager";
    public string MessagingLanguage { get; set; } = "en-us";
}

public class Group
{
    public int Id { get; set; }
    public int Number { get; set; }
    public string Name { get; set; }
    public string Branch { get; set; } = "Milking";
    public string GroupType { get; set; } = "User";
    public bool IsDefault { get; set; }
    public int HeatIndexThreshold { get; set; } = 35;
    public List<int> BullIds { get; set; } = new();

    public bool IsRemovable => !IsDefault && GroupType == "User";
}

public class Animal
{
    public int Id { get; set; }
    public string AnimalName { get; set; }
    public string Sex { get; set; } = "Female";
    public int GroupId { get; set; }
    public string Status { get; set; } = "Open";
    public int LactationNumber { get; set; }
    public long? BirthDate { get; set; }
    public long? EntryDate { get; set; }
    public long? LastCalvingDate { get; set; }
    public long? LastBreedingDate { get; set; }
    public int BreedingNumber { get; set; }
    public bool Dnb { get; set; }
    public bool IsCulled { get; set; }
    public string RfidTag { get; set; }
    public string RenrevelTag { get; set; }
    public string Orn { get; set; }
    public int? SireId { get; set; }
    public int? DamId { get; set; }
    public double DailyMilk { get; set; }
    public int HealthIndex { get; set; } = 100;
    public int? SortPenId { get; set; }
}

public class Sire
{
    public int Id { get; set; }
    public string Number { get; set; }
    public string Name { get; set; }
    public bool Favorite { get; set; }
}

public class Report
{
    public int Key { get; set; }
    public string Name { get; set; }
    public string Category { get; set; }
    public bool IsFavorite { get; set; }
    public List<string> Statuses { get; set; } = new();
    public string Sex { get; set; } = "Female";
    public int? MaxHealthIndex { get; set; }
    public List<string> Columns { get; set; } = new();
    public List<string> Actions { get; set; } = new();
    public string Sort { get; set; }
}

public class MilkingPoint
{
    public int Id { get; set; }
    public int Address { get; set; }
    public int MPNumber { get; set; }
    public int? CowId { get; set; }
    public bool PreventMilking { get; set; }
    public string BackGate { get; set; } = "Close";
}

public class Parlor
{
    public int Id { get; set; }
    public string Name { get; set; }
    public bool ShowEnableRinsing { get; set; } = true;
    public bool EnableRinsing { get; set; }
    public string DefaultTab { get; set; } = "Cows";
    public long MilkingStartTime { get; set; }
    public List<MilkingPoint> MilkingPoints { get; set; } = new();
    public List<int> QuickSort { get; set; } = new();
}

public class Pen
{
    public int PenId { get; set; }
    public string Name { get; set; }
    public bool IsDefault { get; set; }
}

public class Shift
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int StartHour { get; set; }
}

public class KpiSetting
{
    public string Name { get; set; }
    public string Category { get; set; }
    public bool IsFavorite { get; set; }
}

public class FarmState
{
    public FarmInfo Farm { get; set; }
    public FarmUser User { get; set; }
    public List<Group> Groups { get; set; } = new();
    public List<Animal> Animals { get; set; } = new();
    public List<Sire> Sires { get; set; } = new();
    public List<Report> Reports { get; set; } = new();
    public List<KpiSetting> Kpis { get; set; } = new();
    public List<Parlor> Parlors { get; set; } = new();
    public List<Pen> Pens { get; set; } = new();
    public List<Shift> Shifts { get; set; } = new();
    public List<string> CullingReasons { get; set; } = new();
    public List<string> GeneralEventTypes { get; set; } = new();
    public List<string> CommonRoutines { get; set; } = new();
    public List<JObject> Events { get; set; } = new();
    public List<JObject> Notes { get; set; } = new();
    public List<JObject> GroupEvents { get; set; } = new();
    public List<JObject> LedTasks { get; set; } = new();
    public List<JObject> WorkingLists { get; set; } = new();
    public List<JObject> SortingTasks { get; set; } = new();
    public List<string> LitAnimals { get; set; } = new();
    public Dictionary<string, string> Sorts { get; set; } = new();
    public Dictionary<string, JObject> GraphSetups { get; set; } = new();

    [JsonIgnore] public readonly object Lock = new();
    [JsonIgnore] public readonly HashSet<string> AccessTokens = new();
    [JsonIgnore] public readonly HashSet<string> RefreshTokens = new();
    [JsonIgnore] public readonly Dictionary<string, string> Outbox = new();
    [JsonIgnore] public readonly Dictionary<string, string> DataSharing = new();

    public static readonly string[] OutboxKeys =
    {
        "SireList", "Search", "RfIdTags", "ReportsBrowse", "ShiftUpdated", "LedOperationActiviation",
        "PremiumTrialStarts", "HealthGraphSetup", "ReproductionGraphSetup", "DailyHeatStressGraphSetup", "HeatStressGraphSetup"
    };

    public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    /// <summary>Loads the seed; a date written "-120d" in it means 120 days before the start.</summary>
    public static FarmState Load(string path)
    {
        var seed = JObject.Parse(File.ReadAllText(path));
        foreach (var value in seed.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.String).ToList())
        {
            var m = Regex.Match((string)value.Value, @"^(-?\d+)d$");
            if (m.Success)
                value.Replace(new JValue(Now + long.Parse(m.Groups[1].Value) * 86400));
        }
        var state = seed.ToObject<FarmState>();
        state.Touch(OutboxKeys);
        return state;
    }

    /// <summary>Gives the named outbox polls new guids, so the app reloads what changed.</summary>
    public void Touch(params string[] keys)
    {
        foreach (var key in keys)
            Outbox[key] = Guid.NewGuid().ToString();
    }

    public static string NewToken() => Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();

    public Group GroupById(int? id) => Groups.FirstOrDefault(g => g.Id == id);
    public Group GroupOf(Animal a) => GroupById(a.GroupId);
    public Animal AnimalById(int id) => Animals.FirstOrDefault(a => a.Id == id);
    public Animal AnimalByIdOrName(string key) => Animals.FirstOrDefault(a => a.Id.ToString() == key || a.AnimalName == key);
    public IEnumerable<Animal> InGroup(int groupId) => Animals.Where(a => a.GroupId == groupId && !a.IsCulled);
    public IEnumerable<Animal> Cows => Animals.Where(a => !a.IsCulled && a.Sex == "Female");
    public IEnumerable<JObject> EventsOf(int animalId) => Events.Where(e => (int?)e["AnimalId"] == animalId);

    public static int NextId(IEnumerable<int> ids) => ids.DefaultIfEmpty(0).Max() + 1;
    public static int NextId(IEnumerable<JObject> items, string key = "Id") => NextId(items.Select(i => (int?)i[key] ?? 0));

    public static JObject ById(IEnumerable<JObject> items, int? id, string key = "Id") => items.FirstOrDefault(i => (int?)i[key] == id);

    /// <summary>The item with that id, or (no id) a new one with the next id, which the caller adds once it is valid.</summary>
    public static JObject FindOrNew(List<JObject> items, int? id, string key = "Id") => id == null ? new JObject { [key] = NextId(items, key) } : ById(items, id, key);

    public static int? DaysSince(long? epoch) => epoch == null ? null : (int)((Now - epoch.Value) / 86400);

    public int? Dim(Animal a) => a.LactationNumber > 0 && a.Status != "Dry" ? DaysSince(a.LastCalvingDate) : null;

    public int? DaysPregnant(Animal a) => a.Status is "Pregnant" or "PregnantHeifer" or "Dry" ? DaysSince(a.LastBreedingDate) : null;

    public long? ExpectedCalving(Animal a) => DaysPregnant(a) != null ? a.LastBreedingDate + 280L * 86400 : null;

    public object GroupMeta(Group g) => new { g.Id, g.Number, g.Name, g.Branch, g.GroupType, g.IsDefault };

    public object LightGroup(Group g) => new { g.Id, g.Name };

    public object SireJson(Sire s) => new
    {
        s.Id, s.Number, s.Name, s.Favorite,
        AssignedGroups = Groups.Where(g => g.BullIds.Contains(s.Id)).Select(g => g.Id).ToList()
    };
}
