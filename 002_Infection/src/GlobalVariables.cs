namespace Infection
{
    /// <summary>
    /// Values shared by the whole game.
    /// </summary>
    static class GlobalVariables
    {
        /// <summary>
        /// Global scale for collision depths and pushes; at 1 the numbers act as written.
        /// </summary>
        public static float Coefficient = 1f;
    }
}
