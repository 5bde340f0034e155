/*
 * Tests the HiveMind1 engine without the game, using a tiny universe of test types that count what
 * the engine does to them. Dot counts its teardowns, Tick counts updates and teardowns, Spawner
 * adds a dot each collision pass, Counter records family 1's size during its pass, and Culled
 * counts drawing calls. The first test checks that creates and removals wait for an update, how
 * freed slots are refilled, when processes run, and that a reset tears each object down once. The
 * second test checks that modelling wires the collision and drawing models to their families, the
 * order of the collision passes, and which families get drawn.
 */
using System.Collections.Generic;
using HiveMind1;
using Microsoft.Xna.Framework;
using Xunit;

namespace Infection.Tests
{
    /// <summary>
    /// HiveMind1 on its own: a universe of two small entity families and one process family.
    /// </summary>
    public class EngineTests
    {
        /// <summary>
        /// Counts DestroyEntity calls so the test can prove each entity is torn down exactly once.
        /// It still calls the base method so the engine's own teardown runs.
        /// </summary>
        class Dot : Entity
        {
            public int Teardowns;
            public Dot(int EntityFamilyName) : base(EntityFamilyName) { }
            public override void DestroyEntity()
            {
                Teardowns++;
                base.DestroyEntity();
            }
        }

        /// <summary>
        /// The properties are ignored, so every entity made in a family is a plain Dot carrying
        /// that family's name.
        /// </summary>
        class Dots : EntityFamily
        {
            public Dots(int EntityFamilyName, int EntityFamilySize) : base(EntityFamilyName, EntityFamilySize) { }
            protected override Entity CreateEntity(params object[] Properties)
            {
                return new Dot(EntityFamilyName);
            }
        }

        /// <summary>
        /// Counts its updates and teardowns, so the test can see both how often a process runs and
        /// when it is torn down.
        /// </summary>
        class Tick : Process
        {
            public int Updates, Teardowns;
            public Tick(int ProcessFamilyName) : base(ProcessFamilyName) { }
            public override void DestroyProcess()
            {
                Teardowns++;
                base.DestroyProcess();
            }
        }

        class Ticks : ProcessFamily
        {
            public Ticks(int ProcessFamilyName, int ProcessFamilySize) : base(ProcessFamilyName, ProcessFamilySize) { }
            protected override Process CreateProcess(params object[] Properties)
            {
                return new Tick(ProcessFamilyName);
            }
            /// <summary>
            /// The family calls this once for each active process on each run, which is what makes
            /// the Updates count usable in the test.
            /// </summary>
            protected override void UpdateProcess(Process CurrentProcess)
            {
                ((Tick)CurrentProcess).Updates++;
            }
        }

        /// <summary>
        /// Makes a dot in family 1 on its pass; the paired check that runs next counts family 1.
        /// </summary>
        class Spawner : UnaryCollisionModel
        {
            /// <summary>
            /// This is a single-family check on family 0, yet it creates entities in family 1
            /// through the entity space.
            /// </summary>
            public Spawner() : base(0) { }
            public override void ManageCollisions()
            {
                EntitySpaceReference.CreateEntity(1);
            }
        }

        class Counter : BinaryCollisionModel
        {
            public List<int> Seen = new List<int>();
            /// <summary>
            /// This pairs families 0 and 1. The paired pass records how many dots family 1 holds at
            /// that moment.
            /// </summary>
            public Counter() : base(0, 1) { }
            public override void ManageCollisions()
            {
                Seen.Add(EntityFamily2Reference.ActiveEntitiesCount);
            }
        }

        class Culled : EntityDrawingModel
        {
            /// <summary>
            /// Counts GetDrawingProperties calls, which is how the test tells which families were
            /// drawn.
            /// </summary>
            public int Calls;
            public Culled(int EntityFamilyName) : base(EntityFamilyName, DrawingTypes.FIXED_RECTANGLE) { }
            protected override void GetDrawingProperties(Entity CurrentEntity)
            {
                Calls++;
                // Off the view, so nothing is handed to the sprite batch.
                DrawingDestinationRectangle = new Rectangle(-500, -500, 10, 10);
            }
        }

        class SmallUniverse : Universe
        {
            public Counter Counter1 = new Counter();
            public Culled Culled0 = new Culled(0), Culled1 = new Culled(1);
            public SmallUniverse() : base(2, 1, 0) { }
            protected override void ModelEntities()
            {
                // Family 0 holds only three entities, so the first test can fill it up and then
                // see a fourth creation refused.
                CurrentEntitySpace.AddFamily(new Dots(0, 3));
                CurrentEntitySpace.AddFamily(new Dots(1, 10));
            }
            protected override void ModelProcesses()
            {
                CurrentProcessSpace.AddFamily(new Ticks(0, 3));
            }
            protected override void ModelCollisions()
            {
                Collisions.AddUnaryCollision(new Spawner());
                // Counter1 is kept in a field so the second test can read what it saw.
                Collisions.AddBinaryCollision(Counter1);
            }
            protected override void ModelDrawings()
            {
                Drawings.AddEntityDrawingModel(Culled0);
                Drawings.AddEntityDrawingModel(Culled1);
            }
        }

        [Fact]
        public void FamiliesQueueChangesUntilTheirUpdateAndReuseFreedSlots()
        {
            SmallUniverse Universe1 = new SmallUniverse();
            // Modelling builds the families and the collision and drawing models and ties them
            // together, and the second test checks those links.
            Universe1.ModelUniverse(null);
            EntityFamily Family0 = Universe1.CurrentEntitySpace.EntityFamilies[0];
            Dot[] Made = new Dot[3];
            for (int i = 0; i < 3; i++)
            {
                Made[i] = (Dot)Universe1.CurrentEntitySpace.CreateEntity(0);
            }
            // Pending entities count against the size.
            Assert.Null(Universe1.CurrentEntitySpace.CreateEntity(0));
            // The three new dots are still pending, so none is active until the next update.
            Assert.Equal(0, Family0.ActiveEntitiesCount);
            Universe1.UpdateUniverse();
            Assert.Equal(3, Family0.ActiveEntitiesCount);

            // A removed entity's slot takes the last one and is free again.
            Made[0].Die();
            Assert.Equal(3, Family0.ActiveEntitiesCount);
            Universe1.UpdateUniverse();
            Assert.Equal(2, Family0.ActiveEntitiesCount);
            // The last active dot is moved into the freed slot. The list [Made0, Made1, Made2]
            // becomes [Made2, Made1].
            Assert.Same(Made[2], Family0.ActiveEntitiesList[0]);
            Assert.Equal(1, Made[0].Teardowns);
            // This fits because the removed dot's slot counts as free once the update has applied
            // the removal.
            Dot Fourth = (Dot)Universe1.CurrentEntitySpace.CreateEntity(0);
            Assert.NotNull(Fourth);
            // One destroyed before it was ever active never joins.
            Fourth.Die();
            Universe1.UpdateUniverse();
            Assert.Equal(2, Family0.ActiveEntitiesCount);
            Assert.Equal(1, Fourth.Teardowns);

            // Processes run once per update from the update after they are made, unless their
            // family's frequency is zero.
            ProcessFamily Family = Universe1.CurrentProcessSpace.ProcessFamilies[0];
            // The tick is created just before two updates, and it runs in both of them.
            Tick Tick1 = (Tick)Universe1.CurrentProcessSpace.CreateProcess(0);
            Universe1.UpdateUniverse();
            Universe1.UpdateUniverse();
            Assert.Equal(2, Tick1.Updates);
            Family.ProcessFamilyFrequency = 0;
            Universe1.UpdateUniverse();
            Assert.Equal(2, Tick1.Updates);
            // Turning off the whole process space stops the tick even though its family's
            // frequency is back at 1.
            Universe1.CurrentProcessSpace.IsActive = false;
            Family.ProcessFamilyFrequency = 1;
            Universe1.UpdateUniverse();
            Assert.Equal(2, Tick1.Updates);

            // A reset tears everything down once, even what was destroyed in the same frame.
            Made[1].Die();
            Tick1.Die();
            Universe1.CurrentEntitySpace.Reset();
            Universe1.CurrentProcessSpace.Reset();
            Assert.Equal(1, Made[1].Teardowns);
            Assert.Equal(1, Tick1.Teardowns);
            Assert.Equal(1, Made[2].Teardowns);
            Assert.Equal(0, Family0.ActiveEntitiesCount);
            Assert.Equal(0, Family.ActiveProcessesCount);
        }

        [Fact]
        public void CollisionsAndDrawingsAreWiredToTheirFamilies()
        {
            SmallUniverse Universe1 = new SmallUniverse();
            Universe1.ModelUniverse(null);
            Assert.Same(Universe1.CurrentEntitySpace.EntityFamilies[0], Universe1.Counter1.EntityFamily1Reference);
            Assert.Same(Universe1.CurrentEntitySpace.EntityFamilies[1], Universe1.Counter1.EntityFamily2Reference);
            Assert.Same(Universe1.CurrentEntitySpace.EntityFamilies[1], Universe1.Culled1.EntityFamilyReference);

            // Single-family checks run first and their changes are applied before the paired ones.
            Universe1.Collisions.ManageCollisions();
            Universe1.Collisions.ManageCollisions();
            Assert.Equal(new[] { 1, 2 }, Universe1.Counter1.Seen);
            Universe1.CurrentProcessSpace.IsActive = false;
            Universe1.UpdateUniverse();
            // Seen stays at two, so an update of the universe does not run the collision models.
            Assert.Equal(2, Universe1.Counter1.Seen.Count);

            // Only families with entities are drawn, each entity once.
            Universe1.Drawings.DrawEntities();
            Assert.Equal(0, Universe1.Culled0.Calls);
            Assert.Equal(2, Universe1.Culled1.Calls);
        }
    }
}
