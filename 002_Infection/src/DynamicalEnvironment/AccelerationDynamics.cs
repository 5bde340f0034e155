using System;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
namespace DynamicalEnvironment
{
    using HiveMind1;
    // Class AccelerationDynamics - DynamicalEnvironment
    // Version 2.1: Modified names for proper nameing: updating from old naming;  - 06/05/09.
    // Version 2.0: Added interface updating when appropriate;  - 3/26/09.
    // Version 1.0: Basic skeleton creation (Assignment 3);  - 3/5/09.
    /// <summary>
    /// This class represents a family of processes generator: AccelerationDynamics
    /// </summary>
    internal class AccelerationDynamics : ProcessFamily
    {
        /// <summary>
        /// Working references reused across updates to avoid allocations.
        /// </summary>
        AccelerationDynamic CurrentAccelerationDynamic;
        DynamicalCircle CurrentDynamicalCircle;
        
        public AccelerationDynamics(int ProcessFamilyName, int ProcessFamilySize) : base(ProcessFamilyName, ProcessFamilySize)
        {
        }

        protected override Process CreateProcess(params object[] Properties)
        {
            // Properties[0] must be the DynamicalCircle driven; any other type throws an
            // InvalidCastException.
            return new AccelerationDynamic((DynamicalCircle)Properties[0], ProcessFamilyName);
        }
        protected override void UpdateProcess(Process CurrentProcess)
        {
            CurrentAccelerationDynamic = (AccelerationDynamic)CurrentProcess;
            CurrentDynamicalCircle = CurrentAccelerationDynamic.DynamicalCircle1;
            // Accelerations, rotation acceleration and radius change are zeroed each update, so
            // forces applied later in the frame must be set again every frame or they lapse.
            CurrentDynamicalCircle.Acceleration.X = 0;
            CurrentDynamicalCircle.Acceleration.Y = 0;
            CurrentDynamicalCircle.RotationAcceleration = 0f;
            CurrentDynamicalCircle.DeltaRadius = 0f;
            
        }
    }

}
