/*
 * The game's Google Play achievements handler, made when the game starts (InitSignalManagerCommand takes it).
 * The game reports no Google Play achievement, so it has nothing to handle.
 */
namespace VellaDor.Zombie.Service
{
    public class GoogleAchievementHandler
    {
    }
}
