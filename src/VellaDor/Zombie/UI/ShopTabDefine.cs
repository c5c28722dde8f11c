/*
 * Byte-backed shop tab ids from BuyDiamond 0 to ToolBox 5, so a tab's value follows its position
 * in the list.
 */
using VellaDor.Zombie.Common;
using UnityEngine;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Tutorial;
using System.Xml.Serialization;
namespace VellaDor.Zombie.UI
{
    public enum ShopTabDefine : byte
    {
        BuyDiamond = 0,
        Settings,
        GasUpgrade,
        DiamondUpgrade,
        SurvivorUpgrade,
        ToolBox       
    }

}
