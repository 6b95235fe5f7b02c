// Stand-in of the farm server, for running Seldetro off the farm: the one route list. The endpoints
// are mapped from it and the home-page table (/api/v1/homepage) is written from it, so the two
// cannot disagree. Paths are written "api/..." with no leading slash, as the app expects them, and
// their {placeholders} come in the order of the app's call arguments.
namespace FarmServer;

public enum AuthKind { Access, None, Refresh, Ims }

/// <summary>Key is the app's HomePageApi name; fixed ([ApiUrl]) routes have none and stay out of the table.</summary>
public sealed record Route(string Key, string Method, string Path, Func<Call, object> Handler, AuthKind Auth = AuthKind.Access);

public static class Routes
{
    public const string TableVersion = "20.1";

    public static readonly Route[] All =
    {
        // Fixed routes
        new(null, "Get", "api/v1/homepage", SetupHandlers.HomePage, AuthKind.None),
        new(null, "Get", "api/v1/auth", SetupHandlers.AuthStatus, AuthKind.None),
        new(null, "Post", "api/v1/token/login", SetupHandlers.Login, AuthKind.None),
        new(null, "Get", "api/v1/token/refresh", SetupHandlers.Refresh, AuthKind.Refresh),
        new(null, "Get", "api/v1/configuration/network", SetupHandlers.Network),
        new(null, "Get", "api/v2/auth/login", SetupHandlers.Authorized),
        new(null, "Get", "api/v3/auth/configuration", c => new { Result = SetupHandlers.LoginModel(c.S) }),
        new(null, "Post", "api/SoftwareBatch", SetupHandlers.SoftwareBatch, AuthKind.Ims),
        new(null, "Get", "api/v1/sorting/pens", FarmHandlers.SortingPens),
        new(null, "Get", "api/v1/sorting/metadata", FarmHandlers.SortingMetaData),

        // Setup (Configuration:Get also answers the fixed token check GET /v1/configuration)
        new("Configuration", "Get", "api/v1/configuration", c => SetupHandlers.LoginModel(c.S)),
        new("SystemAbout", "Get", "api/v1/system/about", SetupHandlers.About),
        new("ServerUpgrade", "Get", "api/v1/system/serverupgrade", c => new { Result = new { upgradeavailable = false } }),
        new("ServerUpgrade", "Put", "api/v1/system/serverupgrade", c => new { Succeeded = false, Failures = new[] { new { Key = "OperationIsNotSupported" } } }),
        new("Outbox", "Get", "api/v1/outbox", SetupHandlers.Outbox),
        new("AuthPremiumTrial", "Get", "api/v1/auth/premiumtrial", c => new { Result = new { Status = c.S.Farm.PremiumTrialStatus } }),
        new("AuthPremiumTrial", "Put", "api/v1/auth/premiumtrial", SetupHandlers.EditPremiumTrial),
        new("DataSharingSignin", "Post", "api/v1/datasharing/signin", SetupHandlers.DataSharingSignIn),
        new("DataSharingSignin", "Get", "api/v1/datasharing/signin", SetupHandlers.DataSharingStatus),
        new("SystemLedOperationActivation", "Get", "api/v1/system/ledoperationactivation", c => new { IsEnabled = FarmHandlers.LedOn(c.S) }),
        new("SystemLedOperationActivation", "Put", "api/v1/system/ledoperationactivation", FarmHandlers.SetLedActivation),

        // Search, dashboard, reports
        new("Search", "Get", "api/v1/search", ReportHandlers.Search),
        new("Dashboard", "Get", "api/v1/dashboard", ReportHandlers.Dashboard),
        new("Reports", "Get", "api/v1/reports", ReportHandlers.ReportHeaders),
        new("Report", "Get", "api/v1/reports/{reportId}", ReportHandlers.RunReport),
        new("ReportSetIsFavorite", "Put", "api/v1/reports/{reportId}/isfavorite", ReportHandlers.SetFavorite),
        new("ReportChangeSort", "Put", "api/v1/reports/{reportUid}/changesort", c => ReportHandlers.SaveSort(c, "report")),

        // Animals
        new("Animals", "Get", "api/v1/animals", ReportHandlers.Animals),
        new("AnimalsChangeSort", "Put", "api/v1/animals/changesort", c => ReportHandlers.SaveSort(c, "animals")),
        new("AnimalsCulled", "Get", "api/v1/animals/culled", ReportHandlers.Culled),
        new("AnimalsCulledChangeSort", "Put", "api/v1/animals/culled/changesort", c => ReportHandlers.SaveSort(c, "culled")),
        new("AnimalsCows", "Post", "api/v1/animals/cows", c => AnimalHandlers.AddAnimal(c, "Female")),
        new("AnimalsMales", "Post", "api/v1/animals/males", c => AnimalHandlers.AddAnimal(c, "Male") is var r ? r with { Body = new { Result = r.Body } } : null),
        new("AnimalIsculled", "Put", "api/v1/animals/{cowId}/isculled", AnimalHandlers.SetCulled),

        // Cow card
        new("AnimalDetails", "Get", "api/v1/animals/{animalId}/details", AnimalHandlers.Details),
        new("AnimalDetails", "Put", "api/v1/animals/{animalId}/details", AnimalHandlers.EditDetails),
        new("AnimalEvents", "Get", "api/v1/animals/{animalId}/events", AnimalHandlers.Events),
        new("AnimalEvent", "Post", "api/v1/animals/{animalId}/event", AnimalHandlers.CreateEvent),
        new("AnimalEvent", "Put", "api/v1/animals/{animalId}/events/{eventId}", AnimalHandlers.EditEvent),
        new("AnimalEvent", "Delete", "api/v1/animals/{animalId}/events/{eventId}", AnimalHandlers.DeleteEvent),
        new("AnimalGraph", "Get", "api/v1/animals/{animalId}/graphs/{graphId}", GraphHandlers.AnimalGraph),

        // Charts
        new("Graph", "Get", "api/v1/graphs/{graphId}", GraphHandlers.Graph),
        new("Graph", "Put", "api/v1/graphs/{graphId}", GraphHandlers.SaveSetup),

        // Sires
        new("Bulls", "Get", "api/v1/bulls", AnimalHandlers.Sires),
        new("Bulls", "Post", "api/v1/bulls", AnimalHandlers.AddSire),
        new("Bulls", "Put", "api/v1/bulls/{bullId}", AnimalHandlers.EditSire),
        new("Bulls", "Delete", "api/v1/bulls/{bullId}", AnimalHandlers.DeleteSire),

        // Groups
        new("Groups", "Get", "api/v1/groups", ReportHandlers.Groups),
        new("Groups", "Post", "api/v1/groups", c => FarmHandlers.SaveGroup(c, null)),
        new("GroupsChangesort", "Put", "api/v1/groups/changesort", c => ReportHandlers.SaveSort(c, "groups")),
        new("Group", "Get", "api/v1/groups/{groupId}", FarmHandlers.Group),
        new("Group", "Put", "api/v1/groups/{groupId}", c => FarmHandlers.SaveGroup(c, c.Arg(0))),
        new("Group", "Delete", "api/v1/groups/{groupId}", FarmHandlers.DeleteGroup),
        new("GroupAnimals", "Get", "api/v1/groups/{groupId}/animals", ReportHandlers.GroupAnimals),
        new("GroupGraph", "Get", "api/v1/groups/{groupId}/graphs/{graphId}", GraphHandlers.GroupGraph),

        // Notes and group routine events
        new("Notes", "Get", "api/v1/notes", c => Reply.Collection(c.S.Notes)),
        new("Notes", "Post", "api/v1/notes", c => FarmHandlers.SaveNote(c, null)),
        new("NotesMetadata", "Get", "api/v1/notes/metadata", FarmHandlers.NotesMetadata),
        new("Note", "Put", "api/v1/notes/{noteId}", c => FarmHandlers.SaveNote(c, c.Arg(0))),
        new("Note", "Delete", "api/v1/notes/{noteId}", c => FarmHandlers.Remove(c.S.Notes, c.Arg(0))),
        new("GroupEvents", "Get", "api/v1/groupevents", c => Reply.Collection(c.S.GroupEvents)),
        new("GroupEvents", "Post", "api/v1/groupevents", c => FarmHandlers.SaveGroupEvent(c, null)),
        new("GroupEvents", "Put", "api/v1/groupevents/{eventId}", c => FarmHandlers.SaveGroupEvent(c, c.Arg(0))),
        new("GroupEvents", "Delete", "api/v1/groupevents/{eventId}", FarmHandlers.DeleteGroupEvent),
        new("GroupEventsMetadata", "Get", "api/v1/groupevents/metadata", FarmHandlers.GroupEventsMetadata),

        // LED lighting
        new("LedOperationAdhocTask", "Post", "api/v1/ledoperation/adhoctask", FarmHandlers.TurnOnLed),
        new("LedOperationTurnLedOff", "Put", "api/v1/ledoperation/turnledoff", FarmHandlers.TurnOffLed),
        new("LedOperationReports", "Get", "api/v1/ledoperation/reports", c => new { Result = new { Reports = FarmHandlers.WorkingListReports(c.S) } }),
        new("LedOperationLedLightingReport", "Get", "api/v1/ledoperation/ledlightingreport", FarmHandlers.LedLightingReport),
        new("LedOperationScheduLedTasks", "Get", "api/v1/ledoperation/scheduledtasks", c => new { Result = c.S.LedTasks }),
        new("LedOperationScheduLedTasks", "Post", "api/v1/ledoperation/scheduledtasks", c => FarmHandlers.SaveLedTask(c, null)),
        new("LedOperationScheduLedTask", "Put", "api/v1/ledoperation/scheduledtasks/{taskId}", c => FarmHandlers.SaveLedTask(c, c.Arg(0))),
        new("LedOperationScheduLedTask", "Delete", "api/v1/ledoperation/scheduledtasks/{taskId}", c => FarmHandlers.Remove(c.S.LedTasks, c.Arg(0))),
        new("LedOperationScheduLedTaskEnabled", "Put", "api/v1/ledoperation/scheduledtasks/{taskId}/enabled", FarmHandlers.EnableLedTask),

        // Sorting gate
        new("SortingReport", "Get", "api/v1/sorting/report", FarmHandlers.SortingReport),
        new("SortingScheduler", "Get", "api/v1/sorting/scheduler", FarmHandlers.SortingScheduler),
        new("SortingQuick", "Post", "api/v1/sorting/quick", FarmHandlers.QuickSort),
        new("SortingTasks", "Get", "api/v1/sorting/tasks", FarmHandlers.SortingTasks),
        new("SortingTask", "Get", "api/v1/sorting/tasks/{taskId}", c => (object)FarmState.ById(c.S.SortingTasks, c.Arg(0), "TaskId") ?? Reply.NotFound()),
        new("SortingTask", "Post", "api/v1/sorting/tasks/{taskId}", c => FarmHandlers.SaveSortingTask(c, null)),
        new("SortingTask", "Put", "api/v1/sorting/tasks/{taskId}", c => FarmHandlers.SaveSortingTask(c, c.Arg(0))),
        new("SortingTask", "Delete", "api/v1/sorting/tasks/{taskId}", c => FarmHandlers.Remove(c.S.SortingTasks, c.Arg(0), "TaskId")),
        new("SortingShiftsPagination", "Get", "api/v1/sorting/shifts", FarmHandlers.Shifts),

        // Milking terminal
        new("Parlors", "Get", "api/v1/parlors", TerminalHandlers.Parlors),
        new("Parlor", "Get", "api/v1/parlors/{parlorId}", TerminalHandlers.MilkingPoints),
        new("ParlorAllowRinsing", "Put", "api/v1/parlors/{parlorId}/allowrinsing", TerminalHandlers.AllowRinsing),
        new("ParlorMilkingPoint", "Get", "api/v1/parlors/{parlorId}/milkingpoints/{milkingPointId}", TerminalHandlers.MilkingPoint),
        new("ParlorMilkingPoint", "Put", "api/v1/parlors/{parlorId}/milkingpoints/{milkingPointId}", TerminalHandlers.DisablePreventMilking),
        new("ParlorMilkingPointAssign", "Put", "api/v1/parlors/{parlorId}/milkingpoints/{milkingPointId}/assign", TerminalHandlers.Assign),
        new("ParlorMilkingPointEntranceId", "Put", "api/v1/parlors/{parlorId}/milkingpoints/{milkingPointId}/entranceid", TerminalHandlers.EntranceId),
        new("ParlorMilkingPointRotaryBackGate", "Put", "api/v1/parlors/{parlorId}/milkingpoints/{milkingPointId}/rotarybackgate", TerminalHandlers.BackGate),
        new("ParlorQuickSort", "Post", "api/v1/parlors/{parlorId}/quicksort", TerminalHandlers.EnableQuickSort),
        new("ParlorQuickSort", "Delete", "api/v1/parlors/{parlorId}/quicksort/{animalId}", TerminalHandlers.DisableQuickSort),
        new("ParlorMilkingEffectivenessMetadata", "Get", "api/v1/parlors/{parlorId}/milkingeffectiveness/metadata", TerminalHandlers.EffectivenessMetadata),
        new("ParlorMilkingEffectiveness", "Get", "api/v1/parlors/{parlorId}/milkingeffectiveness", TerminalHandlers.Effectiveness),
        new("ParlorMilkingEffectiveness", "Put", "api/v1/parlors/{parlorId}/milkingeffectiveness", TerminalHandlers.SetDefaultTab),

        // Working lists
        new("WorkingLists", "Get", "api/v1/workinglists", c => new { Result = c.S.WorkingLists }),
        new("WorkingLists", "Post", "api/v1/workinglists", c => FarmHandlers.SaveWorkingList(c, null)),
        new("WorkingList", "Get", "api/v1/workinglists/{workingListId}", FarmHandlers.WorkingListResults),
        new("WorkingList", "Put", "api/v1/workinglists/{workingListId}", c => FarmHandlers.SaveWorkingList(c, (int?)c.BodyObject["Id"] ?? c.Arg(0))),
        new("WorkingList", "Delete", "api/v1/workinglists/{workingListId}", c => FarmHandlers.Remove(c.S.WorkingLists, c.Arg(0))),
        new("WorkingListReports", "Get", "api/v1/workinglists/reports", c => new { Result = FarmHandlers.WorkingListReports(c.S) }),
    };

    public static object Table() => new
    {
        Result = All.Where(r => r.Key != null).Select(r => new { Name = r.Key, r.Method, ControllerPath = r.Path, Version = TableVersion })
    };
}
