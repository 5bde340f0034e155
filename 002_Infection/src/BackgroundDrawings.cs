/*
 * Draws background entities as close-up rectangles, passing each background's texture and its cell
 * and deep percentages to the base drawing model with a white tint.
 */
using HiveMind1;

namespace Infection {
    class BackgroundDrawings : EntityDrawingModel {
        Background Background1;

        public BackgroundDrawings() : base((int)Cellular_Universe_Entities.BACKGROUNDS, DrawingTypes.CLOSEUP_RECTANGLE) {
        }

        protected override void GetDrawingProperties(Entity CurrentEntity) {
            Background1 = (Background)CurrentEntity;
            base.SetDrawingProperties(Background1.Texture, Background1.CellPercentage, Background1.DeepPercentage, Microsoft.Xna.Framework.Color.White);
        }
    }
}
