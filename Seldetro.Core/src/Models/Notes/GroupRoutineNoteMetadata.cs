using System.Collections.Generic;

namespace Seldetro.Core.Models.Notes
{
    /// <summary>
    /// Common routines offered as note title suggestions.
    /// </summary>
    public class GroupRoutineNoteMetadata
    {
        public List<CommonRoutineModel> CommonRoutines { get; set; }
    }
}
