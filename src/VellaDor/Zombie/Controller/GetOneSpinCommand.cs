/*
 * Runs an empty Execute, so it has no effect.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace VellaDor.Zombie.Controller
{
    public class GetOneSpinCommand : Command
    {
        public override void Execute()
        {

        }
    }
}
