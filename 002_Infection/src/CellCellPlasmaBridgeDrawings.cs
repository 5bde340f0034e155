/*
 * Turns a CellCellPlasmaBridge entity into rotated-rectangle drawing data. For each entity it
 * stores the entity cast as a bridge, the texture's midpoint as the pivot, and an angle from the
 * bridge's Slope. It hands these to SetDrawingProperties before the base pass runs.
 */
using HiveMind1;
using Microsoft.Xna.Framework;

namespace Infection
{
    class CellCellPlasmaBridgeDrawings : EntityDrawingModel
    {
        // Properties
        private CellCellPlasmaBridge CellCellPlasmaBridge1;

        private Vector2 Origin;
        private float RealAngle;

        // Constructor
        public CellCellPlasmaBridgeDrawings()
            : base((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES, DrawingTypes.ROTATED_RECTANGLE)
        {
        }

        // Methods
        protected override void GetDrawingProperties(Entity CurrentEntity)
        {
            // The cast throws InvalidCastException if an entity of another type is passed in.
            this.CellCellPlasmaBridge1 = (CellCellPlasmaBridge)CurrentEntity;

            // The pivot is the texture's midpoint, so rotation turns about the bridge's centre. A
            // 64×16 texture gives the origin (32, 8).
            this.Origin.X = CellCellPlasmaBridge1.PlasmaBridgeTexture.Width / 2.0f;
            this.Origin.Y = CellCellPlasmaBridge1.PlasmaBridgeTexture.Height / 2.0f;

            // The rotation comes from the bridge's Slope through Transformations.GetRealAngle.
            this.RealAngle = Transformations.GetRealAngle(CellCellPlasmaBridge1.Slope); 

            this.SetDrawingProperties(
                this.CellCellPlasmaBridge1.PlasmaBridgeTexture,
                this.CellCellPlasmaBridge1.Center,
                this.CellCellPlasmaBridge1.Width,
                this.CellCellPlasmaBridge1.Lenght,
                this.Origin,
                this.RealAngle);

            // The base call runs after the properties are set, so it sees this entity's values.
            base.GetDrawingProperties(CurrentEntity);
        }
    }
}
