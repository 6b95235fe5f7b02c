/*
 * Two stages, with Stage1 as 0 and the default and Stage2 as 1.
 */
namespace Seldetro.Core.Models.Enums
{
    public enum WizardStage
    {
        Stage1,
        Stage2
    }
}
