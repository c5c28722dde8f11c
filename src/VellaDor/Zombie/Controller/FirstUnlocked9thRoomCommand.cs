/*
 * Runs an empty Execute, so the command changes no state and dispatches nothing.
 */
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using strange.extensions.command.impl;

namespace VellaDor.Zombie.Controller
{
    public class FirstUnlocked9thRoomCommand : Command
    {
        public override void Execute()
        {

        }
    }
}
