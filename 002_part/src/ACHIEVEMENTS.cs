/// <summary>
/// Achievements. The number indexes VALVIVEXGameCenter.achievementName (66 ids, 0..65), so every
/// value stays inside it: an index past 65 would throw in setAchievement/increaseAchievement.
/// Ids with a target in achievementCount are counters (increaseAchievement); the others are set
/// once (setAchievement). Names left over from other titles that have no id of their own share
/// the id of the achievement that counts the same thing.
/// </summary>
public enum ACHIEVEMENTS
{
	//Normal
	NORMAL_ARCADE_MODE_CLEAR_1 = 0,
	NORMAL_ARCADE_MODE_CLEAR_2 = 1,
	NORMAL_ARCADE_MODE_CLEAR_3 = 2,
	NORMAL_ARCADE_MODE_CLEAR_4 = 3,
	NIGHTMARE_ARCADE_MODE_CLEAR_1 = 4,
	NIGHTMARE_ARCADE_MODE_CLEAR_2 = 5,
	NIGHTMARE_ARCADE_MODE_CLEAR_3 = 6,
	NIGHTMARE_ARCADE_MODE_CLEAR_4 = 7,
	HELL_ARCADE_MODE_CLEAR_1 = 8,
	HELL_ARCADE_MODE_CLEAR_2 = 9,
	HELL_ARCADE_MODE_CLEAR_3 = 10,
	HELL_ARCADE_MODE_CLEAR_4 = 11,
	PLAY_NIGHTMARE = 12,
	PLAY_HELL = 13,
	VALVIVEX_ACHV_24_POISON_ATTACK_BLOCKED_824x500 = 14,	// 10
	VALVIVEX_ACHV_25_POISON_ATTACK_BLOCKED = 15,			// 50
	LOSE_100_LIFE = 16,				// 100
	LOSE_500_LIFE = 17,				// 500
	LOSE_1000_LIFE = 18,			// 1000
	LOSE_2000_LIFE = 19,			// 5000
	VALVIVEX_ACHV_GOT_HIT_5 = 20,	// 10000
	VALVIVEX_ACHV_GOT_HIT_6 = 21,	// 50000
	KILL_100_NORMALS = 22,
	KILL_500_NORMALS = 23,
	KILL_100_ARMOURS = 24,
	KILL_500_ARMOURS = 25,
	KILL_100_BOMBS = 26,
	KILL_500_BOMBS = 27,
	KILL_100_SPITTERS = 28,
	KILL_500_SPITTERS = 29,
	KILL_100_REGENERATORS = 30,
	KILL_500_REGENERATORS = 31,
	KILL_100_IMMORTALS = 32,
	KILL_500_IMMORTALS = 33,
	ALL_100 = 34,
	ALL_500 = 35,
	ALL_1000 = 36,
	ALL_5000 = 37,
	ALL_10000 = 38,
	NIGHTMARE_5_NO_DEAD_COMPLETE = 39,
	//Web
	NIGHTMARE_10_NO_DEAD_COMPLETE = 40,
	NIGHTMARE_15_NO_DEAD_COMPLETE = 41,
	GETACOIN = 42,					// 20
	COIN1HOUND = 43,				// 100
	GET2000COIN = 44,				// 200
	COIN5HOUND = 45,				// 500
	ACH_HURT_CIVILIAN_1 = 46,		// 10
	ACH_HURT_CIVILIAN_2 = 47,		// 20
	ACH_HURT_CIVILIAN_3 = 48,		// 20
	ACH_HURT_CIVILIAN_4 = 49,		// 100
	USE2000COIN = 50,				// 50000
	USE5000COIN = 51,				// 100000
	USE10000COIN = 52,				// 500000
	LIFE5OR6 = 53,
	ALLSHIELD = 54,
	//Evo
	ALLBALL = 55,
	SHIELDABLE10 = 56,				// 10 collectibles (Trophy)
	DESTROYBRICK30 = 57,			// 20
	BALLFRENZY30 = 58,				// 30
	USE_CANNON_BALLS = 59,
	USE_ICE_BALLS = 60,
	USE_MAGNET_BALLS = 61,
	USE_THUNDER_BALLS = 62,
	USE_SHOT_BALLS = 63,
	USE_TOXIC_BALLS = 64,
	SUPERMAN = 65,

	// Life lost to a tentacle, a poison spit, a bomb or the first boss: the same life-lost
	// counters as LOSE_*_LIFE, level by level (no hit raises two names of one id).
	VALVIVEX_ACHV_GOT_HIT_824x500 = LOSE_100_LIFE,
	VALVIVEX_ACHV_GOT_HIT_2 = LOSE_500_LIFE,
	VALVIVEX_ACHV_GOT_HIT_3 = LOSE_1000_LIFE,
	VALVIVEX_ACHV_GOT_HIT_4 = LOSE_2000_LIFE,
	BOMBOUT_FIRST_SUFFER1 = LOSE_100_LIFE,
	BOMBOUT_FIRST_SUFFER2 = LOSE_500_LIFE,
	BOMBOUT_FIRST_SUFFER3 = LOSE_1000_LIFE,
	BOMBOUT_FIRST_SUFFER4 = LOSE_2000_LIFE,

	// Winning a stage after taking a punch, as LIFE5OR6 on the first boss's stage.
	BOMBOUT_PLUSUP1 = LIFE5OR6,

	// Extra kill counters of other titles (spitter, bomb and boss kills). Each kill is already
	// counted by KILL_*/ALL_*, so sharing one of those ids would count it twice. They share the
	// id of SUPERMAN, which has no target: increaseAchievement only keeps their running count
	// and reports nothing.
	eBlitzExpertEasy = SUPERMAN,
	eBlitzExpertNormal = SUPERMAN,
	eSkirmishVirtuosoEasy = SUPERMAN,
	eSkirmishVirtuosoNormal = SUPERMAN,
	eSkirmishVirtuosoHard = SUPERMAN,
	eSkirmishVirtuosoApoc = SUPERMAN,
	eSkirmishVirtuosoLegend = SUPERMAN,
	BOMBOUT_BOMB_EXPLOSIVE1 = SUPERMAN,
	BOMBOUT_BOMB_EXPLOSIVE2 = SUPERMAN,
	BOMBOUT_BOMB_EXPLOSION1 = SUPERMAN,
	BOMBOUT_BOMB_EXPLOSION2 = SUPERMAN,
	BOMBOUT_BOMB_EXPLOSION3 = SUPERMAN,
	BOMBOUT_BOMB_EXPLOSION4 = SUPERMAN,
	BOMBOUT_BOMB_EXPLOSION5 = SUPERMAN,
	BOMBOUT_BOSSOUT1 = SUPERMAN,
	BOMBOUT_BOSSOUT2 = SUPERMAN,
	BOMBOUT_BOSSOUT3 = SUPERMAN,
	BOMBOUT_BOSSOUT4 = SUPERMAN,
	eBossBlitzEasy = SUPERMAN,
	eBossBlitzNormal = SUPERMAN,
	eBossBlitzHard = SUPERMAN,
	eBossBlitzLegendary = SUPERMAN
}
