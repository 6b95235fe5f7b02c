/*
 * Data objects describing a flyout panel: a direction fixed at construction, display texts and
 * colours, and a close callback. The confirmation variant adds an OK label and action.
 */
using System;

namespace Seldetro.Core.Infra.Flyout
{
	public class FlyoutData
	{
		public FlyoutData(FlyoutDirection direction) {
			FlyoutDirection = direction;
		}

		/// <summary>
		/// Only the constructor sets the direction.
		/// </summary>
		public FlyoutDirection FlyoutDirection { get; private set; }
		public string Icon { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
		public string CloseText { get; set; }
		public string BackgroundColor { get; set; }
		public string TextColor { get; set; }
		public Action CloseAction { get; set; }
	}

    public class FlyoutConfirmationData : FlyoutData
    {
        public FlyoutConfirmationData(FlyoutDirection direction) : base(direction)
        {
        }

        public string OkText { get; set; }
        public Action OkAction { get; set; }
    }
}
