/*
 * Describes one event action offered for an entity: the asynchronous delegate to run, its label
 * and icon, the view model type, and context such as the entity's type, name, id and a serialised
 * event model.
 */
using System;
using System.Threading.Tasks;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events;

namespace Seldetro.Core.Models.Cows
{
    public class EventActionModel
    {
        /// <summary>
        /// Stays null until assigned, so callers must check it before invoking.
        /// </summary>
        public Func<Task> EventAction { get; set; }

        public string EventName { get; set; }

        public ViewModelType ViewModelType { get; set; }

        public string IconName { get; set; }

        public AvailableEventsModel AvailableEvents { get; set; }

        public EventActionContext ActionContext { get; set; }

        public string EntityName { get; set; }

        public int EntityId { get; set; }

        public string EventModelJson { get; set; }

        public EntityTypes EntityType { get; set; }

        public bool IsDateHidden { get; set; }
    }
}
