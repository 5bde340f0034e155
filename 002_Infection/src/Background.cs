/*
 * Entity that holds a background texture and two percentage values, all set once by the
 * constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;


namespace Infection
{
    using HiveMind1;
    using DynamicalEnvironment;

    internal class Background : Entity
    {
        public Texture2D Texture;
        public float CellPercentage;
        public float DeepPercentage;
        public Background(int EntityFamilyName, Texture2D Texture, float CellPercentage, float DeepPercentage) : base(EntityFamilyName)
        {
            this.Texture = Texture;
            this.CellPercentage = CellPercentage;
            this.DeepPercentage = DeepPercentage;
        }
        public override void DestroyEntity()
        {
            // The texture reference is dropped before base.DestroyEntity runs, so the destroyed
            // entity no longer holds it.
            Texture = null;
            base.DestroyEntity();
        }
    }
}
