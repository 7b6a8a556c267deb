namespace Zalvimex.Core.Decoders.Contracts.CoverageWeights
{
    /// <summary>
    /// Weight assignments for basketball sport
    /// </summary>
    static class Basketball
    {
        /// <summary>
        /// These weights sum to 100, so a full reading scores 100.
        /// </summary>
        public const int Clock = 30, HomeScore = 20, GuestScore = 20, Posession = 10, Period = 8, HomeTeamName = 6, GuestTeamName = 6;
    }

    /// <summary>
    /// Weight assignments for football sport
    /// </summary>
    static class Football
    {
        /// <summary>
        /// Three weights of 20 plus eight weights of 5 also sum to 100.
        /// </summary>
        public const int Clock = 20, HomeScore = 20, GuestScore = 20, Posession = 5, Down = 5, ToGo = 5, BallOn = 5, Flag = 5, Quarter = 5, HomeTeamName = 5, GuestTeamName = 5;
    }

    /// <summary>
    /// Weight assignments for soccer sport
    /// </summary>
    static class Soccer
    {
        /// <summary>
        /// These weights sum to 104, so the same score means a different fraction here than for
        /// basketball or football.
        /// </summary>
        public const int Clock = 25, HomeScore = 20, GuestScore = 20, Period = 7, HomeTimeOuts = 10, GuestTimeOuts = 10, HomeTeamName = 6, GuestTeamName = 6;
    }
}
