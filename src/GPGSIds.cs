/// <summary>
/// Holds string constants used as achievement and leaderboard IDs, so callers refer to them by name
/// instead of writing the strings inline.
/// </summary>
public static class GPGSIds
{

    public const string achievement_dummy5 = "ACHIEVEMENT_DUMMY5_ID";

    public const string leaderboard_ = "LEADERBOARD_ID";

    public const string achievement_dummy1 = "ACHIEVEMENT_DUMMY1_ID";

    public const string achievement_dummy2 = "ACHIEVEMENT_DUMMY2_ID";

    public const string achievement_dummy3 = "ACHIEVEMENT_DUMMY3_ID";

    public const string achievement_dummy4 = "ACHIEVEMENT_DUMMY4_ID";
}
