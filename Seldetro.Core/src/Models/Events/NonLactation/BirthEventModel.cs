/*
 * Birth event with no fields beyond the inherited non-lactation ones.
 */
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Events.NonLactation
{
    public class BirthEventModel : NonLactationEventModel
    {

    }
}
