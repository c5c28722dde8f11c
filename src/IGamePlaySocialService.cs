/// <summary>
/// Contract for showing achievement and leaderboard screens and for reporting achievement unlocks
/// and progress steps.
/// </summary>
public interface IGamePlaySocialService
{
	void ShowAchievement ();
	void ShowLeaderboad();
	void UnlockAchievement(string achievementID);
	void IncrementAchievement(string achievemntID, int nextStep);
}
