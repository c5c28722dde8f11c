/*
 * Holds only the OK button that the success mediator wires to quit the application.
 */
using VellaDor.Zombie.Service.Server;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class ProgressSyncSuccessPopupView : View
    {
        public tk2dUIItem btnOK;

        public ProgressSyncSuccessPopupView() : base()
        {
        }
    }
}
