/*
 * Blueprint drop settings read with Newtonsoft.Json: per-room drop rates and part drop rates, plus
 * a bonus for duplicated parts. The cumulative lists are JsonIgnore, so JSON never reads or writes
 * them and they stay null until code fills them; ToString then prints them as null.
 */
using System.Collections.Generic;

namespace VellaDor.Zombie.Model.BluePrint
{
     public class Config
    {
        public Config()
        {
        }

        public int RoomID { get; set; }
        public float DropRate  { get; set; }
        public List<float> PartDropRate  { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public List<float> PartDropRateCummulative  { get; set; }

        public override string ToString()
        {
            return string.Format("[Config: RoomID={0}, DropRate={1}, PartDropRate={2}, PartDropRateCummulative={3}]", RoomID, DropRate, Newtonsoft.Json.JsonConvert.SerializeObject(PartDropRate), Newtonsoft.Json.JsonConvert.SerializeObject(PartDropRateCummulative));
        }

    }
    
    public class BluePrintConfig
    {
        public BluePrintConfig ()
        {
        }

        public float DuplicatedPartGPSBonus { get; set; }
        public List<Config> Config { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public List<float> RoomDropRateCummulative { get; set; }

        public override string ToString()
        {
            return string.Format("[BluePrintConfig: DuplicatedPartGPSBonus={0}, Config={1}, RoomDropRateCummulative={2}]", DuplicatedPartGPSBonus, Newtonsoft.Json.JsonConvert.SerializeObject(Config), Newtonsoft.Json.JsonConvert.SerializeObject(RoomDropRateCummulative));
        }
    }
}
