using System.Collections.Generic;
using Seldetro.Core.Infra.Attributes;

namespace Seldetro.Core.Models.Events.Lactation
{
    public class CalvingEventModel : LactationEventModel
    {
        public CalvingEventModel()
        {
        }

        /// <summary>
        /// The group the cow will be moved to after the event
        /// </summary>
        public int? DestinationGroup { get; set; }
        /// <summary>
        /// Chosen calving ease value, taken from a selectable list.
        /// </summary>
        public SelectableItemModel CalvingEase { get; set; }

        /// <summary>
        /// The current lactation number of the Cow. IFN0026
        /// </summary>
        public int OldLactationNumber { get; set; }

        /// <summary>
        /// The new lactation number of the Cow. IFN0026
        /// </summary>
        [DispalyEvent("EventList_DaysNewLactationNumber", IsDefault = true)]
        public int NewLactationNumber { get; set; }

        private List<NewbornsModel> _newborns;
                /// <summary>
                /// Assigning null stores an empty list, so the value read back here is never null
                /// after a set; before any set it is null.
                /// </summary>
                public List<NewbornsModel> Newborns
        {
            get => Newborns1;
            set => Newborns1 = value ?? new List<NewbornsModel>();
        }

        /// <summary>
        /// Raw backing accessor; unlike Newborns, it stores null exactly as given.
        /// </summary>
        public List<NewbornsModel> Newborns1
        {
            get => _newborns;
            set => _newborns = value;
        }
    }
}
