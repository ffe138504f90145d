/// <summary>
/// String constants naming ten achievements and one highest-score leaderboard, so callers refer to
/// them through named fields instead of repeated literals. Because they are const, each value is
/// copied into any assembly that uses it.
/// </summary>
public static class GPGSIds
{
    public const string achievement_assassin_x = "ACHIEVEMENT_ASSASSIN_X_ID";
    public const string achievement_gun_swindler = "ACHIEVEMENT_GUN_SWINDLER_ID";
    public const string achievement_headhunter = "ACHIEVEMENT_HEADHUNTER_ID";
    public const string achievement_master_shot = "ACHIEVEMENT_MASTER_SHOT_ID";
    public const string achievement_rank_eagle = "ACHIEVEMENT_RANK_EAGLE_ID";
    public const string achievement_rank_falcon = "ACHIEVEMENT_RANK_FALCON_ID";
    public const string achievement_rank_thunderbird = "ACHIEVEMENT_RANK_THUNDERBIRD_ID";
    public const string achievement_super_human = "ACHIEVEMENT_SUPER_HUMAN_ID";
    public const string achievement_super_sniper = "ACHIEVEMENT_SUPER_SNIPER_ID";
    public const string achievement_thug_torment = "ACHIEVEMENT_THUG_TORMENT_ID";
    public const string leaderboard_highest_score = "LEADERBOARD_HIGHEST_SCORE_ID";
}
