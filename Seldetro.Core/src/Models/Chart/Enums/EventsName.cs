/*
 * Event names with implicit values from Null (0) to None (54), where Null and None are separate
 * members. Null is the zero default, which the DefaultValue attribute also records.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Chart.Enums
{
    /// <summary>
    /// Numbering follows declaration order, so inserting or reordering a member changes the value
    /// of every member after it.
    /// </summary>
    [DefaultValue(Null)]
    public enum EventsName
    {
        Null,
        CalvingEvent,
        AbortionEvent,
        InseminationEvent,
        DryOffEvent,
        RenrevelTagReplacementEvent,
        TagReplacementEvent,
        PregnancyCheckEvent,
        DistressEvent,
        SystemHeatEvent,
        SystemHealthEvent,
        ChangeGroupEvent,
        TagSwUpdateEvent,
        GeneralEvent,
        WeaningEvent,
        WeanedCalf,
        WeaningCalfEvent,
        WeanedCalfEvent,
        AutomaticNaturalBreedingEvent,
        EditCowProperties,
        DisqualifiedByBreeder,
        BodyScoring,
        Scoring,
        Weight,
        WalkOnScale,
        Veterinary,
        Breeding,
        PositivePregnancyCheck,
        NegativePregnancyCheck,
        Calving,
        Abortion,
        AbortionSameLactation,
        DryOff,
        Heat,
        SystemHeat,
        Milestone,
        ReplaceTag,
        Culling,
        DoNotBreed,
        ChangeGroup,
        AlertToParlor,
        Birth,
        HerdEntry,
        Distress,
        SystemHealth,
        MilkedOutsideHerGroup,
        TagSoftwareUpdate,
        General,
        EnterHerd,
        HeatBySystem,
        Insemination,
        PreventInsemination,
        TransferGroup,
        PregnancyTermination,
        None
    }
}
