/*
 * Success is 0, so an unset status reads as Success, not Pending.
 */
namespace Seldetro.Core.Models.Enums
{
	public enum DataSharingSignInStatus
	{
		Success,
		Failed,
		Pending,
		Timeout		
	}
}
