using System.IO;
using Quadaza.ObjectSystem;
using Xunit;
using FlowerState = Quadaza.FlowerField.FlowerField.FlowerState;

namespace Quadaza.Tests
{
    public class SaveGameStorageTests
    {
        [Fact]
        public void AFileNotFlaggedTrueGivesOnlyTheFlagAndTwoWaterFrames()
        {
            File.WriteAllLines("savegame.txt", new[] { "False", "4", "11", "300" });
            SaveGameStorage.SaveInfo info = new SaveGameStorage().LoadGame();
            Assert.False(info.LoadOrNot);
            Assert.Equal(4, info.WaterFrame1);
            Assert.Equal(11, info.WaterFrame2);
            Assert.Equal(0, info.Cur_Health);
        }

        [Theory]
        [InlineData(Tree.TreeState.Healthy, FlowerState.Healthy)]
        [InlineData(Tree.TreeState.Burning, FlowerState.Burning)]
        [InlineData(Tree.TreeState.Burned, FlowerState.Burned)]
        [InlineData(Tree.TreeState.CoolingDown, FlowerState.BurnedOut)]
        public void ASaveReadsBackInTheSameOrder(Tree.TreeState treeState, FlowerState flowerState)
        {
            SaveGameStorage.SaveInfo saved = new SaveGameStorage.SaveInfo
            {
                LoadOrNot = true, Cur_Health = 250.5f, Cur_Mana = 4000, Cur_Thermal = 12,
                Lych_PositionX = 1234.25f, Lych_PositionY = 600, m_TreeState = treeState,
                m_FlowerState = flowerState, WaterFrame1 = 7, WaterFrame2 = 14
            };
            SaveGameStorage storage = new SaveGameStorage();
            storage.SaveGame(saved);
            Assert.Equal(saved, storage.LoadGame());
        }
    }
}
