/// <summary>
/// Achievement and leaderboard ids for Google Play Games.
/// </summary>
public static class FreeFallGooglePlayRescources
{
	/// <summary>
	/// Each constant is an id passed to the Play Games helper. WardrobeGallery.BuyOutfit completes
	/// exactly one of three achievements here, chosen by the outfit type of the item bought.
	/// </summary>
	public const string achievement_100_splats = "ACHIEVEMENT_100_SPLATS_ID";
	public const string achievement_10_tunnels = "ACHIEVEMENT_10_TUNNELS_ID";
	public const string achievement_balloon_pro = "ACHIEVEMENT_BALLOON_PRO_ID";
	public const string achievement_death_wish = "ACHIEVEMENT_DEATH_WISH_ID";
	public const string achievement_50_tunnels = "ACHIEVEMENT_50_TUNNELS_ID";
	/// <summary>
	/// Completed by WardrobeGallery.BuyOutfit when a headwear item (outfit type 0) is bought.
	/// </summary>
	public const string achievement_nice_lid = "ACHIEVEMENT_NICE_LID_ID";
	public const string achievement_balloon_master = "ACHIEVEMENT_BALLOON_MASTER_ID";
	public const string achievement_tunnel_novice = "ACHIEVEMENT_TUNNEL_NOVICE_ID";
	public const string achievement_guardian_angel = "ACHIEVEMENT_GUARDIAN_ANGEL_ID";
	public const string achievement_10_splats = "ACHIEVEMENT_10_SPLATS_ID";
	public const string achievement_balloon_collector = "ACHIEVEMENT_BALLOON_COLLECTOR_ID";
	public const string achievement_tunnel_pro = "ACHIEVEMENT_TUNNEL_PRO_ID";
	public const string achievement_proximity_pro = "ACHIEVEMENT_PROXIMITY_PRO_ID";
	public const string achievement_100_tunnels = "ACHIEVEMENT_100_TUNNELS_ID";
	public const string achievement_first_tunnel = "ACHIEVEMENT_FIRST_TUNNEL_ID";
	public const string achievement_balloon_hoarder = "ACHIEVEMENT_BALLOON_HOARDER_ID";
	public const string achievement_tunnel_explorer = "ACHIEVEMENT_TUNNEL_EXPLORER_ID";
	public const string achievement_balloon_novice = "ACHIEVEMENT_BALLOON_NOVICE_ID";
	public const string achievement_death_defier = "ACHIEVEMENT_DEATH_DEFIER_ID";
	/// <summary>
	/// Completed by WardrobeGallery.BuyOutfit when a clothing item (outfit type 1) is bought.
	/// </summary>
	public const string achievement_new_threads = "ACHIEVEMENT_NEW_THREADS_ID";
	public const string achievement_tunnel_conqueror = "ACHIEVEMENT_TUNNEL_CONQUEROR_ID";
	public const string achievement_50_splats = "ACHIEVEMENT_50_SPLATS_ID";
	/// <summary>
	/// Completed by WardrobeGallery.BuyOutfit when a footwear item (outfit type 2) is bought.
	/// </summary>
	public const string achievement_shoe_shopper = "ACHIEVEMENT_SHOE_SHOPPER_ID";
	public const string achievement_999_splats = "ACHIEVEMENT_999_SPLATS_ID";
	public const string achievement_999_tunnels = "ACHIEVEMENT_999_TUNNELS_ID";
	public const string achievement_splat = "ACHIEVEMENT_SPLAT_ID";
	public const string achievement_risky_flying = "ACHIEVEMENT_RISKY_FLYING_ID";
	public const string achievement_balloon_chaser = "ACHIEVEMENT_BALLOON_CHASER_ID";
	/// <summary>
	/// This is the only leaderboard id in the class; every other constant is an achievement id, so
	/// code that submits a score must use this one.
	/// </summary>
	public const string leaderboard_high_score = "LEADERBOARD_HIGH_SCORE_ID";
	public const string achievement_tunnel_destroyer = "ACHIEVEMENT_TUNNEL_DESTROYER_ID";
}
