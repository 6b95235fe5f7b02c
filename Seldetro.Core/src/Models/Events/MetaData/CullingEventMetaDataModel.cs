/*
 * Culling event metadata listing culling reasons as DynamicLocalizationModelValueId entries.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Events.MetaData
{
	public class CullingEventMetaDataModel : BaseMetadataModel
	{
		public	List<DynamicLocalizationModelValueId> CullingReasons { get; set; }
	}
}
