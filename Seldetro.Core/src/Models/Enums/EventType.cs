/*
 * Gives each kind of animal event a fixed integer, counted from zero in declaration order with no
 * explicit values, so a stored or sent number maps back correctly only while the member order
 * stays as it is.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    /// <summary>
    /// Unknown is zero and the default. Near-duplicates such as Breeding and Insemination or
    /// ChangeGroup and TransferGroup are distinct values; inserting a member renumbers every later
    /// one.
    /// </summary>
    [DefaultValue(Unknown)]
    public enum EventType
    {
        Unknown,
        Abortion,
        Calving,
        DryOff,
        Heat,
        NegativePregnancyTest,
        PositivePregnancyTest,
        Birth,
        Culling,
        AlertToParlor,
        ReplaceTag,
        General,
        Distress,
        SystemHealth,
        Milestone,
        BeginNoHeat,
        BeginOpenNoHeat,
        CowEndRestPeriod,
        EndColostrum,
        HeiferEndRestPeriod,
        EditCowProperties,
        DisqualifiedByBreeder,
        BodyScoring,
        Scoring,
        Weight,
        WalkOnScale,
        Veterinary,
        MilkedOutsideHerGroup,
        /// <summary>
        /// EnterHerd is 28 and HerdEntry is 29, so a value of 29 never reads as EnterHerd.
        /// </summary>
        EnterHerd,
        HerdEntry,
        Insemination,
        Breeding,
        PreventInsemination,
        DoNotBreed,
        HeatBySystem,
        SystemHeat,
        TransferGroup,
        ChangeGroup,
        PregnancyTermination,
        AbortionSameLactation,
        /// <summary>
        /// Abortion (1), AbortionSameLactation (39) and AbortionNewLactation (40) are three
        /// separate values.
        /// </summary>
        AbortionNewLactation,
        ChangeRenrevelTag,
        ChangeRfIdTag,
        RemoveRenrevelTag,
        RemoveRfIdTag,
        TagSoftwareUpdate,
        Newborns,
        AssignRenrevelTag,
        AssignRfIdTag,
        SortAnimal,
        User,
        Weaning,
        WeanedCalf,
        Unsort,
        EditAnimalDetails,
        AutomaticNaturalBreeding,
        /// <summary>
        /// ServicesAndAbortion is last, at 56, so a member appended after it takes 57 without
        /// shifting any existing value.
        /// </summary>
        ServicesAndAbortion
    }
}
