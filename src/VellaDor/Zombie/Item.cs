namespace VellaDor.Zombie
{
    /// <summary>
    /// Shop item definition; bonuses apply to a single room.
    /// </summary>
    public class Item
    {
        public string Name;

        public string Description;

        public double Price;

        public PaymentType PaymentType;

        /// <summary>
        /// An increment number that we add to the production speed for a particular floor/room. 
        /// </summary>
        public float ProductionBonus;

        /// <summary>
        /// A number that we decrease the loading time for a particular room
        /// </summary>
        public float LoadingTimeBonus;

        /// <summary>
        /// Is this item a auto collect production item? true = Yes, false = No.
        /// </summary>

        public bool AutoCollectProduction;
        /// <summary>
        /// Is this item display a rate icon item? true = Yes, false = No.
        /// </summary>
        public bool RateDisplay;

        public float TapProductionBonus;

        public float TapLoadingTimeBonus;


    }
}
