using HiveMind1;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Infection
{
    /// <summary>
    /// Specializes EntityFamily for CellCellPlasmaBridges.
    /// </summary>
    class CellCellPlasmaBridges : EntityFamily
    {
        // Constructor

        /// <summary>
        /// Constructor of CellCellPlasmaBridges.
        /// </summary>
        public CellCellPlasmaBridges(int EntityFamilyName,int EntityFamilySize) : base(EntityFamilyName,EntityFamilySize) { }

        // Other methods

        /// <summary>
        /// Specializes the CreateEntity method for CellCellPlasmaBridges.
        /// </summary>
        /// <returns>The specialized Entity.</returns>
        protected override Entity CreateEntity(params object[] Properties)
        {
            // Properties must arrive in this order and with these types: float, Vector2, Vector2,
            // Texture2D. Any other order fails the cast at runtime.
            return new CellCellPlasmaBridge(this.EntityFamilyName,(float)Properties[0],(Vector2)Properties[1],(Vector2)Properties[2],(Texture2D)Properties[3]);
        }
    }
}
