namespace DuterteQuiz
{
    /// <summary>
    /// Class containing a mapping from human-readable name to id for
    /// all achievements and leaderboards.
    /// </summary>
    public static class GPGSIDs
    {
        /// <summary>
        /// Leaderboard that MainScript.SaveBestScore reports the saved best score to. These are
        /// compile-time constants, so callers must be rebuilt when one changes.
        /// </summary>
        public const string leaderboard_top_dutertards = "YOUR_LEADERBOARD_ID";

        public const string achievement_huli_ka = "YOUR_ACHIEVEMENT_ID_1";

        public const string achievement_first_timer = "YOUR_ACHIEVEMENT_ID_2";

        public const string achievement_third_bust = "YOUR_ACHIEVEMENT_ID_3";

        public const string package_name = "YOUR_PACKAGE_NAME";

        public const string achievement_second_bust = "YOUR_ACHIEVEMENT_ID_4";

        public const string achievement_quiz_complete = "YOUR_ACHIEVEMENT_ID_5";
    }
}
