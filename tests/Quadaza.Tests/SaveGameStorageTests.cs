/*
 * Round-trips SaveInfo values through SaveGameStorage, which writes and reads the shared
 * savegame.txt. The tests compare whole SaveInfo values, so every field has to read back as saved.
 */
using System.IO;
using Quadaza.ObjectSystem;
using Xunit;
using FlowerState = Quadaza.FlowerField.FlowerField.FlowerState;

namespace Quadaza.Tests
{
    public class SaveGameStorageTests
    {
        [Fact]
        public void AFileNotFlaggedTrueGivesOnlyTheFlag()
        {
            SaveGameStorage storage = new SaveGameStorage();
            storage.SaveGame(new SaveGameStorage.SaveInfo { Cur_Health = 250.5f, WaterFrame1 = 7, WaterFrame2 = 14 });
            // A save with LoadOrNot false loads as a default SaveInfo, so the health and water
            // frames written here do not come back.
            Assert.Equal(new SaveGameStorage.SaveInfo(), storage.LoadGame());
        }

        /// <summary>
        /// Saves and loads each listed tree and flower state once; the fractional health and x
        /// check that floats keep their fractions.
        /// </summary>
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
