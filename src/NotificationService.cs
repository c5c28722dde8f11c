/// <summary>
/// Schedules the game's reminders as local notifications on the device.
/// </summary>
public class NotificationService : INotificationService
{
	public void ShowMessage(int id, string message, string title, long delay, bool repeate)
	{
		LocalNotification.Send(id, delay, title, message, repeate);
	}

	public void CancelMessage(int id)
	{
		LocalNotification.Cancel(id);
	}

	public void CancelAllMessage()
	{
		LocalNotification.CancelAll();
	}
}
