namespace Infection
{
    //This holds the properties description on the Particle Entity Model.
    class ParticleDrawings : HiveMind1.EntityDrawingModel
    {
        //Local variables to represent this particle data and represent the parent class.
        Particle Particle1;
        /// <summary>
        /// This is recomputed for each particle so that it rotates about the centre of its own
        /// texture.
        /// </summary>
        Microsoft.Xna.Framework.Vector2 Origin;
        //Default constructor.
        public ParticleDrawings()
            : base((int)Cellular_Universe_Entities.PARTICLES, HiveMind1.DrawingTypes.FIXED_RECTANGLE)
        {
        }
        //Function called when drawing the particle object.
        protected override void GetDrawingProperties(HiveMind1.Entity CurrentEntity)
        {
            //Cast the current entity (The actual particle entity) to the local particle variable.
            Particle1 = (Particle)CurrentEntity;
            //If the object is moving...
            if (Particle1.LinearMovement1.HasRotation)
            {
                //We must have this information for each object, since there might not be a entity model
                //defined for all objects.
                DrawingType = HiveMind1.DrawingTypes.ROTATED_RECTANGLE;
                //Cast the current entity (The actual particle entity) to the local particle variable.
                Particle1 = (Particle)CurrentEntity;
                //Draw the particle color...
                Origin.X = Particle1.ParticleTexture.Width / 2f;
                // Drawing width and height are twice the radius, so the texture is stretched to
                // the particle's diameter.
                Origin.Y = Particle1.ParticleTexture.Height / 2f;
                SetDrawingProperties(Particle1.ParticleTexture,
                                     Particle1.Position,
                                     2 * Particle1.Radius,
                                     2 * Particle1.Radius,
                                     Origin,
                                     Particle1.RotationAngle);
                // An infected particle is always drawn as fixed grey with partial alpha, whatever
                // its Intensity.
                if (Particle1.Infected)
                {
                    DrawingColor.R = 100;
                    DrawingColor.G = 100;
                    DrawingColor.B = 100;
                    DrawingColor.A = 200;
                }
                else
                {
                    // Intensity is cast to a byte, so it should stay between 0 and 255; the same
                    // value dims both colour and alpha.
                    DrawingColor.R = (byte)Particle1.Intensity;
                    DrawingColor.G = (byte)Particle1.Intensity;
                    DrawingColor.B = (byte)Particle1.Intensity;
                    DrawingColor.A = (byte)Particle1.Intensity;
                }
            }
            else
            {
                //We must have this information for each object, since there might not be a entity model
                //defined for all objects.
                DrawingType = HiveMind1.DrawingTypes.FIXED_RECTANGLE;
                //Call all base properties.
                SetDrawingProperties(Particle1.ParticleTexture,
                                     Particle1.Position,
                                     2 * Particle1.Radius,
                                     2 * Particle1.Radius,
                                     Microsoft.Xna.Framework.Color.White);
                //Change the color intensity of the particle.
                //Draw the particle color...
                if (Particle1.Infected)
                {
                    // Same infected tint as the rotating branch, so the grey does not depend on
                    // whether the particle turns.
                    DrawingColor.R = 100;
                    DrawingColor.G = 100;
                    DrawingColor.B = 100;
                    DrawingColor.A = 200;
                }
                else
                {
                    // White is passed to SetDrawingProperties and then replaced here by the
                    // Intensity tint.
                    DrawingColor.R = (byte)Particle1.Intensity;
                    DrawingColor.G = (byte)Particle1.Intensity;
                    DrawingColor.B = (byte)Particle1.Intensity;
                    DrawingColor.A = (byte)Particle1.Intensity;
                }
            }
        }
    }
}
