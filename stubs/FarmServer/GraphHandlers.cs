// Stand-in of the farm server, for running Seldetro off the farm: cow and group graphs, chart setups
// and the expected-calving chart. The farm's sensors are not here, so the series are drawn from
// the animals' state (daily milk, health index, breeding dates) with a steady daily swing.
using Newtonsoft.Json.Linq;

namespace FarmServer;

public static class GraphHandlers
{
    private static object Info(bool selected = true) => new { IsRemovable = true, IsSelected = selected, IsInLegend = true, IsVisible = true, VisibleForDays = (bool?)null };

    /// <summary>The series of the heat and health charts.</summary>
    private static readonly string[] CowSeries = { "ActivityChange", "RuminationChange", "Rumination24Hours", "ConductivityChange", "MilkChangePercentage" };

    private static readonly Dictionary<int, string[]> SetupSeries = new()
    {
        [1] = CowSeries,
        [2] = CowSeries,
        [8] = new[] { "AverageDailyRumination", "AverageDailyEating", "AverageDailyPanting" },
        [9] = new[] { "AverageDailyRumination", "VariabilityOfDailyRumination", "AverageDailyRuminationByDailySummaryCalculation", "GroupRuminationVariabilityByDailySummaryCalculation" },
        [13] = new[] { "CurrentRumination", "CurrentEating", "CurrentPanting" },
        [15] = new[] { "AverageDailyRumination", "AverageDailyEating", "AverageDailyPanting" },
        [21] = new[] { "ActivityChange", "RuminationChange", "HealthIndexThreshold", "FinishingHealthIndex" },
        [22] = new[] { "AverageDailyRumination", "VariabilityOfDailyRumination" },
        [23] = new[] { "AverageDailyRumination", "AverageDailyEating", "AverageDailyPanting" },
    };

    private static readonly Dictionary<int, string> SetupOutboxKey = new()
    {
        [1] = "ReproductionGraphSetup", [2] = "HealthGraphSetup", [8] = "HeatStressGraphSetup", [13] = "HeatStressGraphSetup", [15] = "DailyHeatStressGraphSetup"
    };

    /// <summary>Tells the app's outbox poll that the chart's setup changed, for the charts that have one.</summary>
    private static void TouchSetup(FarmState s, int graphId)
    {
        if (SetupOutboxKey.TryGetValue(graphId, out var key))
            s.Touch(key);
    }

    private static JObject DefaultSetup(FarmState s, int graphId)
    {
        // The shift-yield chart draws no events (its setup has no events row): its setup holds the shifts only.
        if (graphId == 3)
            return new JObject { ["Series"] = JArray.FromObject(s.Shifts.Select(sh => new { Name = sh.Name, IsSelected = true })) };
        var setup = new JObject { ["Events"] = JObject.FromObject(Info()) };
        if (graphId == 20)
            foreach (var key in new[] { "ExpectedCalvingsCowsCalculation", "ExpectedCalvingsHeifersCalculation", "ExpectedDryOffsCalculation", "DifferenceExpectedCalvingsAndDryOffsCalculation" })
                setup[key] = JObject.FromObject(Info());
        else
            setup["Series"] = new JObject(SetupSeries.GetValueOrDefault(graphId, new string[0]).Select(n => new JProperty(n, JObject.FromObject(Info()))));
        return setup;
    }

    /// <summary>getsetup / resetsetup give the chart setup (reset also as Result, which one caller reads); no projection is the expected-calving chart.</summary>
    public static object Graph(Call c)
    {
        var s = c.S;
        var graphId = c.Arg(0);
        switch (c.Q("projection"))
        {
            case "getsetup":
                return s.GraphSetups.GetValueOrDefault(graphId.ToString()) ?? DefaultSetup(s, graphId);
            case "resetsetup":
                var setup = DefaultSetup(s, graphId);
                s.GraphSetups.Remove(graphId.ToString());
                TouchSetup(s, graphId);
                var reply = (JObject)setup.DeepClone();
                reply["Result"] = setup;
                return reply;
        }
        return ExpectedCalving(s);
    }

    public static object SaveSetup(Call c)
    {
        var graphId = c.Arg(0);
        if (c.Body is not JObject setup)
            return new Reply(400, new { Succeeded = false, Failures = new[] { new { Description = "SetupNotValid", FieldName = "Series" } }, GraphId = graphId });
        c.S.GraphSetups[graphId.ToString()] = setup;
        TouchSetup(c.S, graphId);
        return new { Succeeded = true, Failures = new object[0], GraphId = graphId };
    }

    /// <summary>Calvings and dry-offs per week for the next twelve weeks, from the pregnant animals, and calvings less dry-offs.</summary>
    private static object ExpectedCalving(FarmState s)
    {
        var weekStart = FarmState.Now - FarmState.Now % (7 * 86400);
        var pregnant = s.Animals.Where(a => !a.IsCulled && s.ExpectedCalving(a) != null).ToList();
        int[] Weekly(Func<Animal, bool> who, long offset) => Enumerable.Range(0, 12).Select(w =>
        {
            var from = weekStart + w * 7 * 86400L;
            return pregnant.Where(who).Count(a => s.ExpectedCalving(a) - offset >= from && s.ExpectedCalving(a) - offset < from + 7 * 86400);
        }).ToArray();
        object Series(string name, IEnumerable<int> counts) => new
        {
            SeriesName = name,
            Values = counts.Select((count, w) => new { Type = "Calculated", Y = (double?)count, X = weekStart + w * 7 * 86400L })
        };
        var cows = Weekly(a => a.LactationNumber > 0, 0);
        var heifers = Weekly(a => a.LactationNumber == 0, 0);
        var dryOffs = Weekly(a => a.LactationNumber > 0 && a.Status != "Dry", 60 * 86400L);
        return new
        {
            Series = new[]
            {
                Series("ExpectedCalvingsCowsCalculation", cows),
                Series("ExpectedCalvingsHeifersCalculation", heifers),
                Series("ExpectedDryOffsCalculation", dryOffs),
                Series("DifferenceExpectedCalvingsAndDryOffsCalculation", cows.Select((n, w) => n + heifers[w] - dryOffs[w]))
            }
        };
    }

    private static (long from, long step, int count) Range(Call c, string resolution)
    {
        var step = resolution == "Day" ? 86400L : 3600L;
        var days = int.TryParse(c.Q("Days"), out var d) && d > 0 ? d : step == 86400 ? 30 : 7;
        var count = (int)(days * 86400L / step);
        var to = FarmState.Now - FarmState.Now % step;
        return (to - (count - 1) * step, step, count);
    }

    private static object Points(long from, long step, int count, Func<long, double?> y) =>
        Enumerable.Range(0, count).Select(i => from + i * step).Select(x => new { Type = "Calculated", Y = y(x) is double v ? Math.Round(v, 1) : (double?)null, X = x });

    private static double Swing(long x, int seed) => Math.Sin(x / 86400.0 * 2 * Math.PI / 7 + seed);

    public static object AnimalGraph(Call c)
    {
        var s = c.S;
        var a = s.AnimalById(c.Arg(0));
        if (a == null)
            return Reply.NotFound();
        var graphId = c.Arg(1);
        var (from, step, count) = Range(c, graphId == 3 ? "Day" : c.Q("resolution") ?? "Hour");
        var events = s.EventsOf(a.Id).Where(e => AnimalHandlers.Epoch(e["StartDateTime"]) >= from).Select(e => new
        {
            Name = (string)e["Type"] switch
            {
                "PositivePregnancyTest" => "PositivePregnancyCheck",
                "NegativePregnancyTest" => "NegativePregnancyCheck",
                var t => t
            },
            X = AnimalHandlers.Epoch(e["StartDateTime"]),
            ToolTip = new { Value = "EventType_" + e["Type"], IsLocalization = true },
            Tooltip = (string)e["Type"]
        }).ToList();

        if (graphId == 3)
        {
            var shifts = Math.Max(1, s.Shifts.Count);
            return new
            {
                Series = s.Shifts.Select((sh, i) => new
                {
                    SeriesName = sh.Name, ShiftName = "Shift" + (i + 1),
                    Values = Points(from, step, count, x => a.DailyMilk <= 0 ? null : a.DailyMilk / shifts * (1 + 0.05 * Swing(x, a.Id + i)))
                }),
                EventsSeries = events
            };
        }

        var heat = new Func<long, double?>(x => a.LastBreedingDate is long b && Math.Abs(x - b) < 2 * 86400 ? 80 - Math.Abs(x - b) / 3600.0 : 10 + 5 * Swing(x, a.Id));
        var change = new Func<long, double?>(x => (a.HealthIndex - 100) / 2.0 + 5 * Swing(x, a.Id + 1));
        var series = graphId is 1 or 2
            ? new[] { (CowSeries[0], graphId == 1 ? heat : change), (CowSeries[1], change), (CowSeries[2], x => 500 + 40 * Swing(x, a.Id)),
                      (CowSeries[3], x => 3 * Swing(x, a.Id + 3)), (CowSeries[4], x => a.DailyMilk <= 0 ? null : 5 * Swing(x, a.Id + 2)) }
            : new[]
            {
                ("HealthIndexThreshold", new Func<long, double?>(_ => s.Farm.HealthIndexDefaultThreshold)),
                ("YoungStockHealthIndex", x => a.HealthIndex + 3 * Swing(x, a.Id)),
                ("RuminationChange", x => (a.HealthIndex - 100) / 2.0 + 5 * Swing(x, a.Id + 1)),
                ("MilkChangePercentage", x => a.DailyMilk <= 0 ? null : 5 * Swing(x, a.Id + 2))
            };
        return new
        {
            Series = series.Select(sr => new { SeriesName = sr.Item1, Values = Points(from, step, count, sr.Item2) }),
            ThresholdLine = graphId == 2 ? s.Farm.HealthIndexDefaultThreshold : (int?)null,
            EventsSeries = events
        };
    }

    public static object GroupGraph(Call c)
    {
        var s = c.S;
        var group = s.GroupById(c.Arg(0));
        if (group == null)
            return Reply.NotFound();
        var graphId = c.Arg(1);
        // The health-and-DIM filter leaves out the sick animals and the fresh ones (under 21 days in milk).
        var animals = s.InGroup(group.Id).Where(a => c.Q("filter") != "healthAndDim" || a.HealthIndex >= s.Farm.HealthIndexDefaultThreshold && !(s.Dim(a) < 21)).ToList();
        var health = animals.Count == 0 ? 0 : animals.Average(a => a.HealthIndex);
        var (from, step, count) = Range(c, c.Q("resolution") ?? "Hour");
        string[] names = graphId switch
        {
            11 => new[] { "GroupRoutineActivityCalculation", "GroupRoutineAverageActivityCalculation", "GroupRoutineSTDLowerActivityCalculation", "GroupRoutineSTDUpperActivityCalculation" },
            12 => new[] { "GroupRoutineRuminationCalculation", "GroupRoutineAverageRuminationCalculation", "GroupRoutineSTDLowerRuminationCalculation", "GroupRoutineSTDUpperRuminationCalculation" },
            14 => new[] { "GroupRuminationVariabilityByDailySummaryCalculation", "AverageDailyRuminationByDailySummaryCalculation" },
            _ => SetupSeries.GetValueOrDefault(graphId, new[] { "AverageDailyRumination" })
        };
        var routine = s.GroupEvents.Where(e => e["Groups"] is JArray gs && gs.Any(g => (int?)g["Id"] == group.Id)).ToList();
        var days = Enumerable.Range(0, (int)((FarmState.Now - from) / 86400) + 1).Select(d => from - from % 86400 + d * 86400L);
        return new
        {
            Series = names.Select((n, i) => new { SeriesName = n, Values = Points(from, step, count, x => animals.Count == 0 ? null : health * (i + 1) / 2 + 8 * Swing(x, group.Id + i)) }),
            LastDaysAverage = (int)health,
            LastDaysConsistency = animals.Count,
            ConsistencySeverity = health >= s.Farm.HealthIndexDefaultThreshold ? "Normal" : "Intermediate",
            EventsSeries = days.SelectMany(d => routine.Select(e => new { Name = (string)e["GroupEventType"], X = d + ((long?)e["StartTime"] ?? 0), Tooltip = (string)e["GroupEventType"] }))
                               .Where(e => e.X >= from && e.X <= FarmState.Now)
        };
    }
}
