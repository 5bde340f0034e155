#region Using Directives

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;

#endregion

namespace Infection
{
    #if WINDOWS || XBOX
	class LevelGenerator
    {
		
		#region Properties

        public CellularUniverse CellularUniverse1;

        public int MaxHealthyCells;
        public int TotalInfectedCells;
        public int TotalHealthyCells;
        public int TotalViralBombs;
        public int TotalViralCapsules;

        public bool LevelFinished;

        public Levels CurrentLevel;

        public float[] LevelsData;

        private string FileName = "LevelsData.sav";

        private XmlSerializer Serializer;
        private Stream DataStream;

        private StorageDevice Device;
        private IAsyncResult Result;
        private StorageContainer Container;

		#endregion
		
		#region Constructors

        public LevelGenerator(CellularUniverse CellularUniverse1)
        {
            this.CellularUniverse1 = CellularUniverse1;
            LevelsData = new float[15];
        }
		
		#endregion

        #region Public Methods

        public void LoadLevels()
        {
            Device = ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).Device;

            if (Device == null || !Device.IsConnected) return;

            Result = Device.BeginOpenContainer("InfectionStorage", null, null);

            Result.AsyncWaitHandle.WaitOne();

            Container = Device.EndOpenContainer(Result);

            Result.AsyncWaitHandle.Close();

            if (!Container.FileExists(FileName))
            {
                LevelsData[0] = 0;

                LevelsData[1] = -1;
                LevelsData[2] = -1;
                LevelsData[3] = -1;
                LevelsData[4] = -1;
                LevelsData[5] = -1;
                LevelsData[6] = -1;
                LevelsData[7] = -1;
                LevelsData[8] = -1;
                LevelsData[9] = -1;
                LevelsData[10] = -1;
                LevelsData[11] = -1;
                LevelsData[12] = -1;
                LevelsData[13] = -1;
                LevelsData[14] = -1;

                Container.Dispose();

                return;
            }

            DataStream = Container.OpenFile(FileName, FileMode.Open);

            LevelsData = null;

            Serializer = new XmlSerializer(typeof(float[]));

            LevelsData = (float[])Serializer.Deserialize(DataStream);

            DataStream.Close();

            Container.Dispose();         
        }

        public void StartLevel()
        {

            ((CameraManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.CAMERA_MANAGER]).IsActive = true;
            ((CameraManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.CAMERA_MANAGER]).IsVisible = true;
            
            ((ParticleGeneratorManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.PARTICLE_GENERATOR_MANAGER]).IsActive = true;
            ((ParticleGeneratorManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.PARTICLE_GENERATOR_MANAGER]).IsVisible = true;
            
            CellularUniverse1.CurrentProcessSpace.IsActive = true;
            CellularUniverse1.CurrentEntitySpace.IsVisible = true;

            LevelFinished = false;
        }

        public void PauseLevel()
        {
            ((CameraManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.CAMERA_MANAGER]).IsActive = false;
            ((CameraManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.CAMERA_MANAGER]).IsVisible = false;
            
            ((ParticleGeneratorManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.PARTICLE_GENERATOR_MANAGER]).IsActive = false;
            ((ParticleGeneratorManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.PARTICLE_GENERATOR_MANAGER]).IsVisible = false;
            
            CellularUniverse1.CurrentProcessSpace.IsActive = false;
            CellularUniverse1.CurrentEntitySpace.IsVisible = false;
        }        
        
        public void LoadLevel(Levels Level)
        {
            CellularUniverse1.CurrentProcessSpace.Reset();
            CellularUniverse1.CurrentEntitySpace.Reset();
            
            CellularUniverse1.CellGenerator1.GenerateTCell();
            CellularUniverse1.LimbGenerator1.GenerateTCellLimbs(TCellControl.LimbCount);
            CellularUniverse1.BackgroundGenerator1.GenerateBackground(Level);
            CellularUniverse1.BackgroundGenerator1.GenerateStructure(Level);

            switch (Level)
            {
                case Levels.LEVEL1:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.BROWNIAN_HEALTHY_CELL, 55);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TRAVELING_HEALTHY_CELL, 30);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 10);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.ACCUMULATOR_HEALTHY_CELL, 5);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_A_BOMB_INFECTED_CELL, 6);                    
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 6;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL1;
                    break;

                case Levels.LEVEL2:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.BROWNIAN_HEALTHY_CELL, 40);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TRAVELING_HEALTHY_CELL, 10);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 10);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CLUSTER_HEALTHY_CELL, 40);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_A_BOMB_INFECTED_CELL, 8);                                        
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 8;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL2;
                    break;

                case Levels.LEVEL3:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.BROWNIAN_HEALTHY_CELL, 30);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TRAVELING_HEALTHY_CELL, 10);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 35);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CLUSTER_HEALTHY_CELL, 20);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.MOVER_HEALTHY_CELL, 5);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_B_BOMB_INFECTED_CELL, 6);                    
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 6;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL3;
                    break;

                case Levels.LEVEL4:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.BROWNIAN_HEALTHY_CELL, 50);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TRAVELING_HEALTHY_CELL, 20);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 20);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.ACCUMULATOR_HEALTHY_CELL, 10);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_B_BOMB_INFECTED_CELL, 8);                    
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 8;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL4;
                    break;

                case Levels.LEVEL5:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.BROWNIAN_HEALTHY_CELL, 30);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TRAVELING_HEALTHY_CELL, 10);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 40);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CLUSTER_HEALTHY_CELL, 10);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.ACCUMULATOR_HEALTHY_CELL, 5);                                        
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.MOVER_HEALTHY_CELL, 5);                                        
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_C_BOMB_INFECTED_CELL, 6);                    
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 6;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL5;
                    break;

                case Levels.LEVEL6:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.BROWNIAN_HEALTHY_CELL, 25);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TRAVELING_HEALTHY_CELL, 10);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 20);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CLUSTER_HEALTHY_CELL, 30);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.ACCUMULATOR_HEALTHY_CELL, 10);                                        
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.MOVER_HEALTHY_CELL, 5);                                                            
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_C_BOMB_INFECTED_CELL, 8); 
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 8;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL6;
                    break;

                case Levels.LEVEL7:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.BROWNIAN_HEALTHY_CELL, 35);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TRAVELING_HEALTHY_CELL, 23);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 38);                                        
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.MOVER_HEALTHY_CELL, 4);                                                                                
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_E_BOMB_INFECTED_CELL, 7);                    
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 7;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL7;
                    break;

                case Levels.LEVEL8:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.BROWNIAN_HEALTHY_CELL, 30);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TRAVELING_HEALTHY_CELL, 13);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 23);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CLUSTER_HEALTHY_CELL, 30);                                        
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.ACCUMULATOR_HEALTHY_CELL, 4);                                                                                
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_E_BOMB_INFECTED_CELL, 8);                    
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 8;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL8;
                    break;

                case Levels.LEVEL9:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.BROWNIAN_HEALTHY_CELL, 60);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TRAVELING_HEALTHY_CELL, 10);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 20);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.ACCUMULATOR_HEALTHY_CELL, 10);                                                            
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_F_BOMB_INFECTED_CELL, 8);                                        
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 8;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL9;
                    break;

                case Levels.LEVEL10:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.BROWNIAN_HEALTHY_CELL, 48);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TRAVELING_HEALTHY_CELL, 20);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 20);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CLUSTER_HEALTHY_CELL, 10);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.MOVER_HEALTHY_CELL, 2);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_F_BOMB_INFECTED_CELL, 6);                    
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 6;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL10;
                    break;

                case Levels.LEVEL11:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.BROWNIAN_HEALTHY_CELL, 20);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TRAVELING_HEALTHY_CELL, 50);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 10);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CLUSTER_HEALTHY_CELL, 16);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.MOVER_HEALTHY_CELL, 4);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_A_BOMB_INFECTED_CELL, 5);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_C_BOMB_INFECTED_CELL, 5);                    
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 10;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL11;
                    break;

                case Levels.LEVEL12:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.BROWNIAN_HEALTHY_CELL, 30);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 16);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TRAVELING_HEALTHY_CELL, 50);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.MOVER_HEALTHY_CELL, 4);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_B_BOMB_INFECTED_CELL, 5);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_F_BOMB_INFECTED_CELL, 5);                    
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 10;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL12;
                    break;

                case Levels.LEVEL13:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.BROWNIAN_HEALTHY_CELL, 20);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 50);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.ACCUMULATOR_HEALTHY_CELL, 24);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.MOVER_HEALTHY_CELL, 6);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_A_BOMB_INFECTED_CELL, 5);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_B_BOMB_INFECTED_CELL, 7);                    
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 12;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL13;
                    break;

                case Levels.LEVEL14:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CONFINED_HEALTHY_CELL, 80);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.MOVER_HEALTHY_CELL, 20);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_C_BOMB_INFECTED_CELL, 6);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_F_BOMB_INFECTED_CELL, 6);                    
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 12;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL14;
                    break;

                case Levels.LEVEL15:
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TRAVELING_HEALTHY_CELL, 30);
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.CLUSTER_HEALTHY_CELL, 70);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_B_BOMB_INFECTED_CELL, 7);                    
                    CellularUniverse1.CellGenerator1.GenerateIndependentCells(CellTypes.TYPE_C_BOMB_INFECTED_CELL, 7);                    
                    MaxHealthyCells = 100;
                    TotalInfectedCells = 0;
                    TotalHealthyCells = 100;
                    TotalViralBombs = 14;
                    TotalViralCapsules = 0;
                    CurrentLevel = Levels.LEVEL15;
                    break;
            }
        }

        public void EndLevel()
        {
            ((CameraManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.CAMERA_MANAGER]).IsActive = false;
            ((CameraManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.CAMERA_MANAGER]).IsVisible = false;
            
            ((ParticleGeneratorManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.PARTICLE_GENERATOR_MANAGER]).IsActive = false;
            ((ParticleGeneratorManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.PARTICLE_GENERATOR_MANAGER]).IsVisible = false;

            CellularUniverse1.CurrentProcessSpace.IsActive = false;
            CellularUniverse1.CurrentEntitySpace.IsVisible = false;

            CellularUniverse1.CurrentProcessSpace.Reset();
            CellularUniverse1.CurrentEntitySpace.Reset();
        }

        public void SaveLevels(float Evaluation)
        {
            TCellControl TCellControl1 = ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCellControl1;

            if ((int)CurrentLevel < (int)Levels.LEVEL15 && LevelsData[(int)CurrentLevel + 1] == -1)
            {
                LevelsData[(int)CurrentLevel + 1] = 0;
                LevelFinished = true;
                TCellControl1.GeneticEngineeringData[0]++;
            }
            else if (CurrentLevel == Levels.LEVEL15 && LevelsData[(int)CurrentLevel] == 0) 
            {
                LevelFinished = true;
                TCellControl1.GeneticEngineeringData[0]++;
            }

            if (Evaluation > LevelsData[(int)CurrentLevel])
            {
                LevelsData[(int)CurrentLevel] = Evaluation;
            }

            Device = ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).Device;

            if (Device == null || !Device.IsConnected ) return;

            Result = Device.BeginOpenContainer("InfectionStorage", null, null);

            Result.AsyncWaitHandle.WaitOne();

            Container = Device.EndOpenContainer(Result);

            Result.AsyncWaitHandle.Close();

            if (Container.FileExists(FileName))
            {
                Container.DeleteFile(FileName);
            }

            DataStream = Container.CreateFile(FileName);

            Serializer = new XmlSerializer(typeof(float[]));

            Serializer.Serialize(DataStream, LevelsData);

            DataStream.Close();

            Container.Dispose();
        }

        #endregion
	}
    #endif
}
