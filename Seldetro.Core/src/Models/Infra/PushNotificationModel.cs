/*
 * Content of a push notification: title, message, alert and notification types, and an optional
 * cow or group id.
 */
namespace Seldetro.Core.Models.Infra
{
	using Seldetro.Core.Enums;

	public class PushNotificationModel
	{
		public string Title { get; set; }

		public string Message { get; set; }

		public long? CowId { get; set; }

		public long? GroupId { get; set; }

		public PushNotificationAlertType PushAlertType { get; set; }

		public PushNotificationType NotificationType { get; set; }
	}
}
