/*
 * Turns a zombie level number into a display name built from localized prefix and base-name keys
 * held in LevelNameData's two lists.
 */
using System.Text;
using System.Collections.Generic;       

namespace VellaDor.Zombie.Model
{
	public class LvlName{
		public LvlName(){}
		public string FirstName {get;set;}
		public string NName {get;set;}
	}
	public class LevelNameData{
		
		public LevelNameData(){}
		public List<string> LvlPrefix {get;set;}
		public List<LvlName> LvlName {get;set;}

        /// <summary>
        /// Builds the localized display name for the given zombie level
        /// from the level prefixes and names.
        /// </summary>
        public string ConvertToRealName(int level)
        {
            StringBuilder sb = new StringBuilder(40);
            // Levels under 10 all use LvlName[0]; level must be at least 1, since lower values
            // give a negative list index.
            if (level < 10)
            {
              
                if (level == 1)
                {
                    return I2.Loc.ScriptLocalization.Get(LvlName[0].FirstName);
                }
                else
                {
                    // Levels 2 to 7 read LvlPrefix[level-2] and levels 8 and 9 read
                    // LvlPrefix[level-1], so level 7 uses index 5, level 8 uses index 7, and index
                    // 6 is skipped below 10.
                    int prefixOffset = level < 8 ? 2 : 1;
                    return sb.Append(I2.Loc.ScriptLocalization.Get(LvlPrefix[level - prefixOffset])).Append(" ").Append(I2.Loc.ScriptLocalization.Get(LvlName[0].NName)).ToString();
                }
            }
            else if (level >= 100)
            {
               // Returned as is, without localization.
               return "Overflow Z";
            }

            int remainder = level % 10;
            int divide = level / 10;

           
            // Levels 10 to 99 split into tens and units: 30 gives LvlName[3].FirstName alone,
            // while 23 gives LvlPrefix[2], a space, then LvlName[2].NName.
            if (remainder == 0)
            {
                return I2.Loc.ScriptLocalization.Get(LvlName[divide].FirstName);

            }

            return sb.Append(I2.Loc.ScriptLocalization.Get(LvlPrefix[remainder - 1])).Append(" ").Append(I2.Loc.ScriptLocalization.Get(LvlName[divide].NName)).ToString();

        }
	}
}
