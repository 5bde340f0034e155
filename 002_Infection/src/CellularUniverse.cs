using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

using Rectangle = Microsoft.Xna.Framework.Rectangle;

namespace Infection
{
	/// <summary> A universe which coordinates the behaviors of entities determining the primary game. </summary>
	class CellularUniverse : HiveMind1.Universe
	{
		/// <summary> Indicates that the game is over. </summary>
		public bool GameOver;
		/// <summary> The bounds underlying the game environment. </summary>
		public Point GameSpace;
		/// <summary> The bounds underlying the current game view. </summary>
		public Point CameraSpace;

		/// <summary> The texture used to render the game introduction. </summary>
		public Texture2D Logo1Texture;
		/// <summary> The texture used to render the game introduction. </summary>
		public Texture2D Logo2Texture;
		/// <summary> The texture used to render the game presentation. </summary>
		public Texture2D PresentationTexture;
		/// <summary> The texture used to render the game main menu. </summary>
		public Texture2D MainMenuTexture;
		/// <summary> The texture used to render the game instructions. </summary>
		public Texture2D Instructions1Texture;
		/// <summary> The texture used to render the game instructions. </summary>
		public Texture2D Instructions2Texture;
		/// <summary> The texture used to render the game instructions. </summary>
		public Texture2D Instructions3Texture;
		/// <summary> The texture used to render the game instructions. </summary>
		public Texture2D Instructions4Texture;
		/// <summary> The texture used to render the game instructions. </summary>
		public Texture2D Instructions5Texture;
		/// <summary> The texture used to render the game instructions. </summary>
		public Texture2D Instructions6Texture;
		/// <summary> The texture used to render the game instructions. </summary>
		public Texture2D Instructions7Texture;
		/// <summary> The texture used to render the game instructions. </summary>
		public Texture2D Instructions8Texture;
		/// <summary> The texture used to render the game instructions. </summary>
		public Texture2D Instructions9Texture;
		/// <summary> The texture used to render the game level selection menu. </summary>
		public Texture2D LevelSelectionTexture;
		/// <summary> The texture used to render the game pause menu. </summary>
		public Texture2D PauseTexture;
		/// <summary> The texture used to render the game level completion screen. </summary>
		public Texture2D LevelFinishedDeathTexture;
		/// <summary> The texture used to render the game level completion screen. </summary>
		public Texture2D LevelFinishedLifeTexture;
		/// <summary> The texture used to render the game advertisting screen. </summary>
		public Texture2D DNAChainTexture;
		/// <summary> The texture used to render the game advertising screen. </summary>
		public Texture2D GeneticEngineeringTexture;
		/// <summary> The texture used to render the game credits screen. </summary>
		public Texture2D CreditsTexture;
		/// <summary> The texture used to render the game advertising screen. </summary>
		public Texture2D AdvertisingTexture;
		/// <summary> The texture used to render the game trial over screen. </summary>
		public Texture2D TrialOverTexture;
		/// <summary> The texture used to render cursors in main menu interface screens. </summary>
		public Texture2D MenuArrowTexture;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture1;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture2;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture3;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture4;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture5;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture6;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture7;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture8;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture9;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture10;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture11;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture12;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture13;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture14;
		/// <summary> The texture used to render the game background. </summary>
		public Texture2D BackgroundTexture15;

		/// <summary> The textures used to generate healthy cells. </summary>
		public Texture2D HealthyCellTexture1, HealthyCellTexture2, HealthyCellTexture3, HealthyCellTexture4, HealthyCellTexture5, HealthyCellTexture6, HealthyCellTexture7, HealthyCellTexture8, HealthyCellTexture9, HealthyCellTexture10, HealthyCellTexture11, HealthyCellTexture12, HealthyCellTexture13, HealthyCellTexture14, HealthyCellTexture15;
		/// <summary> The textures used to generate infected cells. </summary>
		public Texture2D InfectedCellTexture1, InfectedCellTexture2, InfectedCellTexture3, InfectedCellTexture4, InfectedCellTexture5, InfectedCellTexture6, InfectedCellTexture7, InfectedCellTexture8, InfectedCellTexture9, InfectedCellTexture10, InfectedCellTexture11, InfectedCellTexture12;
		/// <summary> The textures used to generate bone cells. </summary>
		public Texture2D BoneCellTexture1;
		/// <summary> The texture used to generate T cells. </summary>
		public Texture2D TCellTexture;

		/// <summary> The textures used to generate limbs and plasma bridges. </summary>
		public Texture2D CellLimbPlasmaBridgeTexture1, CellLimbPlasmaBridgeTexture2, CellLimbPlasmaBridgeTexture3, CellLimbPlasmaBridgeTexture4, CellLimbPlasmaBridgeTexture5, CellLimbPlasmaBridgeTexture6, CellLimbPlasmaBridgeTexture7, CellLimbPlasmaBridgeTexture8, CellLimbPlasmaBridgeTexture9;
		/// <summary> The textures used to generate links and plasma bridges. </summary>
		public Texture2D CellCellPlasmaBridgeTexture1, CellCellPlasmaBridgeTexture2, CellCellPlasmaBridgeTexture3, CellCellPlasmaBridgeTexture4, CellCellPlasmaBridgeTexture5, CellCellPlasmaBridgeTexture6, CellCellPlasmaBridgeTexture7, CellCellPlasmaBridgeTexture8, CellCellPlasmaBridgeTexture9;
		/// <summary> The textures used to generate links and bone cells. </summary>
		public Texture2D CellCellBoneTexture1;

		/// <summary> The textures used to generate particles. </summary>
		public Texture2D ParticleTexture1, ParticleTexture2, ParticleTexture3, ParticleTexture4, ParticleTexture5, ParticleTexture6, ParticleTexture7;
		/// <summary> The textures used to generate projectiles. </summary>
		public Texture2D ProjectileTexture1, ProjectileTexture2, ProjectileTexture3, ProjectileTexture4, ProjectileTexture5, ProjectileTexture6;

		/// <summary> The font used to render instructions. </summary>
		public SpriteFont Font1;
		/// <summary> The font used to render instructions. </summary>
		public SpriteFont Font2;

		/// <summary> The generator used to create backgrounds. </summary>
		public BackgroundGenerator BackgroundGenerator1;
		/// <summary> The generator used to create cells. </summary>
		public CellGenerator CellGenerator1;
		/// <summary> The generator used to create limbs. </summary>
		public LimbGenerator LimbGenerator1;
		/// <summary> The generator used to create links. </summary>
		public LinkGenerator LinkGenerator1;
		/// <summary> The generator used to create particles. </summary>
		public ParticleGenerator ParticleGenerator1;
		/// <summary> The generator used to create projectiles. </summary>
		public ProjectileGenerator ProjectileGenerator1;
		/// <summary> The generator used to play sounds. </summary>
		public SoundGenerator SoundGenerator1;
		/// <summary> The generator used to create levels. </summary>
		public LevelGenerator LevelGenerator1;

		/// <summary> Instantiates a universe of cellular automata. </summary>
		public CellularUniverse()
			: base(7, 16, 3)
		{
			// The 7, 16 and 3 passed to the base constructor match, in count, the seven entity
			// families added in ModelEntities, the sixteen process families added in
			// ModelProcesses and the three managers added in ModelManagers. If a family or manager
			// is added or removed, check these numbers too. Each generator is built with this
			// universe before LoadContent runs, so at construction time every texture and font
			// field here is still null.
			BackgroundGenerator1 = new BackgroundGenerator(this);
			CellGenerator1 = new CellGenerator(this);
			LimbGenerator1 = new LimbGenerator(this);
			LinkGenerator1 = new LinkGenerator(this);
			ParticleGenerator1 = new ParticleGenerator(this);
			ProjectileGenerator1 = new ProjectileGenerator(this);
			SoundGenerator1 = new SoundGenerator(this);
			LevelGenerator1 = new LevelGenerator(this);
			// GameOver is set here explicitly, so a new universe always starts with the game not
			// over.
			GameOver = false;
		}

		/// <summary> Loads the content of this universe before it is initialized. </summary>
		/// <param name="CurrentGame"> The game being completed. </param>
		public override void LoadContent(Microsoft.Xna.Framework.Game CurrentGame)
		{
			// Load the assets used to render various visual elements.
			Logo1Texture = CurrentGame.Content.Load<Texture2D>("Logo1");
			// In the XNA content manager, Load throws if an asset name is missing from the built
			// content. It also returns the same cached object when the same name is loaded twice,
			// so two fields loading one name would share one texture.
			Logo2Texture = CurrentGame.Content.Load<Texture2D>("Logo2");
			PresentationTexture = CurrentGame.Content.Load<Texture2D>("TitleScreen");
			// Asset names do not always match their field names, as with "MainMenuX",
			// "TitleScreen", "SelectLevel" and "Evaluation". When renaming, go by the string, not
			// the field.
			MainMenuTexture = CurrentGame.Content.Load<Texture2D>("MainMenuX");
			Instructions1Texture = CurrentGame.Content.Load<Texture2D>("Instructions1");
			Instructions2Texture = CurrentGame.Content.Load<Texture2D>("Instructions2");
			Instructions3Texture = CurrentGame.Content.Load<Texture2D>("Instructions3");
			Instructions4Texture = CurrentGame.Content.Load<Texture2D>("Instructions4");
			Instructions5Texture = CurrentGame.Content.Load<Texture2D>("Instructions5");
			Instructions6Texture = CurrentGame.Content.Load<Texture2D>("Instructions6");
			Instructions7Texture = CurrentGame.Content.Load<Texture2D>("Instructions7");
			Instructions8Texture = CurrentGame.Content.Load<Texture2D>("Instructions8");
			Instructions9Texture = CurrentGame.Content.Load<Texture2D>("Instructions9");
			LevelSelectionTexture = CurrentGame.Content.Load<Texture2D>("SelectLevel");
			PauseTexture = CurrentGame.Content.Load<Texture2D>("PauseMenu");
			LevelFinishedDeathTexture = CurrentGame.Content.Load<Texture2D>("Death1");
			LevelFinishedLifeTexture = CurrentGame.Content.Load<Texture2D>("Evaluation");
			GeneticEngineeringTexture = CurrentGame.Content.Load<Texture2D>("GeneticEngineering");
			DNAChainTexture = CurrentGame.Content.Load<Texture2D>("DNAChain");
			CreditsTexture = CurrentGame.Content.Load<Texture2D>("Credits");
			AdvertisingTexture = CurrentGame.Content.Load<Texture2D>("Advertising");
			TrialOverTexture = CurrentGame.Content.Load<Texture2D>("TrialOver");
			MenuArrowTexture = CurrentGame.Content.Load<Texture2D>("MenuArrow");
			BackgroundTexture1 = CurrentGame.Content.Load<Texture2D>("Background1X");
			BackgroundTexture2 = CurrentGame.Content.Load<Texture2D>("Background2X");
			BackgroundTexture3 = CurrentGame.Content.Load<Texture2D>("Background3X");
			BackgroundTexture4 = CurrentGame.Content.Load<Texture2D>("Background4X");
			BackgroundTexture5 = CurrentGame.Content.Load<Texture2D>("Background5X");
			BackgroundTexture6 = CurrentGame.Content.Load<Texture2D>("Background6X");
			BackgroundTexture7 = CurrentGame.Content.Load<Texture2D>("Background7X");
			BackgroundTexture8 = CurrentGame.Content.Load<Texture2D>("Background8X");
			BackgroundTexture9 = CurrentGame.Content.Load<Texture2D>("Background9X");
			BackgroundTexture10 = CurrentGame.Content.Load<Texture2D>("Background10X");
			BackgroundTexture11 = CurrentGame.Content.Load<Texture2D>("Background11X");
			BackgroundTexture12 = CurrentGame.Content.Load<Texture2D>("Background12X");
			BackgroundTexture13 = CurrentGame.Content.Load<Texture2D>("Background13X");
			BackgroundTexture14 = CurrentGame.Content.Load<Texture2D>("Background14X");
			BackgroundTexture15 = CurrentGame.Content.Load<Texture2D>("Background15X");
			HealthyCellTexture1 = CurrentGame.Content.Load<Texture2D>("HealthyCell1");
			HealthyCellTexture2 = CurrentGame.Content.Load<Texture2D>("HealthyCell2");
			HealthyCellTexture3 = CurrentGame.Content.Load<Texture2D>("HealthyCell3");
			HealthyCellTexture4 = CurrentGame.Content.Load<Texture2D>("HealthyCell4");
			HealthyCellTexture5 = CurrentGame.Content.Load<Texture2D>("HealthyCell5");
			HealthyCellTexture6 = CurrentGame.Content.Load<Texture2D>("HealthyCell6");
			HealthyCellTexture7 = CurrentGame.Content.Load<Texture2D>("HealthyCell7");
			HealthyCellTexture8 = CurrentGame.Content.Load<Texture2D>("HealthyCell8");
			HealthyCellTexture9 = CurrentGame.Content.Load<Texture2D>("HealthyCell9");
			HealthyCellTexture10 = CurrentGame.Content.Load<Texture2D>("HealthyCell10");
			HealthyCellTexture11 = CurrentGame.Content.Load<Texture2D>("HealthyCell11");
			HealthyCellTexture12 = CurrentGame.Content.Load<Texture2D>("HealthyCell12");
			HealthyCellTexture13 = CurrentGame.Content.Load<Texture2D>("HealthyCell13");
			HealthyCellTexture14 = CurrentGame.Content.Load<Texture2D>("HealthyCell14");
			HealthyCellTexture15 = CurrentGame.Content.Load<Texture2D>("HealthyCell15");
			InfectedCellTexture1 = CurrentGame.Content.Load<Texture2D>("InfectedCell1");
			InfectedCellTexture2 = CurrentGame.Content.Load<Texture2D>("InfectedCell2");
			InfectedCellTexture3 = CurrentGame.Content.Load<Texture2D>("InfectedCell3");
			InfectedCellTexture4 = CurrentGame.Content.Load<Texture2D>("InfectedCell4");
			InfectedCellTexture5 = CurrentGame.Content.Load<Texture2D>("InfectedCell5");
			InfectedCellTexture6 = CurrentGame.Content.Load<Texture2D>("InfectedCell6");
			InfectedCellTexture7 = CurrentGame.Content.Load<Texture2D>("InfectedCell7");
			InfectedCellTexture8 = CurrentGame.Content.Load<Texture2D>("InfectedCell8");
			InfectedCellTexture9 = CurrentGame.Content.Load<Texture2D>("InfectedCell9");
			InfectedCellTexture10 = CurrentGame.Content.Load<Texture2D>("InfectedCell10");
			InfectedCellTexture11 = CurrentGame.Content.Load<Texture2D>("InfectedCell11");
			InfectedCellTexture12 = CurrentGame.Content.Load<Texture2D>("InfectedCell12");
			BoneCellTexture1 = CurrentGame.Content.Load<Texture2D>("BoneCell1");
			// The T cell field loads "TCell3". The numbered asset name is used as it stands.
			TCellTexture = CurrentGame.Content.Load<Texture2D>("TCell3");
			// Slots 1 to 4 hold healthy limbs and slots 5 to 9 hold infected limbs. Any code
			// choosing a limb texture by slot relies on this split at 4 and 5.
			CellLimbPlasmaBridgeTexture1 = CurrentGame.Content.Load<Texture2D>("HealthyLimb1");
			CellLimbPlasmaBridgeTexture2 = CurrentGame.Content.Load<Texture2D>("HealthyLimb2");
			CellLimbPlasmaBridgeTexture3 = CurrentGame.Content.Load<Texture2D>("HealthyLimb3");
			CellLimbPlasmaBridgeTexture4 = CurrentGame.Content.Load<Texture2D>("HealthyLimb4");
			CellLimbPlasmaBridgeTexture5 = CurrentGame.Content.Load<Texture2D>("InfectedLimb1");
			CellLimbPlasmaBridgeTexture6 = CurrentGame.Content.Load<Texture2D>("InfectedLimb2");
			CellLimbPlasmaBridgeTexture7 = CurrentGame.Content.Load<Texture2D>("InfectedLimb3");
			CellLimbPlasmaBridgeTexture8 = CurrentGame.Content.Load<Texture2D>("InfectedLimb4");
			CellLimbPlasmaBridgeTexture9 = CurrentGame.Content.Load<Texture2D>("InfectedLimb5");
			// As with limbs, link slots 1 to 4 are healthy and 5 to 9 are infected.
			// CellCellBoneTexture1 is loaded separately for structural links.
			CellCellPlasmaBridgeTexture1 = CurrentGame.Content.Load<Texture2D>("HealthyLink1");
			CellCellPlasmaBridgeTexture2 = CurrentGame.Content.Load<Texture2D>("HealthyLink2");
			CellCellPlasmaBridgeTexture3 = CurrentGame.Content.Load<Texture2D>("HealthyLink3");
			CellCellPlasmaBridgeTexture4 = CurrentGame.Content.Load<Texture2D>("HealthyLink4");
			CellCellPlasmaBridgeTexture5 = CurrentGame.Content.Load<Texture2D>("InfectedLink1");
			CellCellPlasmaBridgeTexture6 = CurrentGame.Content.Load<Texture2D>("InfectedLink2");
			CellCellPlasmaBridgeTexture7 = CurrentGame.Content.Load<Texture2D>("InfectedLink3");
			CellCellPlasmaBridgeTexture8 = CurrentGame.Content.Load<Texture2D>("InfectedLink4");
			CellCellPlasmaBridgeTexture9 = CurrentGame.Content.Load<Texture2D>("InfectedLink5");
			CellCellBoneTexture1 = CurrentGame.Content.Load<Texture2D>("BoneLink1");
			ParticleTexture1 = CurrentGame.Content.Load<Texture2D>("Particle1");
			ParticleTexture2 = CurrentGame.Content.Load<Texture2D>("Particle2");
			ParticleTexture3 = CurrentGame.Content.Load<Texture2D>("Particle3");
			ParticleTexture4 = CurrentGame.Content.Load<Texture2D>("Particle4");
			ParticleTexture5 = CurrentGame.Content.Load<Texture2D>("Particle5");
			ParticleTexture6 = CurrentGame.Content.Load<Texture2D>("Particle6");
			ParticleTexture7 = CurrentGame.Content.Load<Texture2D>("Particle7");
			// Slot 1 is the antibody and slots 2 to 6 are virus types A, B, C, E and F, with no D.
			// That matches the LocalType cooperation processes and the TYPE_ link kinds in
			// CellCellPlasmaBridgeTypes. Keep the slot order in step if a virus type is added.
			ProjectileTexture1 = CurrentGame.Content.Load<Texture2D>("Antibody4");
			ProjectileTexture2 = CurrentGame.Content.Load<Texture2D>("TypeAVirus");
			ProjectileTexture3 = CurrentGame.Content.Load<Texture2D>("TypeBVirus");
			ProjectileTexture4 = CurrentGame.Content.Load<Texture2D>("TypeCVirus");
			ProjectileTexture5 = CurrentGame.Content.Load<Texture2D>("TypeEVirus");
			ProjectileTexture6 = CurrentGame.Content.Load<Texture2D>("TypeFVirus");
			Font1 = CurrentGame.Content.Load<SpriteFont>("SpriteFont1");
			Font2 = CurrentGame.Content.Load<SpriteFont>("SpriteFont2");
			// The base call comes only after every field above is assigned, so anything it sets up
			// can already use these textures and fonts. Moving it earlier would expose null fields
			// to that work.
			base.LoadContent(CurrentGame);
		}

		/// <summary> Instantiates the entities being simulated. </summary>
		protected override void ModelEntities()
		{
			// Add entities to the entity space.
			CurrentEntitySpace.AddFamily(new Backgrounds((int)Cellular_Universe_Entities.BACKGROUNDS, 3));
			// The first argument of each entity family runs 0 to 6 in the order of addition, with
			// no gap or repeat. A new family should take the next free number, and the count
			// passed to the base constructor should change with it.
			CurrentEntitySpace.AddFamily(new Projectiles((int)Cellular_Universe_Entities.PROJECTILES, 100));
			// Cells and limbs both take 200 as the second argument, and cell-to-cell bridges take
			// 300. CellLimbPlasmaBridges takes 200, the same as Limbs.
			CurrentEntitySpace.AddFamily(new Cells((int)Cellular_Universe_Entities.CELLS, 200));
			CurrentEntitySpace.AddFamily(new Limbs((int)Cellular_Universe_Entities.LIMBS, 200));
			CurrentEntitySpace.AddFamily(new CellCellPlasmaBridges((int)Cellular_Universe_Entities.CELL_CELL_PLASMA_BRIDGES, 300));
			CurrentEntitySpace.AddFamily(new CellLimbPlasmaBridges((int)Cellular_Universe_Entities.CELL_LIMB_PLASMA_BRIDGES, 200));
			CurrentEntitySpace.AddFamily(new Particles((int)Cellular_Universe_Entities.PARTICLES, 300));
			base.ModelEntities();
		}

		/// <summary> Instantiates the processes being executed. </summary>
		protected override void ModelProcesses()
		{
			// Add processes to the process space.
			CurrentProcessSpace.AddFamily(new DynamicalEnvironment.AccelerationDynamics((int)Cellular_Universe_Processes.ACCELERATION_DYNAMICS, 500));
			// The first argument of each process family runs 0 to 15 in order of addition.
			// AccelerationDynamics takes 0 at the start and LinearMovements takes 15 at the end,
			// with every cell, limb and link behaviour numbered between them. A new process family
			// inserted here shifts every later number.
			CurrentProcessSpace.AddFamily(new ParticleBehaviors((int)Cellular_Universe_Processes.PARTICLE_BEHAVIORS, 300));
			CurrentProcessSpace.AddFamily(new LocalTypeACooperations((int)Cellular_Universe_Processes.TYPE_A_LOCAL_CELLULAR_COOPERATIONS, 200));
			CurrentProcessSpace.AddFamily(new LocalTypeBCooperations((int)Cellular_Universe_Processes.TYPE_B_LOCAL_CELLULAR_COOPERATIONS, 200));
			CurrentProcessSpace.AddFamily(new LocalTypeCCooperations((int)Cellular_Universe_Processes.TYPE_C_LOCAL_CELLULAR_COOPERATIONS, 200));
			CurrentProcessSpace.AddFamily(new LocalTypeECooperations((int)Cellular_Universe_Processes.TYPE_E_LOCAL_CELLULAR_COOPERATIONS, 200));
			CurrentProcessSpace.AddFamily(new LocalTypeFCooperations((int)Cellular_Universe_Processes.TYPE_F_LOCAL_CELLULAR_COOPERATIONS, 200));
			CurrentProcessSpace.AddFamily(new BrownianCellBehaviors((int)Cellular_Universe_Processes.BROWNIAN_CELL_BEHAVIOR, 200));
			// The traveling, mover and chasing behaviours take smaller second arguments (65, 50
			// and 50) than the other cell behaviours, which take 200 or 100.
			CurrentProcessSpace.AddFamily(new TravelingCellBehaviors((int)Cellular_Universe_Processes.TRAVELING_CELL_BEHAVIOR, 65));
			CurrentProcessSpace.AddFamily(new MoverCellBehaviors((int)Cellular_Universe_Processes.MOVER_CELL_BEHAVIOR, 50));
			CurrentProcessSpace.AddFamily(new ChasingCellBehaviors((int)Cellular_Universe_Processes.CHASING_CELL_BEHAVIOR, 50));
			CurrentProcessSpace.AddFamily(new ConfinedCellBehaviors((int)Cellular_Universe_Processes.CONFINED_CELL_BEHAVIOR, 100));
			CurrentProcessSpace.AddFamily(new LimbBehaviors((int)Cellular_Universe_Processes.LIMB_BEHAVIORS, 200));
			CurrentProcessSpace.AddFamily(new CellCellLinks((int)Cellular_Universe_Processes.CELL_CELL_LINKS, 300));
			CurrentProcessSpace.AddFamily(new CellLimbLinks((int)Cellular_Universe_Processes.CELL_LIMB_LINKS, 200));
			CurrentProcessSpace.AddFamily(new DynamicalEnvironment.LinearMovements((int)Cellular_Universe_Processes.LINEAR_MOVEMENTS, 500));
			base.ModelProcesses();
		}

		/// <summary> Instantiates the processes being mediated. </summary>
		protected override void ModelManagers()
		{
			// Managers are added in this order. Input comes before the camera, and both come
			// before the particle generator manager, ahead of whatever the base adds.
			AddManager(new InputManager());
			AddManager(new CameraManager());
			AddManager(new ParticleGeneratorManager());
			base.ModelManagers();
		}

		/// <summary> Instantiates the collisions being detected. </summary>
		protected override void ModelCollisions()
		{
			// Unary rules, which test one family against the world or the view, and binary rules,
			// which test two families against each other, are registered in a single ordered list
			// here. The two limb rules are added last.
			Collisions.AddUnaryCollision(new Infection.ParticleViewCollisions());
			Collisions.AddUnaryCollision(new Infection.ProjectileWallCollisions());
			Collisions.AddUnaryCollision(new Infection.CellWallCollisions());
			Collisions.AddUnaryCollision(new Infection.CellConfinementCollisions());
			Collisions.AddBinaryCollision(new Infection.CellBridgeCollisions());
			Collisions.AddBinaryCollision(new Infection.CellCellCollisions());
			Collisions.AddBinaryCollision(new Infection.ProjectileCellCollisions());
			Collisions.AddBinaryCollision(new Infection.ProjectileBridgeCollisions());
			// These two limb rules are written without the Infection prefix used above. They
			// resolve the same way only while no other namespace in scope has a type with the same
			// name.
			Collisions.AddUnaryCollision(new LimbReachCollisions());
			Collisions.AddBinaryCollision(new LimbCellCollisions());
			base.ModelCollisions();
		}

		/// <summary> Instantiates the drawing models used to render entities. </summary>
		protected override void ModelDrawings()
		{
			// Add drawing models to each drawing space.
			Drawings.AddEntityDrawingModel(new BackgroundDrawings());
			// Models are added from background outward: plasma bridges come before cells, and
			// projectiles and particles come after. If the drawing space keeps this order, bridges
			// lie under the cells they join and particles show on top of everything.
			Drawings.AddEntityDrawingModel(new CellCellPlasmaBridgeDrawings());
			Drawings.AddEntityDrawingModel(new CellLimbPlasmaBridgeDrawings());
			Drawings.AddEntityDrawingModel(new CellDrawings());
			Drawings.AddEntityDrawingModel(new ProjectileDrawings());
			Drawings.AddEntityDrawingModel(new ParticleDrawings());
			base.ModelDrawings();
		}
	}

	/// <summary> Provides an expanded list of types for plasma bridges. </summary>
	public enum CellCellPlasmaBridgeTypes
	{
		/// <summary> A type of plasma bridge used to connect to surface elastically. </summary>
		HEALTHY_BIDIRECTIONAL_ELASTIC_ATTRACTION,
		/// <summary> A type of plasma bridge used to respond to only one attraction directly. </summary>
		HEALTHY_UNIDIRECTIONAL_ELASTIC_ATTRACTION,
		/// <summary> A type of plasma bridge used to attach bone cells. </summary>
		STRUCTURAL_BRIDGE,
		/// <summary> A type of plasma bridge used to maintain a rigid distance relationship between cells. </summary>
		HEALTHY_HARD_DISTANCE,
		/// <summary> A type of plasma bridge used to metabolize / absorb cells. </summary>
		HEALTHY_ABSORPTION,
		/// <summary> A type of plasma bridge used to attach infected cells to healthy cells. </summary>
		TYPE_A_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION,
		/// <summary> A type of plasma bridge used to execute elastic infection. </summary>
		TYPE_A_ELASTIC_INFECTION,
		/// <summary> A type of plasma bridge used to attach infected cells to healthy cells. </summary>
		TYPE_B_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION,
		/// <summary> A type of plasma bridge used to execute elastic infection. </summary>
		TYPE_B_ELASTIC_INFECTION,
		/// <summary> A type of plasma bridge used to attach infected cells to healthy cells. </summary>
		TYPE_C_INFECTED_BIDIRECTIONAL_HARD_DISTANCE,
		/// <summary> A type of plasma bridge used to execute elastic infection. </summary>
		TYPE_C_ELASTIC_INFECTION,
		/// <summary> A type of plasma bridge used to attach infected cells to healthy cells. </summary>
		TYPE_E_INFECTED_BIDIRECTIONAL_HARD_DISTANCE,
		/// <summary> A type of plasma bridge used to execute elastic infection. </summary>
		TYPE_E_ELASTIC_INFECTION,
		/// <summary> A type of plasma bridge used to attach infected cells to healthy cells. </summary>
		TYPE_F_INFECTED_BIDIRECTIONAL_ELASTIC_ATTRACTION,
		/// <summary> A type of plasma bridge used to execute elastic infection. </summary>
		TYPE_F_ELASTIC_INFECTION
	}
}
