/*
 * Makes the view follow the player's T cell. Each update reads the T cell's position from the
 * input manager and copies it into the drawing coordinate center. Each axis is copied only while
 * that coordinate lies strictly inside half the camera space on either side of zero.
 */
using HiveMind1;
using Microsoft.Xna.Framework;

namespace Infection {
    class CameraManager : Manager {
        Vector2 TCellPosition;

        public CameraManager() : base((int)Cellular_Universe_Managers.CAMERA_MANAGER) {
        }

        public override void Reset() {
            base.Reset();
        }

        public override void Update() {
            // The input manager slot is expected to hold the InputManager that owns the T cell.
            TCellPosition.X = ((InputManager)Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCell.Position.X;
            TCellPosition.Y = ((InputManager)Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).TCell.Position.Y;
            // Example: with CameraSpace.X of 1000 the center tracks X only while X is in (-500,
            // 500); outside that range it keeps its last value, so the view stops at the edge.
            if (TCellPosition.X < ((CellularUniverse)CurrentUniverse).CameraSpace.X / 2 && TCellPosition.X > -((CellularUniverse)CurrentUniverse).CameraSpace.X / 2) {
                CurrentUniverse.Drawings.CoordinateCenter.X = TCellPosition.X;
            }
            if (TCellPosition.Y < ((CellularUniverse)CurrentUniverse).CameraSpace.Y / 2 && TCellPosition.Y > -((CellularUniverse)CurrentUniverse).CameraSpace.Y / 2) {
                CurrentUniverse.Drawings.CoordinateCenter.Y = TCellPosition.Y;
            }
            base.Update();
        }

        public override void Draw() {
            base.Draw();
        }

        public override void Destroy() {
            base.Destroy();
        }
    }
}
