/*
 * Secondary menu entry grouping child items; the list starts empty, not null.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Infra
{
	public class SecondaryMenuParentItem : MenuItemModelBase
	{
		#region Properties

		public List<SecondaryMenuChildItem> Children { get; set; } = new List<SecondaryMenuChildItem>();

		#endregion Properties
	}
}
