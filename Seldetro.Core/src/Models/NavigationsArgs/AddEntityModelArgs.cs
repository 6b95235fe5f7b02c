using Seldetro.Core.Models.Enums;

namespace Seldetro.Core.Models.NavigationsArgs
{
    /// <summary>
    /// What an add-entity screen creates or edits. EntityId is null when a new entity is added.
    /// </summary>
    public class AddEntityModelArgs
    {
        public AddEntityModelArgs(EntityTypes entityType, bool isFinishingEnity = false)
        {
            EntityType = entityType;
            IsFinishingEnity = isFinishingEnity;
        }

        public AddEntityModelArgs(int entityId, EntityTypes entityType, bool isFinishingEnity)
            : this(entityType, isFinishingEnity)
        {
            EntityId = entityId;
        }

        public int? EntityId { get; }

        public EntityTypes EntityType { get; }

        public bool IsFinishingEnity { get; }
    }
}
