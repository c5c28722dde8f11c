/*
 * Read-write room metadata: an id, a name and description, a default loading time, a BigDouble
 * purchase price and per-level profit, and a float Facebook friend bonus.
 */
using System;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model.BluePrint;
using Newtonsoft.Json;
using strange.extensions.context.api;
using VellaDor.Zombie.Model;
using VellaDor.Big;
using VellaDor.Utils;

namespace VellaDor.Zombie
{
    public interface IRoomInfo
    {
        /// <summary>
        /// Index start at 1
        /// </summary>
        int InId                  { get; set; }
        string Name               { get; set; }
        string Description        { get; set; }
        float DefaultLoadingTime  { get; set; }
        BigDouble PurchasePrice   { get; set; }
        BigDouble ProfitPerLevel  { get; set; }
        float FacebookFriendBonus { get; set; }
    }

}
