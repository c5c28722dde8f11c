/*
 * Records which game buttons are unlocked and persists them through SaveGame under one fixed key:
 * Load returns the saved copy if that key exists, otherwise a fresh all-locked instance, and Save
 * writes the current flags back.
 */
using System;
using VellaDor.Zombie;
using VellaDor.Zombie.Controller;

namespace VellaDor.Zombie.Model
{
    [Serializable]
    public class ButtonEnableData
    {
        public bool coffeeTimeButton;
        public bool levelUpButton;
        public bool addFriendsButton;
        public bool luckyWheelButton;
        public bool upgradeButton;
        public bool goButton;
        public bool fogAwayButton;
        public ButtonEnableData()
        {
            coffeeTimeButton = false;
            levelUpButton = false;
            addFriendsButton = false;
            luckyWheelButton = false;
            upgradeButton = false;
            goButton = false;
            fogAwayButton = false;
        }

        /// <summary>
        /// Sets every flag; the change is kept only after Save is called.
        /// </summary>
        public void UnlockAllButton()
        {
            coffeeTimeButton = true;
            levelUpButton = true;
            addFriendsButton = true;
            luckyWheelButton = true;
            upgradeButton = true;
            goButton = true;
            fogAwayButton = true;
        }
        
        public static  ButtonEnableData Load()
        {
            if(SaveGame.Instance.Exists(SaveGameKeyManager.BUTTON_ENABLE))
                return SaveGame.Instance.Load<ButtonEnableData>(SaveGameKeyManager.BUTTON_ENABLE);
            // Nothing is saved on this path, so a new instance stays unsaved until Save runs.
            return new ButtonEnableData();
        }

        public void Save()
        {
            SaveGame.Instance.Save(this, SaveGameKeyManager.BUTTON_ENABLE);
        }
        
    }
}
