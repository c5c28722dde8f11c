/*
 * An empty class whose constructor does nothing and which holds no state.
 */
using I2.Loc;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie
{
    public class LuckyWheelRewards
    {
        public LuckyWheelRewards()
        {
          
        }
    }
}
