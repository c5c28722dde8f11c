/// <summary>
/// Contract for scheduling messages by integer id, with a delay and a repeat flag, and for
/// cancelling one or all of them.
/// </summary>
public interface INotificationService
{
	void ShowMessage(int id, string message, string title, long delay, bool repeate);
	void CancelMessage(int id);
	void CancelAllMessage();
}
