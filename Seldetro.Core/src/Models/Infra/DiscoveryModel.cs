/*
 * Result of discovering a farm device; only the farm id and device name go to JSON, while the IP
 * and discovery time stay local.
 */
using Newtonsoft.Json;
using System;

namespace Seldetro.Core.Models.Infra
{
	public class DiscoveryModel
	{
		[JsonProperty(PropertyName = "farmId")]
		public string FarmId { get; set; }

		[JsonProperty(PropertyName = "renrevelDevice")]
		public string RENREVELDevice { get; set; }

		[JsonIgnore]
		public string IP { get; set; }

		[JsonIgnore]
		public DateTime LastDiscovery { get; set; }

		/// <summary>
		/// True once more than one minute of local time has passed since LastDiscovery; a never-set
		/// LastDiscovery always gives true.
		/// </summary>
		public bool UseReverseProxy()
		{
			if (DateTime.Now.Subtract(LastDiscovery).TotalMinutes > 1)
			{
				return true;
			}
			return false;
		}
	}
}
