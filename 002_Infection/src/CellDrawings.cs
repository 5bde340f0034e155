using HiveMind1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Infection
{
    /// <summary>
    /// Specializes EntityDrawingModel for Cells.
    /// </summary>
    class CellDrawings : EntityDrawingModel
    {
        // References

        /// <summary>
        /// Reference to the Cell that the drawing will represent.
        /// </summary>
        private Cell Cell1;

        /// <summary>
        /// The TCell's spritebatch origin.
        /// </summary>
        private Vector2 Origin;

        // Constructor

        /// <summary>
        /// Constructor of CellDrawings.
        /// </summary>
        public CellDrawings() : base((int)Cellular_Universe_Entities.CELLS, DrawingTypes.FIXED_RECTANGLE) { }

        // Other methods 

        /// <summary>
        /// Specializes the method GetDrawingProperties for Cell.
        /// </summary>
        protected override void GetDrawingProperties(Entity CurrentEntity)
        {
            Cell1 = (Cell)CurrentEntity;

            if (Cell1.CellType == CellTypes.USER_CONTROLLED_TCELL)
            {
                // The user's TCell is drawn taller than wide, 2 by 2.6 radii. Its origin sits
                // 1.6/2.6 of the way down the texture so that it rotates around the body centre.
                this.DrawingType = DrawingTypes.ROTATED_RECTANGLE;

                Origin.X = Cell1.CellTexture.Width / 2f;
                Origin.Y = Cell1.CellTexture.Height * 1.6f / 2.6f;

                SetDrawingProperties(Cell1.CellTexture, Cell1.Position, 2 * Cell1.Radius, 2.6f * Cell1.Radius,Origin, Cell1.RotationAngle);
                DrawingColor = Color.White;
            }
            else
            {
                DrawingType = DrawingTypes.FIXED_RECTANGLE;

                SetDrawingProperties(Cell1.CellTexture, Cell1.Position, 2 * Cell1.Radius, 2*Cell1.Radius, Color.White);
                // Health is cast to byte to tint the cell grey, so it is expected to be in 0–255.
                // Values outside that range wrap.
                DrawingColor.R = (byte)Cell1.Health;
                DrawingColor.G = (byte)Cell1.Health;
                DrawingColor.B = (byte)Cell1.Health;
            }
        }
    }
}
