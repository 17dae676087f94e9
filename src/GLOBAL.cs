/*
 * Holds game-wide settings and per-round state as public static fields that every script reads and
 * writes directly. Controller.Start resets most of the round fields, so the initial values here
 * matter mainly for the first scene and for fields that Start does not touch.
 */
using UnityEngine;

public class GLOBAL : MonoBehaviour {

	public static int GAMEVERSION = 10000;
	public static string BUNDLEID = "com.LorvoNo.Diskobolos";
	public static string LEADERBOARDID = "Leaderboard001";
	
	/// <summary>
	/// Controller.Update skips the timer and game over handling while this is true.
	/// </summary>
	public static bool GAMEPAUSED = false;
	/// <summary>
	/// Controller.Update watches this flag and starts the game over sequence the first time it sees
	/// it true.
	/// </summary>
	public static bool GAMEOVER = false;
	
	/// <summary>
	/// Applied in Controller.Awake as Application.targetFrameRate.
	/// </summary>
	public static int FRAMERATE = 30;
	public static float MENUFADESPEED = 0.5f;
	public static float FPS = 0.0f;
	
	//Difficulty managment
	//Enemy types
	public static int DIFFICULTYLEVEL = 1;
	/// <summary>
	/// Seconds between difficulty raises, used both as the delay and as the repeat rate of
	/// InvokeRepeating. Level 5 is reached after 4 raises, which is 34 seconds.
	/// </summary>
	public static float DIFFICULTYRAISE = 8.5f;
	public static float ENEMYDIFFICULTYRAISE = 20.0f;
	public static int POINTS = 0;
	public static int ITEMGAUGE = 0;
	public static int ITEMGAUGEACTIVATEATPOINTS = 500;
	public static float ITEMGAUGELIMITFACTOR = 0.2f;
	public static int ITEMGAUGERAISE = 100;
	public static int DISKCOUNT = 0;
	public static int MAXDISKCOUNT = 2;
	public static int ENEMYCOUNT = 0;
	/// <summary>
	/// Upper bound for MAXENEMYINSTANCES while difficulty rises.
	/// </summary>
	public static int MAXENEMYCOUNT = 13;
	public static int ENEMYPOINTS = 10;
	/// <summary>
	/// Half-width of the spawn coordinate list: 6 gives the 13 values -6 to 6.
	/// </summary>
	public static int COORDBOUNDARY = 6;
	/// <summary>
	/// Starts at 5 each round and grows by one per difficulty raise up to MAXENEMYCOUNT.
	/// </summary>
	public static int MAXENEMYINSTANCES = 5;
	public static int TOTALENEMYCOUNT = 0;
	public static float TIMESTEP = 1.0f;
	public static int SPAWNWIDTH = 65;
	public static int XCOORDINATESFACTOR = 5;
	/// <summary>
	/// Doubled every MULTIPLIERLEVELRAISE levels while it is below MAXBASICMULTIPLIER.
	/// </summary>
	public static int BASICMULTIPLIER = 2;
	public static int BONUSDISKMULITPLIER = 4;
	public static int BONUSDISKMULITPLIERBLACKHOLE = 2;
	/// <summary>
	/// Controller.Start replaces this with 5 at the start of each round.
	/// </summary>
	public static int MULTIPLIERLEVELRAISE = 10; 
	/// <summary>
	/// Time.time when the class first initialises; Controller.Start sets it to 0 and Update then
	/// holds the elapsed round time to one decimal.
	/// </summary>
	public static float TIMER = Time.time;
	public static int ACTIVATEDITEM = 0;
	public static float ITEMRESETTIMER = 15.0f;
	public static bool ITEMREADY = false;
	public static bool ITEMRECEIVED = false;	
	public static float MULTIPLIERALPHA = 0.4f;
	public static float MULTIPLIERSCALEFACTOR = 0.075f;
	public static float BULLETTIMESCALE = 1.0f;
	public static float SCROLLSPEED = 2.0f;
	public static bool SCROLLFIELD = false;
	/// <summary>
	/// Selects the barricade layout; Controller handles values 0 to 6 when it removes black hole
	/// slots and adds them back.
	/// </summary>
	public static int BARRICADESPOSITION = 0;
	//PERKS ############################################
	public static int FASTERITEMGAUGEMULTIPLIER = 2;
	public static float BOUNCEITEMFACTOR = 0.7f;
	//MISSIONS
	public static int MISSIONS = 50;
	//SHOOTING
	public static int MISSILEDAMAGE = 15;
	public static float MISSILESPEED = 15.0f;
	public static float LITTLEFRIEND_SHOOTINTERVAL = 3.0f;
	//GAME MULTIPLIER
	public static int MAXMULTIPLIER = 32768;
	/// <summary>
	/// Doubling from 2 stops at 512, because 256 passes the less-than check once more and 512 does
	/// not.
	/// </summary>
	public static int MAXBASICMULTIPLIER = 512;
	//Sound
	public static bool DISABLESOUND_BG = false;
	public static bool DISABLESOUND = false;
	public static bool DISABLESOUND_VOICE = false;
	//STARTUP ITEMS
	public static int STARTUPITEM1_UNLOCKED = 0;
	public static int STARTUPITEM2_UNLOCKED = 0;
	public static int STARTUPITEM3_UNLOCKED = 0;
	public static int STARTUPITEM4_UNLOCKED = 0;
	/// <summary>
	/// Chosen startup items; Controller.Start switches on items 1 and 3 and counts all four in
	/// STATS.
	/// </summary>
	public static bool STARTUPITEM1 = false;
	public static bool STARTUPITEM2 = false;
	public static bool STARTUPITEM3 = false;
	public static bool STARTUPITEM4 = false;
	//MISSION STUFF
	public static int DISKSINBLACKHOLES = 0;
	public static bool NOWALLSHOTS30SECONDS = false;
	public static bool X128COMBO = false;
	public static bool X512COMBO = false;
	public static bool X256COMBO_NOWALL = false;
	public static bool X2048COMBO = false;
	public static bool X16384COMBO = false;
	public static bool X2048COMBO_NOWALL = false;
	public static bool MAXCOMBO = false;
	public static bool MAXCOMBO_BIGDISKINBLACKHOLE = false;
	public static bool MAXCOMBO_POWERDISKINBLACKHOLE = false;
	public static bool MAXCOMBO_FOR30SECS = false;
	public static bool MAXCOMBO_MISSION39 = false;
	public static bool MAXCOMBO_MISSION45 = false;
	
	public static bool THREEDISKSONFIELD = false;
	public static bool MISSION08 = false;
	public static bool MISSION09 = false;
	public static bool MISSION20 = false;
	public static bool MISSION21 = false;
	public static bool MISSION23 = false;
	public static bool MISSION24 = false;
	public static bool MISSION25 = false;
	public static bool MISSION27 = false;
	public static bool MISSION29 = false;
	public static bool MISSION40 = false;
	public static bool MISSION46 = false;
	
	//ACHIEVEMENTS
	public static int OLDXP = 0;
	public static bool FIRSTPLAY = false;
	public static bool ANIMATEACTIVEMISSION1 = false;
	public static bool ANIMATEACTIVEMISSION2 = false;
	public static bool ANIMATEACTIVEMISSION3 = false;
	/// <summary>
	/// Set true by Controller.Start when no active mission slot holds a mission.
	/// </summary>
	public static bool ISCHAMPION = false;
	public static bool ACHIEVEMENT006 = false;
	public static bool ACHIEVEMENT041 = false;
	public static bool ACHIEVEMENT043 = false;
	public static bool ACHIEVEMENT044 = false;
	public static bool ACHIEVEMENT046 = false;
	public static bool ACHIEVEMENT047 = false;
	public static bool ACHIEVEMENT048 = false;
	public static bool ACHIEVEMENT049 = false;
	public static bool ACHIEVEMENT050 = false;
	public static bool ACHIEVEMENT052 = false;
	
	//AUDIO CHECKS
	public static bool AUDIO_MISSIONACCOMPLISHED = false;
	public static bool AUDIO_NEWHIGHSCORE = false;
		
	//ROUND STATISTICS
	public static int ENEMYKILLPERROUND = 0;
	public static int ENEMYKILLBLACKHOLEPERROUND = 0;
	public static int ENEMYKILLMOVINGBLACKHOLEPERROUND = 0;
	public static int MISSILESSHOTPERROUND = 0;
	public static int MISSILESHITPERROUND = 0;
	public static int MISSILESHITINBLACKHOLEPERROUND = 0;
	public static int ITEMSUSEDPERROUND = 0;
	public static int ITEM3DISKSSUSEDPERROUND = 0;
	public static int ITEMINTERRUPTUSEDPERROUND = 0;
	public static int DISKSUSEDPERROUND = 0;
	public static int WALLSHOTSPERROUND = 0;
	public static int DISKSDESTROYEDONBARRICADESPERROUND = 0;
	public static int DISKSINBLACKHOLEDESTROYEDONBARRICADESPERROUND = 0;
	public static int DISKSSHOTPERROUND = 0;
	public static int INSANEBONUSESPERROUND = 0;
	public static int USELESSDISKSPERROUND = 0;
	
	//ENEMIES LEVELS
	public static int ENEMYSTOPSTART = 1;
	public static int ENEMYSTANDARD = 3;
	public static int ENEMYBLACKHOLE = 5;
	public static int ENEMYRABBID = 8;
	public static int ENEMYBARRICADE = 13;
	public static int ENEMYLITTLEFRIEND = 18;
	public static int STARTSCROLLFIELD = 21;
	public static int MOVINGBLACKHOLES = 28;
	
	//CRYPTO, SAVING & STATS
	public static string ENCRYPTIONKEY = "ENCRYPTION_KEY_PLACEHOLDER_32CHR";
	public static string TWITTER_CONSUMERKEY = "TWITTER_CONSUMER_KEY";
	public static string TWITTER_CONSUMERSECRET = "TWITTER_CONSUMER_SECRET";
	public static string PLAYER_PREFS_TWITTER_USER_ID = "TwitterUserID";
	public static string PLAYER_PREFS_TWITTER_USER_SCREEN_NAME = "TwitterUserScreenName";
	public static string PLAYER_PREFS_TWITTER_USER_TOKEN = "TwitterUserToken";
	public static string PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET = "TwitterUserTokenSecret";
}
