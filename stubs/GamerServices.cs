// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices, which MonoGame does not have.
// Sign-in and the marketplace are services that are not rebuilt here: a local profile is signed
// in on the connected pad, no system overlay is ever shown, and the game always runs as a trial.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The component the game adds so gamer services are updated with the game loop. Nothing
    /// here needs updating.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    /// <summary>
    /// A gamer; only the signed-in kind is used.
    /// </summary>
    public abstract class Gamer
    {
        private static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        /// <summary>
        /// The gamers signed in on each pad; null where nobody is.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }
    }

    /// <summary>
    /// A local profile signed in on one pad.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        internal SignedInGamer()
        {
        }
    }

    /// <summary>
    /// The signed-in gamers by pad.
    /// </summary>
    public class SignedInGamerCollection
    {
        private readonly Dictionary<PlayerIndex, SignedInGamer> gamers = new Dictionary<PlayerIndex, SignedInGamer>();

        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                SignedInGamer gamer;
                gamers.TryGetValue(index, out gamer);
                return gamer;
            }
        }

        internal void SignIn(PlayerIndex index)
        {
            if (!gamers.ContainsKey(index))
            {
                gamers[index] = new SignedInGamer();
            }
        }
    }

    /// <summary>
    /// The system guide: sign-in, trial state and marketplace.
    /// </summary>
    public static class Guide
    {
        private static bool trialMode = true;

        /// <summary>
        /// No system overlay is ever shown here.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Nothing can be bought here, so the game always runs as a trial.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return trialMode; }
        }

        /// <summary>
        /// For tests only: sets what IsTrialMode answers.
        /// </summary>
        public static bool SimulateTrialMode
        {
            set { trialMode = value; }
        }

        /// <summary>
        /// Signs a local profile in on the first paneCount connected pads, so the next update
        /// finds it in Gamer.SignedInGamers.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (PlayerIndex player = PlayerIndex.One; player <= PlayerIndex.Four && paneCount > 0; player++)
            {
                if (GamePad.GetState(player).IsConnected)
                {
                    Gamer.SignedInGamers.SignIn(player);
                    paneCount--;
                }
            }
        }

        /// <summary>
        /// There is no marketplace here: nothing is bought and the game stays in trial.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }
}
