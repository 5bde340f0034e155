/*
 * Loads the game's audio banks once and plays sound effects and music from them. Each effect
 * method picks one of several numbered cues at random using the universe's shared random source,
 * so repeated events vary in sound. Background music gets a new cue on every call. The creepy
 * music keeps a single cue that is paused and resumed, with a flag recording whether it was last
 * requested on or off.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using HiveMind1;
namespace Infection
{
    //Notes:
    //Yo, this is a cool thing, we use it control all of our sounds.
    class SoundGenerator
    {
        public CellularUniverse CellularUniverse1;
        public AudioEngine AudioEngine1;
        public WaveBank WaveBank1;
        public SoundBank SoundBank1;
        /// <summary>
        /// This field is replaced by a newly fetched cue on each PlayMusic call.
        /// </summary>
        public Cue BackGroundMusic;
        /// <summary>
        /// This cue is created on the first PlayCreepyMusic call and then kept, so later calls can
        /// pause and resume it.
        /// </summary>
        public Cue CreepyMusic;
        /// <summary>
        /// The flag records the last requested state. It is set even when the cue itself is not
        /// changed by the call.
        /// </summary>
        public bool CreepyMusicPlaying;

        public SoundGenerator(CellularUniverse CellularUniverse1)
        {
            this.CellularUniverse1 = CellularUniverse1;

            // The engine is created first because both banks are constructed on it. The paths are
            // relative, so they resolve from the process's working directory.
            AudioEngine1 = new AudioEngine("Content\\Audio\\TheInfectionAudio.xgs");
            WaveBank1 = new WaveBank(AudioEngine1, "Content\\Audio\\Wave Bank.xwb");
            SoundBank1 = new SoundBank(AudioEngine1, "Content\\Audio\\Sound Bank.xsb");
        }

        public void GenerateBreakingSound()
        {
            // Next(6) yields 0 to 5, and there is one case per value, so each call plays exactly
            // one of six cues with equal odds.
            switch (CellularUniverse1.Randomness.Next(6))
            {
                case 0:
                    SoundBank1.PlayCue("Break1");
                    break;
                case 1:
                    SoundBank1.PlayCue("Break2");
                    break;
                case 2:
                    SoundBank1.PlayCue("Break3");
                    break;
                case 3:
                    SoundBank1.PlayCue("Break4");
                    break;
                case 4:
                    SoundBank1.PlayCue("Break5");
                    break;
                case 5:
                    SoundBank1.PlayCue("Break6");
                    break;
            }
        }
        public void GenerateGrabbingSound()
        {
            // This uses the same pattern as the breaking sounds, over five cues.
            switch (CellularUniverse1.Randomness.Next(5))
            {
                case 0:
                    SoundBank1.PlayCue("Grab1");
                    break;
                case 1:
                    SoundBank1.PlayCue("Grab2");
                    break;
                case 2:
                    SoundBank1.PlayCue("Grab3");
                    break;
                case 3:
                    SoundBank1.PlayCue("Grab4");
                    break;
                case 4:
                    SoundBank1.PlayCue("Grab5");
                    break;
            }
        }
        public void GenerateExplodingSound()
        {
            switch (CellularUniverse1.Randomness.Next(5))
            {
                case 0:
                    SoundBank1.PlayCue("Explode1");
                    break;
                case 1:
                    SoundBank1.PlayCue("Explode2");
                    break;
                case 2:
                    SoundBank1.PlayCue("Explode3");
                    break;
                case 3:
                    SoundBank1.PlayCue("Explode4");
                    break;
                case 4:
                    SoundBank1.PlayCue("Explode5");
                    break;
            }
        }
        public void GenerateMovingSound()
        {
            // This also picks from five cues, one case for each value of Next(5).
            switch (CellularUniverse1.Randomness.Next(5))
            {
                case 0:
                    SoundBank1.PlayCue("Move1");
                    break;
                case 1:
                    SoundBank1.PlayCue("Move2");
                    break;
                case 2:
                    SoundBank1.PlayCue("Move3");
                    break;
                case 3:
                    SoundBank1.PlayCue("Move4");
                    break;
                case 4:
                    SoundBank1.PlayCue("Move5");
                    break;

            }
        }
        public void GenerateMenuMoveSound()
        {
            // Plays a single fixed cue with no random choice.
            SoundBank1.PlayCue("MenuSelect");
        }
        public void GenerateMenuSelectSound()
        {
            // Next(3) gives 0 to 2, and each value maps to one of the three select cues.
            switch (CellularUniverse1.Randomness.Next(3))
            {
                case 0:
                    SoundBank1.PlayCue("Select1");
                    break;
                case 1:
                    SoundBank1.PlayCue("Select2");
                    break;
                case 2:
                    SoundBank1.PlayCue("Select3");
                    break;
            }
        }

        public void PlayMusic()
        {
            // Each call fetches a fresh cue and overwrites the previous reference.
            BackGroundMusic = SoundBank1.GetCue("BackGroundMusic");
            BackGroundMusic.Play();
        }
        public void PlayCreepyMusic()
        {
            CreepyMusicPlaying = true;
            // The first call creates and starts the cue. Later calls only resume it if it is
            // paused, so a cue that is playing or has finished is left untouched.
            if (CreepyMusic == null)
            {
                CreepyMusic = SoundBank1.GetCue("CreepyMusic1");
                CreepyMusic.Play();
            }
            else if (CreepyMusic.IsPaused)
            {
                CreepyMusic.Resume();
            }
        }
        public void StopCreepyMusic()
        {
            CreepyMusicPlaying = false;
            // If no creepy cue has been created yet, there is nothing to pause and only the flag
            // changes.
            if (CreepyMusic == null)
            {
            }
            else if (CreepyMusic.IsPlaying)
            {
                // Pausing rather than stopping lets a later PlayCreepyMusic resume from the same
                // point.
                CreepyMusic.Pause();
            }
        }
    }//end of Sound Generator
}
