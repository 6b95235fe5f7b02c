/*
 * General event metadata listing the available GeneralEventTypeModel types.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Events.MetaData
{
	public class GeneralMetaDataModel
	{
		public List<GeneralEventTypeModel> Types { get; set; }
    }
}
