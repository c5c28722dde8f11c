using Newtonsoft.Json;
using VellaDor.Zombie.Model.BluePrint;
using Xunit;

namespace Game.Tests
{
    public class BluePrintConfigTests
    {
        [Fact]
        public void ReadsDropRatesAndLeavesTheCumulativeListsToCode()
        {
            var json = "{\"DuplicatedPartGPSBonus\":0.5,\"Config\":[{\"RoomID\":2,\"DropRate\":0.25,\"PartDropRate\":[0.5,0.5],\"PartDropRateCummulative\":[9]}],\"RoomDropRateCummulative\":[9]}";
            var config = JsonConvert.DeserializeObject<BluePrintConfig>(json);
            Assert.Equal(0.5f, config.DuplicatedPartGPSBonus);
            Assert.Equal(2, config.Config[0].RoomID);
            Assert.Equal(new[] { 0.5f, 0.5f }, config.Config[0].PartDropRate);
            Assert.Null(config.Config[0].PartDropRateCummulative);
            Assert.Null(config.RoomDropRateCummulative);
        }
    }
}
