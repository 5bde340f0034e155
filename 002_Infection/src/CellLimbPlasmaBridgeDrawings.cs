namespace Infection
{
    //This holds the properties description on the CellLimbPlasmaBridge Entity Model.
    class CellLimbPlasmaBridgeDrawings : HiveMind1.EntityDrawingModel
    {
        //Local variables to represent the plasma bridge and represent the parent class.
        CellLimbPlasmaBridge CellLimbPlasmaBridge1;
        /// <summary>
        /// This is the pivot at the texture centre, so the bridge is rotated about its midpoint,
        /// which is drawn at Center.
        /// </summary>
        Microsoft.Xna.Framework.Vector2 Origin;
        float RealAngle;
        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        //Default constructor.
        public CellLimbPlasmaBridgeDrawings()
            : base((int)Cellular_Universe_Entities.CELL_LIMB_PLASMA_BRIDGES, HiveMind1.DrawingTypes.ROTATED_RECTANGLE)
        {
        }

        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        //------------------------------------------------------------------------------
        //Function called when drawing the plasma bridge object.
        protected override void GetDrawingProperties(HiveMind1.Entity CurrentEntity)
        {
            //Cast the current entity (The actual CellLimbPlasmaBridge entity) to the local CellLimbPlasmaBridge variable.
            CellLimbPlasmaBridge1 = (CellLimbPlasmaBridge)CurrentEntity;
            // These are half the texture's width and height.
            Origin.X = CellLimbPlasmaBridge1.PlasmaBridgeTexture.Width / 2f;
            Origin.Y = CellLimbPlasmaBridge1.PlasmaBridgeTexture.Height / 2f;
            // The slope is turned into the angle that is passed to the drawing call.
            RealAngle = HiveMind1.Transformations.GetRealAngle(CellLimbPlasmaBridge1.Slope);
            // Width and Lenght are the drawn size, so the texture is stretched to the bridge's
            // length along the rotated axis.
            SetDrawingProperties(CellLimbPlasmaBridge1.PlasmaBridgeTexture,
                                 CellLimbPlasmaBridge1.Center,
                                 CellLimbPlasmaBridge1.Width,
                                 CellLimbPlasmaBridge1.Lenght,
                                 Origin,
                                 RealAngle);
            //You should all call the base drawing parent properties at the bottom of this function.
            //You must populate the target texture at the 'DrawingTexture' variable from the base 'EntityDrawingModel' class.
            //The target draw area can be just found at the 'DrawingArea' variable from the base 'EntityDrawingModel' class.
            //The color parameter must be found at the 'DrawingColor' variable from the base 'EntityDrawingModel' class.
            base.GetDrawingProperties(CurrentEntity);
        }
    }
}
