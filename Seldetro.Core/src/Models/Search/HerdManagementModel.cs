/*
 * Wraps a herd mode: an integration flag, a device type and a list of herd names.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Search
{
    public class HerdManagementModel
    {
        public HerdManagementMode Mode { get; set; }

        public class HerdManagementMode
        {
            public bool IsIntegration { get; set; }
            public string DeviceType { get; set; }
            public List<string> Herds { get; set; }
        }
    }

}
