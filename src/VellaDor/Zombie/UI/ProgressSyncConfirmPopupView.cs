using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Asks once more before the chosen progress (cloud or device) is kept: yes goes on, no goes back to the choice.
    /// </summary>
    public class ProgressSyncConfirmPopupView : View
    {
        public tk2dUIItem btnYes;
        public tk2dUIItem btnNo;
    }
}
