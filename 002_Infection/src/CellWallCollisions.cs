/*
 * Keeps every active cell inside the game space, a rectangle centred on the origin. For each cell,
 * each axis is tested against half the game space minus the cell's radius. On a breach the cell is
 * moved back two units inside that limit and the speed component on that axis is reversed. For
 * traveling and mover healthy cells, the matching component of their behavior's current direction
 * is reversed as well.
 */
using DynamicalEnvironment;
using HiveMind1;
using Microsoft.Xna.Framework;

namespace Infection {
    class CellWallCollisions : UnaryCollisionModel {
        Cell Cell1;

        public CellWallCollisions() : base((int)Cellular_Universe_Entities.CELLS) {
        }

        public override void ManageCollisions() {
            if (EntityFamily1Reference.ActiveEntitiesCount == 0) {
                return;
            }
            for (int i = 0; i < EntityFamily1Reference.ActiveEntitiesCount; i++) {
                Cell1 = (Cell)EntityFamily1Reference.ActiveEntitiesList[i];
                if (Cell1.Position.X > (((CellularUniverse)CurrentUniverse).GameSpace.X) / 2 - Cell1.Radius) {
                    // The extra 2 units place the cell strictly inside the limit, so the same test
                    // does not fire again next frame. Example: GameSpace.X 2000 and radius 30 give
                    // a limit of 970, and the cell is placed at 968.
                    Cell1.Position.X = (((CellularUniverse)CurrentUniverse).GameSpace.X) / 2 - Cell1.Radius - 2;
                    Cell1.Speed.X *= -1;
                    // Only these two cell types have their behavior cast and its direction
                    // flipped; every other type gets only the speed reversal.
                    if (Cell1.CellType == CellTypes.TRAVELING_HEALTHY_CELL) {
                        ((TravelingCellBehavior)Cell1.CellularBehavior1).CurrentDirection.X *= -1;
                    } else if (Cell1.CellType == CellTypes.MOVER_HEALTHY_CELL) {
                        ((MoverCellBehavior)Cell1.CellularBehavior1).CurrentDirection.X *= -1;
                    }
                } else if (Cell1.Position.X < -(((CellularUniverse)CurrentUniverse).GameSpace.X) / 2 + Cell1.Radius) {
                    Cell1.Position.X = -(((CellularUniverse)CurrentUniverse).GameSpace.X) / 2 + Cell1.Radius + 2;
                    Cell1.Speed.X *= -1;
                    if (Cell1.CellType == CellTypes.TRAVELING_HEALTHY_CELL) {
                        ((TravelingCellBehavior)Cell1.CellularBehavior1).CurrentDirection.X *= -1;
                    } else if (Cell1.CellType == CellTypes.MOVER_HEALTHY_CELL) {
                        ((MoverCellBehavior)Cell1.CellularBehavior1).CurrentDirection.X *= -1;
                    }
                }
                // The Y axis is checked independently of X, so a cell past a corner is pushed back
                // on both axes in the same pass.
                if (Cell1.Position.Y > (((CellularUniverse)CurrentUniverse).GameSpace.Y) / 2 - Cell1.Radius) {
                    Cell1.Position.Y = (((CellularUniverse)CurrentUniverse).GameSpace.Y) / 2 - Cell1.Radius - 2;
                    Cell1.Speed.Y *= -1;
                    if (Cell1.CellType == CellTypes.TRAVELING_HEALTHY_CELL) {
                        ((TravelingCellBehavior)Cell1.CellularBehavior1).CurrentDirection.Y *= -1;
                    } else if (Cell1.CellType == CellTypes.MOVER_HEALTHY_CELL) {
                        ((MoverCellBehavior)Cell1.CellularBehavior1).CurrentDirection.Y *= -1;
                    }
                } else if (Cell1.Position.Y < -(((CellularUniverse)CurrentUniverse).GameSpace.Y) / 2 + Cell1.Radius) {
                    Cell1.Position.Y = -(((CellularUniverse)CurrentUniverse).GameSpace.Y) / 2 + Cell1.Radius + 2;
                    Cell1.Speed.Y *= -1;
                    if (Cell1.CellType == CellTypes.TRAVELING_HEALTHY_CELL) {
                        ((TravelingCellBehavior)Cell1.CellularBehavior1).CurrentDirection.Y *= -1;
                    } else if (Cell1.CellType == CellTypes.MOVER_HEALTHY_CELL) {
                        ((MoverCellBehavior)Cell1.CellularBehavior1).CurrentDirection.Y *= -1;
                    }
                }
            }
        }
    }
}
