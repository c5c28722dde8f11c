using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.Common
{
}
