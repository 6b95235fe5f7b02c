/*
 * Shared int-backed enumerations for the core library. Every enum numbers its members implicitly
 * from 0 in declaration order, except RepeatsForOption and WandReadMode, which set explicit
 * values. Several enums carry a DefaultValue attribute naming a preferred member.
 * ScheduleTypeModel and SchedulerTaskType also map members to camel-case strings through
 * EnumMember for serialization.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Seldetro.Core.Enums
{
    /// <summary>
    /// Normal is value 0, so default(AlertDialogButtonTheme) and any unassigned field of this type
    /// read as Normal.
    /// </summary>
    public enum AlertDialogButtonTheme
    {
        Normal,
        Light,
        Dark
    }

    /// <summary>
    /// Values run Start 0, Center 1, End 2; reordering the members would change the integer behind
    /// each name.
    /// </summary>
    public enum AlignmentType
    {
        Start,
        Center,
        End
    }

    /// <summary>
    /// Unlike AssignmentType, this enum begins with No at 0, so Tag is 1 and Cow is 2 here while
    /// they are 0 and 1 there; convert between the two by name, not by casting the integer.
    /// </summary>
    public enum AllowAssign
    {
        No,
        Tag,
        Cow
    }

    /// <summary>
    /// Both is value 2, alongside Am 0 and Pm 1, so a two-way Am/Pm check does not cover every
    /// value.
    /// </summary>
    public enum AmPm
    {
        Am,
        Pm,
        Both
    }

    /// <summary>
    /// Uncertain is a third state after Sorted 0 and NotSorted 1; default(AnimalSortedStatus) is
    /// Sorted, not NotSorted.
    /// </summary>
    public enum AnimalSortedStatus
    {
        Sorted,
        NotSorted,
        Uncertain
    }

    public enum ApplicationPackage
    {
        Breeding,
        Finishing,
        Coexist
    }

    /// <summary>
    /// Has no empty member, so default(AssignmentType) is Tag.
    /// </summary>
    public enum AssignmentType
    {
        Tag,
        Cow
    }

    /// <summary>
    /// DefaultValueAttribute only records None as the intended default for tools and serializers
    /// that read it; it does not change default(BadgeType), which is also None here because None is
    /// 0.
    /// </summary>
    [DefaultValue(BadgeType.None)]
    public enum BadgeType
    {
        None,
        DNB,
        Male,
        Bull
    }

    public enum BlinkType
    {
        Fast,
        Slow
    }

    /// <summary>
    /// None is 0, so a freshly defaulted BluetoothError reports no failure; the IBluetoothProvider
    /// methods return this enum as their result code.
    /// </summary>
    public enum BluetoothError
    {
        None,
        FailedToConnect,
        NoPairedWand,
        BluetoothIsOff,
        WandNotCompatible,
        UnsupportedAction
    }

    public enum CacheType
    {
        UserAccount,
        LocalMachine,
        Secure,
        Memory
    }

    public enum CardTabs
    {
        Events,
        Chart,
        Details,
        Members
    }

    /// <summary>
    /// The DefaultValue marker names AnimalId, which is also value 0, so default(Category) and the
    /// declared default agree.
    /// </summary>
    [DefaultValue(Category.AnimalId)]
    public enum Category
    {
        AnimalId,
        Assignment,
        BullChoice,
        Pedigree,
        Lactation
    }

    /// <summary>
    /// None is both value 0 and the declared default; ReportsEvents is 1.
    /// </summary>
    [DefaultValue(ClientNavigation.None)]
    public enum ClientNavigation
    {
        None,
        ReportsEvents
    }

    public enum CoreOrientation
    {
        Portrait,
        Landscape
    }

    /// <summary>
    /// Other is the last value, 5, after Died 0, Sold 1, Health 2, Reproduction 3 and Production 4.
    /// </summary>
    public enum CulledReason
    {
        Died,
        Sold,
        Health,
        Reproduction,
        Production,
        Other
    }

    public enum DatePickerDisplayMode
    {
        Default,
        DateOnly,
        TimeOnly
    }

    public enum DateTimePickerTextAlign
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// Null is value 0 and the declared default, so an unset detail name reads as Null rather than
    /// as AnimalName, which is 1.
    /// </summary>
    [DefaultValue(DetailName.Null)]
    public enum DetailName
    {
        Null,
        AnimalName,
        Sex,
        RfidTag,
        RenrevelTag,
        Orn,
        BirthDate,
        Branch,
        Group,
        EntryDate,
        SireChoice,
        SireChoice1,
        SireChoice2,
        SireChoice3,
        Dam,
        Sire,
        LastCalvingDate,
        LactationNumber,
        Weight
    }

    /// <summary>
    /// None 0 is both the declared default and default(DetailValueType); the other members run from
    /// String 1 to DynamicLocalizationModel 9.
    /// </summary>
    [DefaultValue(DetailValueType.None)]
    public enum DetailValueType
    {
        None,
        String,
        Integer,
        Long,
        TagModel,
        GroupMetaDataModel,
        DamModel,
        SireModel,
        AnimalDetailsWeightModel,
        DynamicLocalizationModel
    }

    public enum DeviceOperationSystem
    {
        IOS,
        Android
    }

    /// <summary>
    /// EditCancel is value 0, so default(DialogButtons) is EditCancel, while OK is 5 and OKCancel
    /// is 6.
    /// </summary>
    public enum DialogButtons
    {
        EditCancel,
        SetCancel,
        YesNo,
        UpgradeCancel,
        Cancel,
        OK,
        OKCancel
    }

    /// <summary>
    /// None is 0, so a DialogResult left unset is neither Cancel 1 nor Set 2.
    /// </summary>
    public enum DialogResult
    {
        None,
        Cancel,
        Set
    }

    /// <summary>
    /// Null 0 is the declared default; PositiveDecimal is the last value, 5.
    /// </summary>
    [DefaultValue(EditType.Null)]
    public enum EditType
    {
        Null,
        Text,
        Number,
        Date,
        List,
        PositiveDecimal
    }

    public enum EffectOnStation
    {
        MilkingWithAlert,
        ManualMilking,
        DumpMilk,
        PreventMilking
    }

    /// <summary>
    /// EntranceIdMoveDown is 3 and EntranceIdMoveUp is 4 here, while MilkingPointActionType lists
    /// MoveUp before MoveDown at 8 and 9, so convert between the two enums by name.
    /// </summary>
    public enum EntranceIdAction
    {
        EntranceIdDelete,
        EntranceIdInsert,
        EntranceIdRemove,
        EntranceIdMoveDown,
        EntranceIdMoveUp
    }

    /// <summary>
    /// Beta is 0, so default(EnvironmentMode) is Beta; IAnalyticService.SetDefaultLogProviders
    /// takes this type as an optional nullable argument.
    /// </summary>
    public enum EnvironmentMode
    {
        Beta,
        Prod,
        Dev
    }

    public enum EventActionContext
    {
        Events,
        Report
    }

    public enum ExpectedCalvingTabs
    {
        Graph,
        Report
    }

    /// <summary>
    /// Members take implicit values from 0 upward, with AnimalDetails at 0, so inserting a name in
    /// the middle renumbers every member after it.
    /// </summary>
    public enum HomePageApi
    {
        AnimalDetails,
        AnimalEvent,
        AnimalEvents,
        AnimalGraph,
        AnimalIsculled,
        Animals,
        AnimalsChangeSort,
        AnimalsCows,
        AnimalsCulled,
        AnimalsCulledChangeSort,
        AnimalsMales,
        Auth,
        Configuration,
        AuthPremiumTrial,
        Bulls,
        ConfigurationNetwork,
        Dashboard,
        DataSharingSignin,
        GroupEvents,
        GroupEventsMetadata,
        Graph,
        Group,
        GroupAnimals,
        GroupGraph,
        Groups,
        GroupsChangesort,
        LedOperationAdhocTask,
        LedOperationLedLightingReport,
        LedOperationReports,
        LedOperationScheduLedTask,
        LedOperationScheduLedTaskEnabled,
        LedOperationScheduLedTasks,
        LedOperationTurnLedOff,
        Note,
        Notes,
        NotesMetadata,
        Parlor,
        ParlorAllowRinsing,
        ParlorQuickSort,
        Parlors,
        ParlorMilkingEffectiveness,
        ParlorMilkingEffectivenessMetadata,
        ParlorMilkingPoint,
        ParlorMilkingPointAssign,
        ParlorMilkingPointEntranceId,
        ParlorMilkingPointRotaryBackGate,
        Report,
        ReportChangeSort,
        Reports,
        ReportSetIsFavorite,
        Search,
        Outbox,
        ServerUpgrade,
        SortingQuick,
        SortingReport,
        SortingScheduler,
        SortingShiftsPagination,
        SortingTask,
        SortingTasks,
        SystemAbout,
        SystemLedOperationActivation,
        TokenLogin,
        TokenExternalLogin,
        TokenRefresh,
        WorkingList,
        WorkingListReports,
        WorkingLists
    }

    /// <summary>
    /// Gray is value 3, after Positive 0, Intermediate 1 and Negative 2.
    /// </summary>
    public enum KpiColorCode
    {
        Positive,
        Intermediate,
        Negative,
        Gray
    }

    /// <summary>
    /// Null 0 is the declared default; Gradient 1, Bar 2 and EnhancedBar 3 follow.
    /// </summary>
    [DefaultValue(KpiGraphType.Null)]
    public enum KpiGraphType
    {
        Null,
        Gradient,
        Bar,
        EnhancedBar
    }

    /// <summary>
    /// None is 0, so default(KpiName) names no KPI.
    /// </summary>
    public enum KpiName
    {
        None,
        HDR,
        HRP,
        HealthRate,
        GroupConsistency,
        MilkProduction
    }

    public enum KpiValueType
    {
        Number,
        Percentage
    }

    public enum LedReportType
    {
        Led,
        Groups,
        Cows
    }

    /// <summary>
    /// On is value 0, so default(LedStatus) is On, not Off.
    /// </summary>
    public enum LedStatus
    {
        On,
        Off
    }

    /// <summary>
    /// ByReport is the declared default and also value 0, so default(LedTaskType) matches it.
    /// </summary>
    [DefaultValue(LedTaskType.ByReport)]
    public enum LedTaskType
    {
        ByReport,
        ByAnimals
    }

    /// <summary>
    /// Na is 0, so default(LegendPointModelType) is Na rather than Calculated 1 or Manual 2.
    /// </summary>
    public enum LegendPointModelType
    {
        Na,
        Calculated,
        Manual
    }

    public enum MilkingEffectivenessTabType
    {
        Cows,
        Milk
    }

    /// <summary>
    /// UndoQuickSort is last at 10; the five EntranceId members take 5 through 9, with MoveUp at 8
    /// before MoveDown at 9.
    /// </summary>
    public enum MilkingPointActionType
    {
        AddEvent,
        ChangeCow,
        DisablePreventMilking,
        QuickSort,
        RotaryBackGate,
        EntranceIdDelete,
        EntranceIdInsert,
        EntranceIdRemove,
        EntranceIdMoveUp,
        EntranceIdMoveDown,
        UndoQuickSort
    }

    /// <summary>
    /// None 0 is both the declared default and default(Navigation); LoginSettings is last at 9.
    /// </summary>
    [DefaultValue(Navigation.None)]
    public enum Navigation
    {
        None,
        CowCardHealthGraph,
        CowCardHeatGraph,
        CowCardEvents,
        SpecialField,
        GroupRoutineRuminationGraph,
        GroupRoutineActivityGraph,
        GroupRoutineHeatStressGraph,
        Special,
        LoginSettings
    }

    /// <summary>
    /// None is 0, followed by Intger 1 and Double 2.
    /// </summary>
    public enum NumericType
    {
        None,
        Intger,
        Double
    }

    /// <summary>
    /// ThirdPartyInfo is the only member and has value 0, so default(PdfViewerType) is
    /// ThirdPartyInfo.
    /// </summary>
    public enum PdfViewerType
    {
        ThirdPartyInfo
    }

    public enum PushNotificationType
    {
        SystemAlert,
        Trial
    }

    /// <summary>
    /// Implicit numbering makes each value equal its number of weeks: Null 0, OneWeek 1, up to
    /// FourWeeks 4. Null is the declared default.
    /// </summary>
    [DefaultValue(RepeatsEveryOption.Null)]
    public enum RepeatsEveryOption
    {
        Null,
        OneWeek,
        TwoWeeks,
        ThreeWeeks,
        FourWeeks
    }

    /// <summary>
    /// Explicit values make each member's integer equal its day count; for example,
    /// (int)RepeatsForOption.ThreeDays is 3. No member has value 1, so Enum.IsDefined returns false
    /// for (RepeatsForOption)1.
    /// </summary>
    [DefaultValue(RepeatsForOption.Null)]
    public enum RepeatsForOption
    {
        Null = 0,
        TwoDays = 2,
        ThreeDays = 3,
        FourDays = 4,
        FiveDays = 5,
        SixDays = 6,
        SevenDays = 7,
        EightDays = 8,
        NineDays = 9,
        TenDays = 10,
        ElevenDays = 11,
        TwelveDays = 12,
        ThirteenDays = 13,
        FourteenDays = 14
    }

    /// <summary>
    /// AnimalList is 0 and BranchList is 3.
    /// </summary>
    public enum ReportListType
    {
        AnimalList,
        GroupList,
        CulledList,
        BranchList
    }

    /// <summary>
    /// The declared default is Long, value 1, but default(ReportType) is still Full, value 0,
    /// because DefaultValueAttribute does not change the zero value of an enum.
    /// </summary>
    [DefaultValue(ReportType.Long)]
    public enum ReportType
    {
        Full,
        Long,
        Short
    }

    /// <summary>
    /// Get is 0, so default(RequestMethod) is Get; Put 1, Post 2 and Delete 3 follow.
    /// </summary>
    public enum RequestMethod
    {
        Get,
        Put,
        Post,
        Delete
    }

    /// <summary>
    /// Open is 0, so default(RotaryBackGateState) is Open.
    /// </summary>
    public enum RotaryBackGateState
    {
        Open,
        Close
    }

    /// <summary>
    /// Number is both value 0 and the declared default.
    /// </summary>
    [DefaultValue(RowCountType.Number)]
    public enum RowCountType
    {
        Number,
        ExpectedCalving,
        FertilitySummary
    }

    /// <summary>
    /// Kg is 0 and pound is 1, so default(ScaleUnit) is Kg.
    /// </summary>
    public enum ScaleUnit
    {
        Kg,
        pound
    }

    /// <summary>
    /// Has the same member names and values as ScheduleTypeModel (Null 0, Single 1, Repeat 2,
    /// RepeatAnimals 3), so the two convert either by name or by integer.
    /// </summary>
    [DefaultValue(ScheduleType.Null)]
    public enum ScheduleType
    {
        Null,
        Single,
        Repeat,
        RepeatAnimals
    }

    /// <summary>
    /// EnumMember gives serializers that honor it the strings single, repeat and repeatAnimals;
    /// Null has no EnumMember value and is written under its own name.
    /// </summary>
    [DefaultValue(ScheduleTypeModel.Null)]
    public enum ScheduleTypeModel
    {
        Null,
        [EnumMember(Value = "single")]
        Single,
        [EnumMember(Value = "repeat")]
        Repeat,
        [EnumMember(Value = "repeatAnimals")]
        RepeatAnimals
    }

    /// <summary>
    /// Serializers that read EnumMember write these members as camel-case strings such as
    /// unidentifiedAnimals, while Null keeps its member name.
    /// </summary>
    [DefaultValue(SchedulerTaskType.Null)]
    public enum SchedulerTaskType
    {
        Null,
        [EnumMember(Value = "animals")]
        Animals,
        [EnumMember(Value = "groups")]
        Groups,
        [EnumMember(Value = "report")]
        Report,
        [EnumMember(Value = "unidentifiedAnimals")]
        UnidentifiedAnimals
    }

    public enum SearchType
    {
        Regular,
        Terminal
    }

    public enum SettingsType
    {
        Language,
        LedOperation,
        RegulatoryInformation,
        GroupsRoutineEvents,
        DataSharing,
        UserFarmRole,
        DialogTesterRunner,
        IpAddress
    }

    public enum ShiftTimeType
    {
        Past,
        Current,
        Future
    }

    /// <summary>
    /// Null 0 is the declared default; FinishingHealth is last at 11.
    /// </summary>
    [DefaultValue(SortingReportType.Null)]
    public enum SortingReportType
    {
        Null,
        AnestrusCows,
        IrregularHeats,
        Health,
        TagMaintenanceCalls,
        AnimalDistress,
        SuspectedForAbortion,
        AnimalsToInspect,
        AnimalsInHeat,
        Manual,
        PregnancyProbability,
        FinishingHealth
    }

    public enum SortingReportViewByOption
    {
        SortingReason,
        Group,
        AnimalNumber
    }

    /// <summary>
    /// ExtendedLog is 0, so default(SpecialApiLoggingType) is ExtendedLog rather than DoNotLog,
    /// which is 1.
    /// </summary>
    public enum SpecialApiLoggingType
    {
        ExtendedLog,
        DoNotLog,
        LimitedLog,
        LogRequestResponse
    }

    /// <summary>
    /// Non is 0, so default(SwipeDirection) means no direction; Up 1 through Left 4 follow.
    /// </summary>
    public enum SwipeDirection
    {
        Non,
        Up,
        Down,
        Right,
        Left
    }

    /// <summary>
    /// Basic is 0 and Bearer is 1, so default(TokenType) is Basic.
    /// </summary>
    public enum TokenType
    {
        Basic,
        Bearer
    }

    /// <summary>
    /// Info 0, Warn 1 and Error 2 rise in that order, so an integer comparison such as level &gt;=
    /// VerbosityLevel.Warn selects Warn and Error.
    /// </summary>
    public enum VerbosityLevel
    {
        Info,
        Warn,
        Error
    }

    public enum ViewMode
    {
        New,
        Edit
    }

    /// <summary>
    /// VersioningAttribute stores one of these values and compares attributes by it alone. Values
    /// follow declaration order from AboutViewModel 0, so inserting a member shifts every later
    /// value; NaN is the last member.
    /// </summary>
    public enum ViewModelType
    {
        AboutViewModel,
        LoginViewModel,
        AddCowViewModel,
        AddBranchViewModel,
        AddBullViewModel,
        AddMilkingPointPairViewModel,
        CreateGroupViewModel,
        BaseAddEntityViewModel,
        AnimalListViewModel,
        CulledListViewModel,
        GroupListViewModel,
        CowCardViewModel,
        CowChartViewModel,
        CowEventViewModel,
        EventWrapperViewModel,
        GroupRoutineNotesAddGroupsViewModel,
        GroupRoutineNoteViewModel,
        NotesListViewModel,
        GroupCardViewModel,
        GroupChartViewModel,
        GroupDetailsViewModel,
        GroupMembersViewModel,
        BaseChartViewModel,
        BaseEntityCardViewModel,
        BaseEntityMemberViewModel,
        CardsPresenterViewModel,
        BranchHeatStressSettingViewModel,
        BranchRuminationConsistencySettingViewModel,
        HealthChartSettingViewModel,
        HealthFinishingChartSettingViewModel,
        HeatChartSettingViewModel,
        DailyHeatStressSettingViewModel,
        FinishingDailyHeatStressSettingViewModel,
        RoutineHeatStressSettingViewModel,
        AnnotationWrapper,
        ChartSettingViewModel,
        ChartSetupViewModel,
        ResourcesViewModel,
        AssignRfIdTagActionViewModel,
        AssignRenrevelTagActionViewModel,
        ChangeRfIdTagActionViewModel,
        ChangeRenrevelTagActionViewModel,
        RemoveRfIdTagActionViewModel,
        RemoveRenrevelTagActionViewModel,
        AbortionActionViewModel,
        AbortionSameLactationActionViewModel,
        ActionBaseViewModel,
        BackgroundingStartActionViewModel,
        BreedingActionViewModel,
        CalvingActionViewModel,
        CastrationActionViewModel,
        ChangeGroupActionViewModel,
        CullingActionViewModel,
        DoNotBreedActionViewModel,
        DryOffActionViewModel,
        FinishingStartActionViewModel,
        GeneralEventActionViewModel,
        ManageSireListViewModel,
        NewBornActionViewModel,
        NewSireViewModel,
        SortAnimalActionViewModel,
        UnsortActionViewModel,
        WeaningActionViewModel,
        WeightingActionViewModel,
        ExpectedCalvingChartViewModel,
        ExpectedCalvingSettingViewModel,
        ExpectedCalvingViewModel,
        ConfirmationDialogViewModel,
        WebPageViewModel,
        YesNoDialogViewModel,
        GroupRoutineEventsCreateViewModel,
        GroupRoutineEventsListViewModel,
        KpiBrowserViewModel,
        LedAnimalReportViewModel,
        LedGroupReportViewModel,
        LedLightningReportViewModel,
        LedMiniCowCardViewModel,
        LedReasonReportViewModel,
        LedReportBaseViewModel,
        LedBlinkDurationViewModel,
        TurnOnLedViewModel,
        NfcViewModel,
        PropertyDateWrapper,
        PropertyImageWrapper,
        PropertyNumericWrapper,
        PropertySearchWrapper,
        PropertySelectWrapper,
        PropertyTextWrapper,
        PropertyWrapperBase,
        BreedingWindowDialogViewModel,
        BaseReportsViewModel,
        ReportRowViewModel,
        ReportsBrowserViewModel,
        ReportsBrowserWrapper,
        ReportsViewModel,
        DataSharingLogInViewModel,
        DialogTesterRunnerViewModel,
        LanguageSettingsViewModel,
        LedSettingsViewModel,
        MainSettingsViewModel,
        FilterDailogCheckListViewModel,
        FilterDailogDateTimeViewModel,
        FilterDailogNumericViewModel,
        FilterDailogSearchViewModel,
        BaseFilterDailogViewModel,
        FiltersViewModel,
        SortViewModel,
        AnalyticPresenterViewModel,
        BaseSetupViewModel,
        PsuedoLocalizationViewModel,
        SettingsViewModel,
        DirectIpSettingsViewModel,
        AnimalDialogViewModel,
        AnimalSortingReport,
        BaseSortingReport,
        GroupSortingReport,
        SortingReasonSortingReport,
        SortingReportFactory,
        SortingReportViewModel,
        ShiftDialogViewModel,
        SortingSchedulerViewModel,
        SortingTaskAddAnimalsViewModel,
        SortingTaskAddGroupsViewModel,
        SortingTaskDateViewModel,
        SortingTaskDaysViewModel,
        SortingTaskPenViewModel,
        SortingTaskRepeatEveryViewModel,
        SortingTaskSelectReportViewModel,
        SortingTaskShiftViewModel,
        SortingTaskTitleViewModel,
        StartViewModel,
        AnimalsSortingTaskViewModel,
        BaseAnimalsSortingTaskViewModel,
        BaseSortingTaskViewModel,
        GroupsSortingTaskViewModel,
        QuickSortViewModel,
        NewSortingTaskViewModel,
        QuickSortSortingTaskViewModel,
        ReportSortingTaskViewModel,
        UnidentifiedAnimalsSortingTaskViewModel,
        WandActionSelectViewModel,
        WandAssignEidTagViewModel,
        WandAssignFlexTagViewModel,
        WandAssignTagBaseViewModel,
        WandErrorDialogViewModel,
        WandMiniCowCardViewModel,
        WandResultItemDialogViewModel,
        WandResumeActionViewModel,
        WandScanningViewModel,
        WandUnsupportedActionViewModel,
        WandResultReportViewModel,
        DeleteDialogViewModel,
        WorkingListAddAnimalsViewModel,
        WorkingListAddReportViewModel,
        BlinkSelectorViewModel,
        LedTaskAddAnimalsViewModel,
        LedTaskAddGroupsViewModel,
        LedTaskRepeatDaysViewModel,
        LedTaskRepeatEveryViewModel,
        LedWorkingListCreateViewModel,
        LedWorkingListViewModel,
        MainWorkingListViewModel,
        WorkingListBeepsViewModel,
        WorkingListCreateViewModel,
        WorkingListMainViewModel,
        BaseReportListViewModel,
        BaseViewModel,
        DashboardViewModel,
        MainViewModel,
        SplashViewModel,
        MenuViewModel,
        CowDetailsViewModel,
        SortingReportViewByFilterModel,
        SecondaryMenuViewModel,
        ReplaceTagActionViewModel,
        NegativePregnancyTestActionViewModel,
        AlertToParlorActionViewModel,
        PositivePregnancyTestActionViewModel,
        HeatActionViewModel,
        AllMilkingPointsViewModel,
        MilkingPointViewModel,
        MilkingEffectivenessViewModel,
        SearchViewModel,
        NotPairedMilkingPointItemViewModel,
        PairedMilkingPointItemViewModel,
        MilkingEffectReasonHeaderViewModel,
        MilkingEffectReasonItemViewModel,
        MilkingEffectReasonViewModel,
        MilkingInWeightViewModel,
        MilkedCowViewModel,
        MilkingEntranceIdActionViewModel,
        PdfViewerViewModel,
        NaN
    }

    /// <summary>
    /// PairEidAndFlex is 0, so default(WandActionType) is PairEidAndFlex.
    /// </summary>
    public enum WandActionType
    {
        PairEidAndFlex,
        AssignFlex,
        WorkingList,
        AssignEid
    }

    /// <summary>
    /// Numbering starts at 1, so default(WandReadMode) is 0, which has no member;
    /// ReadEidAndRenrevel 1, ReadRenrevelOnly 2 and ReadEidOnly 3 follow.
    /// </summary>
    public enum WandReadMode
    {
        ReadEidAndRenrevel = 1,
        ReadRenrevelOnly = 2,
        ReadEidOnly = 3
    }

    /// <summary>
    /// Unknown is 0, so default(WandType) is Unknown.
    /// </summary>
    public enum WandType
    {
        Unknown,
        Allflex,
        Agrident
    }

    /// <summary>
    /// ReportAndAnimal is a third value, 2. WorkingListItemBasedOn has only Report and Animal, with
    /// the same values 0 and 1.
    /// </summary>
    public enum WorkingListBasedOn
    {
        Report,
        Animal,
        ReportAndAnimal
    }

    public enum WorkingListFilterType
    {
        CowsForAI,
        MarkedHealthIssue,
        ActiveDistress,
        UnassignedTags
    }

    public enum WorkingListItemBasedOn
    {
        Report,
        Animal
    }

    /// <summary>
    /// Led is 0, so default(WorkingListType) is Led.
    /// </summary>
    public enum WorkingListType
    {
        Led,
        Wand
    }
}
