/*
 * Groups string lists for one parlor under five abnormal milking categories: manual, dump,
 * prevent, blood and drop.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Terminal.MilkingEffectiveness
{
    public class AbnormalMilkingModel
    {
        public int ParlorId { get; set; }
        public List<string> Manual { get; set; }
        public List<string> Dump { get; set; }
        public List<string> Prevent { get; set; }
        public List<string> Blood { get; set; }
        public List<string> Drop { get; set; }
    }
}
