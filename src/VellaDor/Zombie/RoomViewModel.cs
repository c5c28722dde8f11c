/*
 * Pairs a RoomView with its IRoomData model. IRoomViewModel is a class, not an interface, and its
 * two auto-properties are private, so RoomViewModel's public view and model are separate
 * properties.
 */
using VellaDor.Zombie.UI;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Big;

namespace VellaDor.Zombie
{
    public class RoomViewModel: IRoomViewModel
    {
        public RoomViewModel()
        {

        }

        public RoomView view
        {
            get; set;
        }

        public IRoomData model{ get; set; }

    }

    public class IRoomViewModel
    {
        public IRoomViewModel ()
        {
        } 


        //  For encapsulation
        RoomView view { get; set; }

        IRoomData model{ get; set; }
    }
}
