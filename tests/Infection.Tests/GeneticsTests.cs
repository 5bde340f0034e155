/*
 * Drives the genetics screen and the save files through the shared game. The first test moves
 * points from the pool at index 0 into the coefficient entries and implements them, then checks
 * the static T cell values, the written file and the next level's limbs. The second writes both
 * files, wipes the in-memory copies and lets the start-up storage step read them back.
 */
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Infection.Tests
{
    [Collection("Game")]
    public class GeneticsTests
    {
        private readonly GameFixture Fixture;

        public GeneticsTests(GameFixture Fixture)
        {
            this.Fixture = Fixture;
            // xUnit builds a new instance for each test, so every test here starts from the main
            // menu, whatever the previous test left.
            Fixture.ReachMainMenu();
        }

        /// <summary>
        /// Sets the row directly and hands one press and one release to the menu code, with no
        /// frame run.
        /// </summary>
        private void Choose(int Row, Buttons Button)
        {
            Fixture.Control.ArrowSelection = Row;
            Fixture.Press(Button);
        }

        [Fact]
        public void PointsMoveToCoefficientsAndImplementingSavesAndAppliesThem()
        {
            TCellControl TCellControl1 = Fixture.TCellControl;
            TCellControl1.GeneticEngineeringData = new int[] { 3, 0, 0, 0, 0 };
            Fixture.Control.CurrentGameState = GameStates.GENETIC_ENGINEERING;

            // Row r moves one point from index 0 to index r + 1. Two presses on row 0 turn
            // {3,0,0,0,0} into {1,2,0,0,0}, B moves one point back, and rows 3 and 2 then fill
            // indices 4 and 3.
            Choose(0, Buttons.A);
            Choose(0, Buttons.A);
            Assert.Equal(new[] { 1, 2, 0, 0, 0 }, TCellControl1.GeneticEngineeringData);
            Choose(0, Buttons.B);
            Assert.Equal(new[] { 2, 1, 0, 0, 0 }, TCellControl1.GeneticEngineeringData);
            Choose(3, Buttons.A);
            Choose(2, Buttons.A);
            Assert.Equal(new[] { 0, 1, 0, 1, 1 }, TCellControl1.GeneticEngineeringData);
            // An empty pool gives nothing more.
            Choose(1, Buttons.A);
            Assert.Equal(new[] { 0, 1, 0, 1, 1 }, TCellControl1.GeneticEngineeringData);
            Fixture.Frames(1);

            string SaveFile = Path.Combine(Fixture.SaveFolder, "InfectionStorage", "GeneticEngineeringData.sav");
            // Deleted first, so the contents checked below can only come from the implementing
            // press.
            File.Delete(SaveFile);
            Choose(4, Buttons.A);
            Assert.Equal(GameStates.LEVEL_SELECTION, Fixture.Control.CurrentGameState);
            Assert.Equal(5, TCellControl.LimbCount);
            Assert.Equal(0.35f, TCellControl.TCellAcceleration, 4);
            Assert.Equal(4.375f, TCellControl.MaxCellSpeed, 4);
            Assert.Equal(8f, TCellControl.Absorption, 4);
            Assert.Equal(0.425f, TCellControl.Healing, 4);
            Assert.Contains("<int>1</int>", File.ReadAllText(SaveFile));

            // The next level's T cell has the new limb count.
            Fixture.StartLevel(Levels.LEVEL1);
            Fixture.Frames(1);
            Assert.Equal(5, TCellControl1.TCell.LocalLimbNeighborhood.Count);
        }

        [Fact]
        public void SavedLevelsAndGeneticsComeBackAfterARestart()
        {
            float[] Levels1 = { 87.5f, 0, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
            int[] Genetics = { 1, 2, 0, 1, 0 };
            Fixture.Levels.LevelsData = (float[])Levels1.Clone();
            Fixture.Levels.CurrentLevel = Levels.LEVEL1;
            // The check after the reload expects Levels1 unchanged, so this score of 50 must not
            // replace the stored 87.5.
            Fixture.Levels.SaveLevels(50f);
            Fixture.TCellControl.GeneticEngineeringData = (int[])Genetics.Clone();
            Fixture.TCellControl.SaveGenetics();

            // A restart starts from nothing and loads both files at the storage step.
            Fixture.Levels.LevelsData = new float[15];
            Fixture.TCellControl.GeneticEngineeringData = new int[5];
            TCellControl.LimbCount = 4;
            // With the flag cleared, the start-up chain runs its storage step again within three
            // frames, and that step loads both files.
            Fixture.Input.HasStorageDevice = false;
            Fixture.Frames(3);

            Assert.True(Fixture.Input.HasStorageDevice);
            Assert.Equal(Levels1, Fixture.Levels.LevelsData);
            Assert.Equal(Genetics, Fixture.TCellControl.GeneticEngineeringData);
            Assert.Equal(6, TCellControl.LimbCount);
        }
    }
}
