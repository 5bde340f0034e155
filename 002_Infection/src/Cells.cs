/*
 * Entity family for cells. It builds each new Cell from a property array read as a Vector2
 * position, a float and a texture, in that order; other types or another order fail at the casts.
 */
using HiveMind1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Infection {
    class Cells : EntityFamily {

        public Cells(int EntityFamilyName, int EntityFamilySize) : base(EntityFamilyName, EntityFamilySize) {

        }

        protected override Entity CreateEntity(params object[] Properties) {
            return new Cell(EntityFamilyName, (Vector2)Properties[0], (float)Properties[1], (Texture2D)Properties[2]);
        }
    }
}
