using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using HiveMind1;
using DynamicalEnvironment;

namespace Infection
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        CellularUniverse CellularUniverse1;
        GamerServicesComponent GamerServices;


        /// <summary>
        /// Initialization of the game class.
        /// </summary>
        public Game1()
        {
            //Initializes the graphics component with default parameters
            graphics = new GraphicsDeviceManager(this);
            // Content paths passed to the content manager are resolved relative to this folder, so
            // it must be set before any asset is loaded.
            Content.RootDirectory = "Content";

            //Initializes the gamer services component
            GamerServices = new GamerServicesComponent(this);
            // Gamer services must be registered as a component here, in the constructor, so it is
            // initialized and updated along with the game loop.
            Components.Add(GamerServices);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The universe and its view are built before base.Initialize, so it exists by the time
            // LoadContent runs and uses it.
            CellularUniverse1 = new CellularUniverse();
            // The view is created at 1600 by 960 here, while the background is generated later at
            // 3456 by 1944.
            CellularUniverse1.CreateView(this, graphics, 1600, 960);
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            //Initializes the sprite batch engine
            spriteBatch = new SpriteBatch(GraphicsDevice);


            //Creates background
            CellularUniverse1.BackgroundGenerator1.Generate2DView(3456, 1944);
            //Creates all entities (cells and other that do not need any interaction with game)
            CellularUniverse1.ModelUniverse(spriteBatch);


            //Loads cellular universe content
            CellularUniverse1.LoadContent(this);

            //Gets textures for all generators
            CellularUniverse1.LimbGenerator1.GetTextures();
            // Generators fetch their textures only after the universe has loaded its content, so
            // this order must follow LoadContent.
            CellularUniverse1.LinkGenerator1.GetTextures();
            CellularUniverse1.CellGenerator1.GetTextures();
            CellularUniverse1.ParticleGenerator1.GetTextures();
            CellularUniverse1.BackgroundGenerator1.GetTextures();
            CellularUniverse1.ProjectileGenerator1.GetTextures();
            //Temporal game transition by now


            
            ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).IsActive = true;
            ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).IsVisible = true;
            ((CameraManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.CAMERA_MANAGER]).IsActive = false;
            ((CameraManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.CAMERA_MANAGER]).IsVisible = false;
            ((ParticleGeneratorManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.PARTICLE_GENERATOR_MANAGER]).IsActive = false;
            ((ParticleGeneratorManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.PARTICLE_GENERATOR_MANAGER]).IsVisible = false;
            // Simulation processes stay paused and entities hidden while the input manager is
            // active and visible; StartGame then takes over from this state.
            CellularUniverse1.CurrentProcessSpace.IsActive = false;
            CellularUniverse1.CurrentEntitySpace.IsVisible = false;
            ((InputManager)CellularUniverse1.Managers[(int)Cellular_Universe_Managers.INPUT_MANAGER]).StartGame();
            
        }
        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Universe entities and processes are torn down first, then the content manager
            // releases the assets they referenced.
            CellularUniverse1.Destroy();

            Content.Unload();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Exit only requests shutdown, so the universe and audio are still updated once more
            // in this same frame.
            if (CellularUniverse1.GameOver)
            {
                Exit();
            }
            CellularUniverse1.UpdateUniverse();
            // The XACT audio engine must be updated every frame for cues to advance and play.
            CellularUniverse1.SoundGenerator1.AudioEngine1.Update();
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Cleared to white each frame before the universe draws over it.
            GraphicsDevice.Clear(Color.White);
            CellularUniverse1.DrawUniverse();
            base.Draw(gameTime);
        }
    }
}
