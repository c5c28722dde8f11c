/*
 * Simple data holder pairing a toolbox name with a rate.
 */
using strange.extensions.dispatcher.eventdispatcher.api;

namespace VellaDor.Zombie
{
    public class GetOneToolBox
    {
        public string name;
        public float rate;
    }
}
