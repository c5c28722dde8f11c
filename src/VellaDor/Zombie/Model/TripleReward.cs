using VellaDor.Big;

namespace VellaDor.Zombie.Model
{
    /// <summary>
    /// What a flying zombie kill paid, handed to the triple-reward popup.
    /// </summary>
    public class TripleReward
    {
        public RewardType rewardType;
        public BigDouble rewardValue;

        public TripleReward(RewardType rewardType, BigDouble rewardValue)
        {
            this.rewardType = rewardType;
            this.rewardValue = rewardValue;
        }
    }
}
