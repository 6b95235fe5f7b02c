/*
 * Messenger message announcing a new milking point pair. It carries the parlor id and the pair id,
 * both copied in by the constructor.
 */
using MvvmCross.Plugin.Messenger;

namespace Seldetro.Core.Messages
{
    public class AddNewMilkingPointPairMessage : MvxMessage
    {
        /// <summary>Parlor Id</summary>
        public int ParlorId { get; set; }

        /// <summary>Milking Point Pair Id</summary>
        public int MilkingPointPairId { get; set; }

        public AddNewMilkingPointPairMessage(object sender, int parlorId, int milkingPointPairId) : base(sender)
        {
            ParlorId = parlorId;
            MilkingPointPairId = milkingPointPairId;
        }
    }
}
