// Stand-in of the farm server, for running Seldetro off the farm: the milking terminal. The real
// server drives the parlour's milking points and gates; this one keeps their state (assigned cows,
// prevent-milking, back gates, rinsing, quick sorts) and reports milking effectiveness from it.
namespace FarmServer;

public static class TerminalHandlers
{
    private static Parlor ParlorOf(Call c) => c.S.Parlors.FirstOrDefault(p => p.Id == c.Arg(0));

    private static MilkingPoint PointOf(Call c) => ParlorOf(c)?.MilkingPoints.FirstOrDefault(m => m.Id == c.Arg(1));

    private static string Effect(FarmState s, MilkingPoint mp)
    {
        var cow = s.AnimalById(mp.CowId ?? 0);
        return mp.PreventMilking ? "PreventMilking"
            : cow == null ? null
            : cow.Status == "Dry" ? "DumpMilk"
            : cow.HealthIndex < s.Farm.HealthIndexDefaultThreshold ? "MilkingWithAlert"
            : null;
    }

    public static object Parlors(Call c) => new
    {
        Parlors = c.S.Parlors.Select(p => new
        {
            p.Id, p.Name, ShowEnableStationRinsingAction = p.ShowEnableRinsing, IsEnableStationRinsingActionAlreadyApplied = p.EnableRinsing
        })
    };

    public static object MilkingPoints(Call c)
    {
        var parlor = ParlorOf(c);
        if (parlor == null)
            return Reply.NotFound();
        return new
        {
            MilkingPoints = parlor.MilkingPoints.OrderBy(m => m.MPNumber).Select(m => new
            {
                m.Id, m.MPNumber, AssignedCowNumber = c.S.AnimalById(m.CowId ?? 0)?.AnimalName, EffectOnStation = Effect(c.S, m)
            })
        };
    }

    public static object MilkingPoint(Call c)
    {
        var s = c.S;
        var parlor = ParlorOf(c);
        var mp = PointOf(c);
        if (mp == null)
            return Reply.NotFound();
        var cow = s.AnimalById(mp.CowId ?? 0);
        var effect = Effect(s, mp);
        var actions = new List<string> { "RotaryBackGate", "EntranceIdInsert" };
        if (cow != null)
        {
            actions.AddRange(new[] { "AddEvent", "ChangeCow", "EntranceIdDelete", "EntranceIdRemove", "EntranceIdMoveUp", "EntranceIdMoveDown" });
            if (s.Farm.IsSortingEnabled)
                actions.Add(parlor.QuickSort.Contains(cow.Id) ? "UndoQuickSort" : "QuickSort");
        }
        if (mp.PreventMilking)
            actions.Add("DisablePreventMilking");
        return new
        {
            mp.Id, mp.Address, mp.MPNumber,
            AssignmentType = cow == null ? "Tag" : "Cow",
            AssignedNumber = cow?.AnimalName,
            ActiveEffects = effect == null ? new object[0] : new object[]
            {
                new { Name = effect, EffectReasons = new[] { new { Type = effect, Name = new { Value = "Enum_EffectOnStation_" + effect, IsLocalization = true } } } }
            },
            Actions = actions
        };
    }

    public static object AllowRinsing(Call c)
    {
        var parlor = ParlorOf(c);
        if (parlor == null)
            return Reply.NotFound();
        parlor.EnableRinsing = (bool?)c.BodyObject["EnableRinsing"] ?? false;
        return Reply.Empty;
    }

    public static object DisablePreventMilking(Call c)
    {
        var mp = PointOf(c);
        if (mp == null)
            return Reply.NotFound();
        mp.PreventMilking = false;
        return Reply.Empty;
    }

    public static object Assign(Call c)
    {
        var parlor = ParlorOf(c);
        var mp = PointOf(c);
        var cow = c.S.AnimalById((int?)c.BodyObject["CowId"] ?? 0);
        if (mp == null)
            return Reply.NotFound();
        if (cow == null || cow.IsCulled)
            return Reply.Failure("AnimalNotFound", "CowId");
        foreach (var other in parlor.MilkingPoints.Where(m => m.CowId == cow.Id))
            other.CowId = null;
        mp.CowId = cow.Id;
        return Reply.Empty;
    }

    public static object EntranceId(Call c)
    {
        var parlor = ParlorOf(c);
        var mp = PointOf(c);
        if (mp == null)
            return Reply.NotFound();
        var points = parlor.MilkingPoints.OrderBy(m => m.MPNumber).ToList();
        var index = points.IndexOf(mp);
        switch ((string)c.BodyObject["Action"])
        {
            case "EntranceIdInsert":
                return Assign(c);
            case "EntranceIdDelete" or "EntranceIdRemove":
                mp.CowId = null;
                break;
            case "EntranceIdMoveUp" when index > 0:
                (points[index - 1].CowId, mp.CowId) = (mp.CowId, points[index - 1].CowId);
                break;
            case "EntranceIdMoveDown" when index < points.Count - 1:
                (points[index + 1].CowId, mp.CowId) = (mp.CowId, points[index + 1].CowId);
                break;
            default:
                return Reply.Failure("OperationIsNotSupported", "Action");
        }
        return Reply.Empty;
    }

    public static object BackGate(Call c)
    {
        var mp = PointOf(c);
        if (mp == null)
            return Reply.NotFound();
        mp.BackGate = (string)c.BodyObject["State"] ?? mp.BackGate;
        return Reply.Empty;
    }

    public static object EnableQuickSort(Call c)
    {
        var parlor = ParlorOf(c);
        var animal = c.S.AnimalById((int?)c.BodyObject["AnimalId"] ?? 0);
        if (parlor == null)
            return Reply.NotFound();
        if (animal == null)
            return Reply.Failure("AnimalNotFound", "AnimalId");
        if (!parlor.QuickSort.Contains(animal.Id))
            parlor.QuickSort.Add(animal.Id);
        animal.SortPenId ??= c.S.Pens.FirstOrDefault(p => p.IsDefault)?.PenId;
        return Reply.Empty;
    }

    public static object DisableQuickSort(Call c)
    {
        var parlor = ParlorOf(c);
        if (parlor == null)
            return Reply.NotFound();
        parlor.QuickSort.Remove(c.Arg(1));
        var animal = c.S.AnimalById(c.Arg(1));
        if (animal != null)
            animal.SortPenId = null;
        return Reply.Empty;
    }

    public static object EffectivenessMetadata(Call c)
    {
        var parlor = ParlorOf(c);
        return parlor == null ? Reply.NotFound() : new { ParlorId = parlor.Id, ScaleUnits = c.S.Farm.ScaleUnitType, parlor.DefaultTab };
    }

    public static object SetDefaultTab(Call c)
    {
        var parlor = ParlorOf(c);
        if (parlor == null)
            return Reply.NotFound();
        parlor.DefaultTab = (string)c.BodyObject["DefaultTab"] ?? parlor.DefaultTab;
        return Reply.Empty;
    }

    /// <summary>The milking now under way: the cows at the parlour's points, against the milking cows of the farm.</summary>
    public static object Effectiveness(Call c)
    {
        var s = c.S;
        var parlor = ParlorOf(c);
        if (parlor == null)
            return Reply.NotFound();
        var start = parlor.MilkingStartTime > 0 ? parlor.MilkingStartTime : FarmHandlers.CurrentShiftStart(s);
        var seconds = (int)Math.Max(0, FarmState.Now - start);
        var milking = s.Cows.Where(a => a.DailyMilk > 0).ToList();
        var atPoints = parlor.MilkingPoints.Select(m => s.AnimalById(m.CowId ?? 0)).Where(a => a != null).ToList();
        var identified = atPoints.Where(a => a.RfidTag != null).ToList();
        var shifts = Math.Max(1, s.Shifts.Count);
        switch (c.Q("projection"))
        {
            case "milk":
                var yield = identified.Sum(a => a.DailyMilk / shifts);
                return new
                {
                    ParlorId = parlor.Id, MilkingTime = seconds, MilkingStartTime = start, AverageMilkingTime = 8 * 60,
                    AverageYieldPerMilkingPoint = Math.Round(atPoints.Sum(a => a.DailyMilk / shifts) / Math.Max(1, parlor.MilkingPoints.Count), 1),
                    TotalIdentifiedMilkYield = (int)Math.Round(yield),
                    TotalUnidentifiedMilkYield = (int)Math.Round(atPoints.Except(identified).Sum(a => a.DailyMilk / shifts))
                };
            case "abnormal":
                var byEffect = parlor.MilkingPoints.Where(m => m.CowId != null).GroupBy(m => Effect(s, m) ?? "").ToDictionary(g => g.Key, g => g.Select(m => s.AnimalById(m.CowId.Value).AnimalName).ToList());
                return new
                {
                    ParlorId = parlor.Id,
                    Manual = byEffect.GetValueOrDefault("ManualMilking", new List<string>()),
                    Dump = byEffect.GetValueOrDefault("DumpMilk", new List<string>()),
                    Prevent = byEffect.GetValueOrDefault("PreventMilking", new List<string>()),
                    Blood = new List<string>(),
                    Drop = new List<string>()
                };
        }
        return new
        {
            ParlorId = parlor.Id, MilkingTime = seconds, MilkingStartTime = start, TotalNumberOfCows = milking.Count,
            MilkedCows = atPoints.Count, IdentifiedCows = identified.Count, UnidentifiedCows = atPoints.Count - identified.Count
        };
    }
}
