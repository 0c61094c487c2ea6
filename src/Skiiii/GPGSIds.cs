/*
 * Holds string constants, named for achievements and a leaderboard, in one static class so each
 * identifier value is defined in a single place for other code to read.
 */
namespace Skiiii
{
    /// <summary>
    /// Being static with only const fields, the class keeps no state; const values are compiled
    /// into the code that reads them, so changing one means rebuilding callers.
    /// </summary>
    public static class GPGSIds 
    {
        /// <summary>
        /// Declaration order doesn't follow the point counts in the names and has no effect on any
        /// value.
        /// </summary>
        public const string achievement_300_points = "YOUR_ACHIEVEMENT_300_POINTS_ID";
        public const string achievement_100_points = "YOUR_ACHIEVEMENT_100_POINTS_ID";
        public const string achievement_200_points = "YOUR_ACHIEVEMENT_200_POINTS_ID";
        public const string achievement_1000_points = "YOUR_ACHIEVEMENT_1000_POINTS_ID";
        public const string achievement_hobbyist = "YOUR_ACHIEVEMENT_HOBBYIST_ID";
        public const string achievement_500_points = "YOUR_ACHIEVEMENT_500_POINTS_ID";
        /// <summary>
        /// The only constant named for a leaderboard; every other constant here is named for an
        /// achievement.
        /// </summary>
        public const string leaderboard_top_skiiiiers = "YOUR_LEADERBOARD_TOP_SKIIIIERS_ID";
        public const string achievement_dedicated_to_the_bone = "YOUR_ACHIEVEMENT_DEDICATED_TO_THE_BONE_ID";
        public const string achievement_robo = "YOUR_ACHIEVEMENT_ROBO_ID";
        public const string achievement_10_points = "YOUR_ACHIEVEMENT_10_POINTS_ID";
        public const string achievement_the_pro = "YOUR_ACHIEVEMENT_THE_PRO_ID";
        public const string achievement_2000_points = "YOUR_ACHIEVEMENT_2000_POINTS_ID";
    }
}
