using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using HiveMind1;


namespace Infection
{
    /// <summary>
    /// Defines the control system of the TCell and interacts with CellularUniverse and InputManager.
    /// </summary>
    class TCellControl
    {
        // Constants

        /// <summary>
        /// Radius must be equal to the radius of the user cell.
        /// </summary>
        public const float Radius = 50;

        /// <summary>
        /// The radial speed of the aiming vector.
        /// </summary>
        public const float AimingSpeed = 0.062831804f;

        /// <summary>
        /// The speed of the Projectiles launched from the user cell.
        /// </summary>
        public const float LaunchSpeed = 30;

        /// <summary>
        /// The maximum number of genes to increase limbs.
        /// </summary>
        public const int MaxLimbsGenes = 3;

        /// <summary>
        /// The maximum number of genes to increase speed.
        /// </summary>
        public const int MaxSpeedGenes = 4;

        /// <summary>
        /// The maximum number of genes to increase healing.
        /// </summary>
        public const int MaxHealingGenes = 4;

        /// <summary>
        /// The maximum number of genes to increase absorption.
        /// </summary>
        public const int MaxAbsorptionGenes = 4;

        // References

        /// <summary>
        /// Reference to the CellularUniverse, i.e. the game.
        /// </summary>
        public CellularUniverse CellularUniverse1;

        /// <summary>
        /// Reference to the TCell that the TCellControl controls.
        /// </summary>
        public Cell TCell;

        /// <summary>
        /// The aiming TCell vector, that points to the shooting direction.
        /// </summary>
        public Vector2 AimingVector;

        /// <summary>
        /// The edge of the TCell from which the Projectiles are shot.
        /// </summary>
        public Vector2 ShootingEdge;

        /// <summary>
        /// Reference from InputManager of the GamePadState.
        /// </summary>
        public GamePadState CurrentGamePadState;

        /// <summary>
        /// Indicates if the shooting key is pressed.
        /// </summary>
        public bool ShootKeyDown;

        /// <summary>
        /// Indicates if the limb key is pressed.
        /// </summary>
        public bool LimbKeyDown;

        /// <summary>
        /// Indicates if the TCell is currently grabbing a Cell.
        /// </summary>
        public bool GrabbingCell;

        /// <summary>
        /// Reference to the Cell that is currently grabbed by the TCell.
        /// </summary>
        public Cell CurrentGrabbingCell;

        /// <summary>
        /// The TCell's vector that points to the grabbingCell.
        /// </summary>
        public Vector2 GrabbingCellVector;

        /// <summary>
        /// The Cell move acceleration of the TCell.
        /// </summary>
        public static float TCellAcceleration = 0.3f;

        /// <summary>
        /// The maximum speed of the TCell.
        /// </summary>
        public static float MaxCellSpeed = 3.5f;

        /// <summary>
        /// The minimum speed of the TCell.
        /// </summary>
        public static float MinCellSpeed = 0.55f;

        /// <summary>
        /// The absorption condition.
        /// </summary>
        public static float Absorption = 8;

        /// <summary>
        /// The healing condition.
        /// </summary>
        public static float Healing = 0.25f;

        /// <summary>
        /// The number of links pointing out of the TCell.
        /// </summary>
        public static int LimbCount = 4;

        /// <summary>
        /// Holds the information of the saved game.
        /// For details look at CellularUniverse.
        /// </summary>
        public int[] GeneticEngineeringData;

        /// <summary>
        /// The angle of the TCell with relation to CellularCooperatingGroup1.
        /// </summary>
        public float GrabbingCellAngle;

        /// <summary>
        /// The storage file name for the genetic engeneering information.
        /// </summary>
        private string FileName = "GeneticEngineeringData.sav";

        /// <summary>
        /// The XMLSerializer object that converts data into XML.
        /// </summary>
        private XmlSerializer Serializer;

        /// <summary>
        /// The stream object that saves data into a file.
        /// </summary>
        private Stream DataStream;

        /// <summary>
        /// The storage device that loads the genetic engeneering.
        /// </summary>
        private StorageDevice Device;

        /// <summary>
        /// The IAsyncResult for the container.
        /// </summary>
        private IAsyncResult Result;

        /// <summary>
        /// The container for the file that is being loaded.
        /// </summary>
        private StorageContainer Container;

        /// <summary>
        /// The Thumb vector of the GamePad.
        /// </summary>
        private Vector2 ThumbVector;

        /// <summary>
        /// The real angle of the Thumb vector.
        /// </summary>
        private float ThumbRealAngle;

        /// <summary>
        /// The scalar of the Thumb vector.
        /// </summary>
        private float ThumbScalar;

        /// <summary>
        /// An auxiliar angle.
        /// </summary>
        private float Angle1;

        /// <summary>
        /// The turn direction of the aim: +1, -1, or 0 within one step of the stick.
        /// </summary>
        private int TurnDirection;

        // Constructor

        /// <summary>
        /// Constructor of TCellControl.
        /// </summary>
        public TCellControl(CellularUniverse CellularUniverse1)
        {
            this.CellularUniverse1 = CellularUniverse1;

            // Genetics
            GeneticEngineeringData = new int[5];
        }

        // Other methods

        /// <summary>
        /// Loads the genetics of the TCell.
        /// </summary>
        public void LoadGenetics()
        {
            // The storage device is owned by the InputManager, which is expected in the input manager slot.
            // If no device was chosen or it was unplugged, loading is skipped and
            // GeneticEngineeringData keeps its current values.
            Device = ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).Device;

            if(Device == null || !Device.IsConnected)
            { 
                return; 
            }

            // Open a storage container.
            Result = Device.BeginOpenContainer("InfectionStorage", null, null);

            // Wait for the WaitHandle to become signaled.
            Result.AsyncWaitHandle.WaitOne();

            // WaitOne above blocks the calling thread until the container opens, so this call does
            // not wait again.
            Container = Device.EndOpenContainer(Result);

            // Close the wait handle.
            Result.AsyncWaitHandle.Close();

            // If no save file exists, every gene count is reset to zero and the container is still
            // disposed.
            if (Container.FileExists(FileName))
            {
                // Open the file for loading.
                DataStream = Container.OpenFile(FileName, FileMode.Open);

                // The deserialized array replaces the existing one, so its length is whatever was
                // saved. UpdateTCellGenetics reads indices up to 4.
                GeneticEngineeringData = null;

                // Read the XML data from the stream and convert it to the object.
                Serializer = new XmlSerializer(typeof(int[]));
                GeneticEngineeringData = (int[])Serializer.Deserialize(DataStream);

                // Close the stream before disposing the container, so the file is released inside
                // an open container.
                DataStream.Close();
                Container.Dispose();
            }
            else
            {
                GeneticEngineeringData[0] = 0;
                GeneticEngineeringData[1] = 0;
                GeneticEngineeringData[2] = 0;
                GeneticEngineeringData[3] = 0;
                GeneticEngineeringData[4] = 0;

                Container.Dispose();
            }
        }
        
        /// <summary>
        /// Updates the genetics of the TCell.
        /// </summary>
        public void UpdateTCellGenetics()
        {
            // Each entry is a gene count. Index 1 is limbs, 2 is absorption, 3 is speed and 4 is
            // healing; index 0 is not read here. Example: with 2 speed genes out of MaxSpeedGenes
            // 4, acceleration is 0.3 + 0.2 * 2 / 4 = 0.4 and the maximum speed is 3.5 + 3.5 * 2 /
            // 4 = 5.25.
            LimbCount = 4 + GeneticEngineeringData[1];
            // The gene count is multiplied by a float first, so the division is done in float and
            // not in integer arithmetic.
            TCellAcceleration = 0.3f + 0.2f * GeneticEngineeringData[3] / MaxSpeedGenes;
            MaxCellSpeed = 3.5f + 3.5f * GeneticEngineeringData[3] / MaxSpeedGenes;
            Absorption = 8 + 6f * GeneticEngineeringData[2] / MaxAbsorptionGenes;
            // With 0 genes this gives 0.3, not the 0.25 set in the field's initializer, so calling
            // this method changes healing even when no genes are owned.
            Healing = 0.3f + 0.5f * GeneticEngineeringData[4] / MaxHealingGenes;
        }

        /// <summary>
        /// Saves the genetics of the TCell.
        /// </summary>
        public void SaveGenetics()
        {
            // Saving is skipped silently when the InputManager has no connected device.
            Device = ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).Device;

            if (Device == null || !Device.IsConnected)
            {
                return;
            }

            // Open a storage container.
            Result = Device.BeginOpenContainer("InfectionStorage", null, null);

            // Wait for the WaitHandle to become signaled.
            Result.AsyncWaitHandle.WaitOne();

            Container = Device.EndOpenContainer(Result);

            // Close the wait handle.
            Result.AsyncWaitHandle.Close();

            // Figure out if the data has already been saved.
            if (Container.FileExists(FileName))
            {
                // Any existing file is deleted first so CreateFile writes a fresh file and no old
                // XML is left behind.
                Container.DeleteFile(FileName);
            }

            // Open the file for saving.
            DataStream = Container.CreateFile(FileName);

            // Convert the object to XML data and put it in the stream.
            Serializer = new XmlSerializer(typeof(int[]));
            // The whole int[] is written as XML, and LoadGenetics reads it back with the same
            // type.
            Serializer.Serialize(DataStream, GeneticEngineeringData);

            DataStream.Close();
            Container.Dispose();
        }

        /// <summary>
        /// Manages the input from the GamePad for trying to control the direction of the TCell.
        /// </summary>
        public void ManageInput(GamePadState CurrentGamePadState)
        {
            this.CurrentGamePadState = CurrentGamePadState;

            #region Control the limbs
            // LimbKeyDown tracks the trigger from the previous frame. On the first frame the
            // trigger is held, the limbs reach out at once. While it stays held, they reach again
            // on about 1 frame in 10.
            if (CurrentGamePadState.IsButtonDown(Buttons.LeftTrigger))
            {
                if(!LimbKeyDown)
                {
                    // This is just an animation
                    TCell.GetClosestCells(6*TCell.Radius, TCell.LocalLimbNeighborhood.Count);
                    // Hard structural cells are removed from the candidates, so limbs never reach
                    // for them.
                    TCell.RemoveFromClosestCells(CellTypes.HARD_STRUCTURAL_CELL);
                    TCell.ReachClosestCells();
                }
                else if (CellularUniverse1.Randomness.Next(10) == 5)
                {
                    // This is just an animation
                    TCell.GetClosestCells(6*TCell.Radius, TCell.LocalLimbNeighborhood.Count);
                    TCell.RemoveFromClosestCells(CellTypes.HARD_STRUCTURAL_CELL);
                    TCell.ReachClosestCells();
                }

                LimbKeyDown = true;
            }
            else
            {
                // The limbs retract only on the frame the trigger is released, not on every frame
                // it stays up.
                if (LimbKeyDown)
                {
                    TCell.RetractMyLinks();
                    TCell.HoldLimbs();
                }

                LimbKeyDown = false;
            }
            #endregion

            #region Control the shooting and grabbing
            // The aim follows the cell's rotation. It is computed before grabbing and shooting
            // because both use it.
            AimingVector.X = (float)Math.Cos(TCell.RotationAngle);
            AimingVector.Y = (float)Math.Sin(TCell.RotationAngle);

            // ShootKeyDown is the right trigger's state on the previous frame. Held: a grabbed
            // cell is carried. Released: the grabbed cell is thrown. Newly pressed: the cell tries
            // to grab, and shoots if it cannot.
            if (ShootKeyDown)
            {
                if (CurrentGamePadState.IsButtonDown(Buttons.RightTrigger))
                {
                    ShootKeyDown = true;

                    if (GrabbingCell)
                    {
                        // A grabbed cell is pinned in front of the aim with its speed set to zero,
                        // 10 units past the two radii. If the grabbed cell has died, it is
                        // released instead.
                        if (CurrentGrabbingCell.Alive)
                        {
                            CurrentGrabbingCell.Speed.X = 0;
                            CurrentGrabbingCell.Speed.Y = 0;

                            // Grabbed Cell position = TCell position + DistanceFromCell * AimingVector
                            CurrentGrabbingCell.Position.X = TCell.Position.X + (TCell.Radius + CurrentGrabbingCell.Radius + 10) * AimingVector.X;
                            CurrentGrabbingCell.Position.Y = TCell.Position.Y + (TCell.Radius + CurrentGrabbingCell.Radius + 10) * AimingVector.Y;
                        }
                        else
                        {
                            TCell.LocalCellularNeighborhood.Remove(CurrentGrabbingCell);

                            GrabbingCell = false;
                            CurrentGrabbingCell = null;
                        }
                    }
                }
                else
                {
                    ShootKeyDown = false;

                    if (GrabbingCell)
                    {
                        // On release, the grabbed cell is thrown along the aim at LaunchSpeed, 30
                        // units per frame.
                        CurrentGrabbingCell.Speed.X = LaunchSpeed * AimingVector.X;
                        CurrentGrabbingCell.Speed.Y = LaunchSpeed * AimingVector.Y;

                        TCell.LocalCellularNeighborhood.Remove(CurrentGrabbingCell);

                        GrabbingCell = false;
                        CurrentGrabbingCell = null;
                    }
                }
            }
            else
            {
                if (CurrentGamePadState.IsButtonDown(Buttons.RightTrigger))
                {
                    ShootKeyDown = true;

                    // Try to grab cell first
                    TCell.GetClosestCells(3 * TCell.Radius, 6);

                    // Try grabbing first
                    foreach (Cell CurrentCell in TCell.ClosestCellsList)
                    {
                        GrabbingCellVector.X = CurrentCell.Position.X - TCell.Position.X;
                        GrabbingCellVector.Y = CurrentCell.Position.Y - TCell.Position.Y;

                        GrabbingCellAngle = Transformations.GetRealAngle(GrabbingCellVector.X, GrabbingCellVector.Y);

                        // A cell is grabbed only if it lies within 0.5 rad of the aim, measured
                        // the short way round, so a cell just across the 0/2π seam is matched.
                        if (Math.Min(Math.Abs(TCell.RotationAngle - GrabbingCellAngle), 6.28318f - Math.Abs(TCell.RotationAngle - GrabbingCellAngle)) < 0.5f)
                        {
                            CellularUniverse1.SoundGenerator1.GenerateGrabbingSound();

                            ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).Vibrate(10, 0.4f);

                            // Only the first matching cell among the 6 closest, within 3 radii, is
                            // grabbed.
                            TCell.LocalCellularNeighborhood.Add(CurrentCell);

                            CurrentGrabbingCell = CurrentCell;
                            GrabbingCell = true;

                            break;
                        }
                    }

                    if (!GrabbingCell) // if it didn't grab, then shoot
                    {
                        ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).Vibrate(10, 0.3f);
                        Shoot();
                    }
                }
                else
                {
                ShootKeyDown = false;
                }
            }
            #endregion

            #region Control the movement direction
            // Thrust is added only while speed is under MaxCellSpeed. Speed can still overshoot
            // the cap by one step of acceleration.
            if (TCell.Speed.Length() < MaxCellSpeed)
            {
                TCell.Speed.X += TCellAcceleration * CurrentGamePadState.ThumbSticks.Left.X;
                TCell.Speed.Y += TCellAcceleration * CurrentGamePadState.ThumbSticks.Left.Y;
            }

            // Only change the rotation if the player wants to
            if (CurrentGamePadState.ThumbSticks.Right.X != 0 || CurrentGamePadState.ThumbSticks.Right.Y != 0)
            {
                ThumbVector.X = CurrentGamePadState.ThumbSticks.Right.X;
                ThumbVector.Y = CurrentGamePadState.ThumbSticks.Right.Y;

                ThumbRealAngle = Transformations.GetRealAngle(ThumbVector);
                ThumbScalar = ThumbVector.Length();

                // TurnDirection: +1 turns toward a larger angle, -1 toward a smaller
                // one, and 0 means the aim is within one step of the stick. A gap over π flips the
                // direction so the cell turns the shorter way. Example: 0.1 against 6.0 gives
                // -5.9, which first gives +1 and then flips to -1, so the cell turns through 0.
                Angle1 = TCell.RotationAngle - ThumbRealAngle;

                if (Angle1 < -AimingSpeed)
                {
                    TurnDirection = 1;
                }
                else if (Angle1 > AimingSpeed)
                {
                    TurnDirection = -1;
                }
                else
                {
                    TurnDirection = 0;
                }

                if (Math.Abs(Angle1) > 3.14159f)
                {
                    TurnDirection *= -1;
                }

                if (TurnDirection == 0)
                {
                    TCell.RotationAngle = ThumbRealAngle;
                }
                else
                {
                    // The turn rate scales with how far the stick is pushed. At full tilt it is
                    // AimingSpeed, about π/50 rad per frame.
                    TCell.RotationAngle += ThumbScalar * TurnDirection * AimingSpeed;
                }
            }

            // The angle is kept in [0, 2π). A single correction is enough because each step is at
            // most AimingSpeed.
            if (TCell.RotationAngle > 6.28318f)
            {
                TCell.RotationAngle -= 6.28318f;
            }
            else if (TCell.RotationAngle < 0)
            {
                TCell.RotationAngle += 6.28318f;
            }
            #endregion
        }

        /// <summary>
        /// Shoots a new antibody.
        /// </summary>
        public void Shoot()
        {
            // Shots start 1.5 radii from the centre along the aim, outside the cell's own body.
            ShootingEdge.X = TCell.Position.X + 1.5f * TCell.Radius * AimingVector.X;
            ShootingEdge.Y = TCell.Position.Y + 1.5f * TCell.Radius * AimingVector.Y;

            // Generate new antibody
            CellularUniverse1.ProjectileGenerator1.GenerateProjectile(ProjectileTypes.ANTIBODY, ShootingEdge, AimingVector);
        }
    }
}
