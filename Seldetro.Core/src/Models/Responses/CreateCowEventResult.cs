/*
 * Holds the result of creating a cow event: the new event id, a success flag, and validation
 * failures, each given by an error type.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Enums.Error;

namespace Seldetro.Core.Models.Responses
{
    public class CreateCowEventResult
    {
        public EventValidationResult Result { get; set; }
    }

    public class EventValidationResult
    {
       public int EventId { get; set; }
       public bool Succeeded { get; set; }
       public List<ValidationError> Failures   { get; set; }
    }

    public class ValidationError
    {
        public ErrorTypes Key { get; set; }
    }
}
