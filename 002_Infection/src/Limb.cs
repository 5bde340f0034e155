/*
 * A dynamical circle placed at a given position. It carries movement speed and two reach values,
 * plus references to its cell, plasma bridge, behavior and cell-limb link. Destroying it clears
 * those references before the base teardown.
 */
using DynamicalEnvironment;
using Microsoft.Xna.Framework;

namespace Infection {
    class Limb : DynamicalCircle {

        public float MovementSpeed;
        public float SearchingReach;
        public float ReachingReach;
        public Cell Cell1;
        public CellLimbPlasmaBridge CellLimbPlasmaBridge1;
        public LimbBehavior LimbBehavior1;
        public CellLimbLink CellLimbLink1;

        public Limb(int EntityFamilyName, Vector2 Position) : base(EntityFamilyName) {
            this.Position = Position;
        }

        public override void DestroyEntity() {
            Cell1 = null;
            CellLimbPlasmaBridge1 = null;
            LimbBehavior1 = null;
            CellLimbLink1 = null;
            base.DestroyEntity();
        }
    }
}
