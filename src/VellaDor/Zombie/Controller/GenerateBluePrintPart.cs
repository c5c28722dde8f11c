/*
 * Runs an empty Execute, so it has no effect.
 */
using strange.extensions.command.impl;

namespace Vellador.Zombie.Controller
{
    public class GenerateBluePrintPart : Command
    {
        public override void Execute()
        {

        }
    }
}
