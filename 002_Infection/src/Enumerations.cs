/*
 * Declares the game's named constants: levels, screen states, limb and particle kinds, cell kinds,
 * local cooperation kinds and their phases, projectile kinds, and indexes for entities, managers,
 * processes and saved data. Each enum uses the default int values, counting from zero in
 * declaration order, so inserting or moving a member shifts the number of every member after it.
 */
using Microsoft.Xna.Framework;

namespace Infection
{
    public enum Levels
    {
        /// <summary>
        /// LEVEL1 is 0 and LEVEL15 is 14, so a level's displayed number is its value plus one.
        /// </summary>
        LEVEL1, LEVEL2, LEVEL3, LEVEL4, LEVEL5, LEVEL6, LEVEL7, LEVEL8,
        LEVEL9, LEVEL10, LEVEL11, LEVEL12, LEVEL13, LEVEL14, LEVEL15,
    }
    public enum GameStates
    {
        LOGO1, LOGO2, MAIN_MENU, INSTRUCTIONS, LEVEL_SELECTION, PAUSE, GAME_OVER, LEVEL_FINISHED,
        GENETIC_MATERIAL, GENETIC_ENGINEERING, 
        CREDITS, ADVERTISING, END_OF_TRIAL,
    }
    public enum LimbBehaviorStates { SEARCHING, REACHING, RETRACTING, }
    public enum LimbInteractionPropertyTypes { MOVE_SPEED, }
    public enum ParticleTypes
    {
        STATIC_ENVIRONMENT_PARTICLE, ROTATING_ENVIRONMENT_PARTICLE, STATIC_ORGANIC_PIECE_PARTICLE, ROTATING_ORGANIC_PIECE_PARTICLE,
        SHOCK_WAVE_PARTICLE,
    }
    /// <summary>
    /// Healthy, infected, structural and user-controlled kinds share one enum, so
    /// BROWNIAN_HEALTHY_CELL is 0 and USER_CONTROLLED_TCELL is 21.
    /// </summary>
    public enum CellTypes { BROWNIAN_HEALTHY_CELL, CONFINED_HEALTHY_CELL, TRAVELING_HEALTHY_CELL, CHASING_HEALTHY_CELL, MOVER_HEALTHY_CELL, 
        CLUSTER_HEALTHY_CELL, ACCUMULATOR_HEALTHY_CELL,
        TYPE_A_BOMB_INFECTED_CELL, TYPE_A_INFECTED_CELL, TYPE_B_BOMB_INFECTED_CELL, TYPE_B_INFECTED_CELL, TYPE_C_BOMB_INFECTED_CELL, 
        TYPE_C_INFECTED_CELL,TYPE_E_BOMB_INFECTED_CELL, TYPE_E_INFECTED_CELL, TYPE_F_BOMB_INFECTED_CELL, TYPE_F_INFECTED_CELL,
        HARD_STRUCTURAL_CELL, SOFT_STRUCTURAL_CELL, SOFT_MOVING_STRUCTURAL_CELL, HARD_MOVING_STRUCTURAL_CELL,
        USER_CONTROLLED_TCELL, 
    }
    public enum LocalCellularCooperationTypes { TYPE_A_LOCAL_COOPERATION, TYPE_B_LOCAL_COOPERATION, TYPE_C_LOCAL_COOPERATION, TYPE_E_LOCAL_COOPERATION, TYPE_F_LOCAL_COOPERATION }
    /// <summary>
    /// The three phase enums list the same members, but they are separate types, so a value of one
    /// cannot be assigned to another without a cast.
    /// </summary>
    public enum LocalTypeACooperationStates { RETRACTING, HUNTING, ATTACKING, RESTING }
    public enum LocalTypeBCooperationStates { RETRACTING, HUNTING, ATTACKING, RESTING }
    public enum LocalTypeFCooperationStates { RETRACTING, HUNTING, ATTACKING, RESTING }
    /// <summary>
    /// In this way we index the projectiles
    /// </summary>
    public enum ProjectileTypes { ANTIBODY, TYPE_A_VIRUS, TYPE_B_VIRUS, TYPE_C_VIRUS, TYPE_E_VIRUS, TYPE_F_VIRUS }
    /// <summary>
    /// In this way we index the stages.
    /// </summary>
    public enum Cellular_Universe_Entities 
    {
        /// <summary>
        /// Seven entity groups, valued 0 to 6.
        /// </summary>
        BACKGROUNDS, PROJECTILES, CELLS, LIMBS, CELL_CELL_PLASMA_BRIDGES, CELL_LIMB_PLASMA_BRIDGES, PARTICLES, 
    }
    /// <summary>
    /// In this way we index the managers.
    /// </summary>
    public enum Cellular_Universe_Managers
    {
        INPUT_MANAGER, CAMERA_MANAGER, PARTICLE_GENERATOR_MANAGER,
    }
    public enum Cellular_Universe_Processes
    {
        ACCELERATION_DYNAMICS, PARTICLE_BEHAVIORS, TYPE_A_LOCAL_CELLULAR_COOPERATIONS, TYPE_B_LOCAL_CELLULAR_COOPERATIONS, 
        TYPE_C_LOCAL_CELLULAR_COOPERATIONS, TYPE_E_LOCAL_CELLULAR_COOPERATIONS, TYPE_F_LOCAL_CELLULAR_COOPERATIONS, 
        BROWNIAN_CELL_BEHAVIOR, TRAVELING_CELL_BEHAVIOR, MOVER_CELL_BEHAVIOR, CHASING_CELL_BEHAVIOR, CONFINED_CELL_BEHAVIOR, 
        LIMB_BEHAVIORS, CELL_CELL_LINKS, CELL_LIMB_LINKS, LINEAR_MOVEMENTS,
    }
    /// <summary>
    /// With no access modifier this enum is internal and is visible only inside its assembly.
    /// </summary>
    enum SaveGameData { GeneticMaterial, LimbsGeneticMaterial, AbsorptionGeneticMaterial, SpeedGeneticMaterial, HealingGeneticMaterial }
}
