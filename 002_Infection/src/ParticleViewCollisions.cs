/*
 * Removes particles that have left the view. On each collision pass, every active particle is
 * tested against the drawing area widened by that particle's radius. A particle beyond any edge
 * has its three processes ended along with itself.
 */
namespace Infection {
    using HiveMind1;

    class ParticleViewCollisions : UnaryCollisionModel {

        // CURRENT PARTICLE
        private Particle Particle1;


        // CONSTRUCTOR METHOD
        public ParticleViewCollisions() : base((int)Cellular_Universe_Entities.PARTICLES) { }



        // MANAGE COLLISIONS METHOD
        public override void ManageCollisions() {

            // IF THERE ARE NO EXISTANT ENTITIES, RETURN
            if (EntityFamily1Reference.ActiveEntitiesCount == 0) return;




            // PARTICLE CHECKING
            for (int i = 0; i < EntityFamily1Reference.ActiveEntitiesCount; i++) {
                // The list is read by index up to ActiveEntitiesCount, with the count taken from
                // the family on each pass.
                Particle1 = (Particle)EntityFamily1Reference.ActiveEntitiesList[i];
                // Adding the radius lets a particle vanish only once it is wholly out of view. For
                // example, with a centre X of 0, a RightDistance of 400 and a radius of 20, it
                // goes when X exceeds 420.
                if (Particle1.Position.X > CurrentUniverse.Drawings.CoordinateCenter.X + CurrentUniverse.Drawings.RightDistance + Particle1.Radius) {     
                    Particle1.ParticleBehavior1.Die();
                    Particle1.AccelerationDynamic1.Die();
                    Particle1.LinearMovement1.Die();
                    Particle1.Die();
                } else if (Particle1.Position.X < CurrentUniverse.Drawings.CoordinateCenter.X - CurrentUniverse.Drawings.LeftDistance - Particle1.Radius) {
                    Particle1.ParticleBehavior1.Die();
                    Particle1.AccelerationDynamic1.Die();
                    Particle1.LinearMovement1.Die();
                    Particle1.Die();
                } else if (Particle1.Position.Y > CurrentUniverse.Drawings.CoordinateCenter.Y + CurrentUniverse.Drawings.UpDistance + Particle1.Radius) {
                    Particle1.ParticleBehavior1.Die();
                    Particle1.AccelerationDynamic1.Die();
                    Particle1.LinearMovement1.Die();
                    Particle1.Die();
                } else if (Particle1.Position.Y < CurrentUniverse.Drawings.CoordinateCenter.Y - CurrentUniverse.Drawings.DownDistance - Particle1.Radius) {
                    Particle1.ParticleBehavior1.Die();
                    Particle1.AccelerationDynamic1.Die();
                    Particle1.LinearMovement1.Die();
                    Particle1.Die();
                } else {
                    // IT IS INSIDE THE VIEW AREA
                }
            }
        }
    }
}
