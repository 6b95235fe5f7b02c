/*
 * Data shape for a group branch whose id, name and number may each be absent.
 */
using Seldetro.Core.Interfaces;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.GrouupBranch
{
	public class GroupBranchFinishing
	{
		public int? Id { get; set; }

        public string GroupBranchName { get; set; }

        public int? GroupBranchNumber { get; set; }
	}
}
