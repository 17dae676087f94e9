/*
 * At start-up, ensures a player name exists in PlayerPrefs, then either builds a new default.sav
 * (version stamp and zeroed missions) or loads the existing one. In both cases LoadStats copies
 * saved values into the static STATS and GLOBAL fields, and the save is written once at the end.
 */
using UnityEngine;

public class Setup : MonoBehaviour
{
	void Start () {
		GLOBAL.STARTUPITEM3_UNLOCKED = 0;
		GLOBAL.STARTUPITEM4_UNLOCKED = 0;
		GLOBAL.STARTUPITEM2_UNLOCKED = 0;
		GLOBAL.STARTUPITEM1_UNLOCKED = 0;

		// An empty stored name is treated the same as a missing one and replaced with "Player".
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("PlayerName"))){
			PlayerPrefs.SetString("PlayerName", "Player");
		}

		// First-run branch: no save file exists yet, so the mission keys are created here.
		if(!SaveGame.Exists("default.sav")){
			SaveGame.SetInt("VERSION", GLOBAL.GAMEVERSION);
			SetupMissions();
			// The stats keys were not set above, so each is read back as its 0 default.
			LoadStats();
		}
		else{
			// Loading must come before LoadStats, or the static fields would be filled with
			// defaults instead of the saved values.
			SaveGame.Load();
			LoadStats();

			// The version is stamped after loading, so a file written by an older version gets the
			// current GLOBAL.GAMEVERSION when it is saved below.
			SaveGame.SetInt("VERSION", GLOBAL.GAMEVERSION);
		}
		// Runs in both branches, so a first run also writes the new file to disk.
		SaveGame.Save ();
	}
	
	/* -- CURRENTMISSIONS -- */
	void SetupMissions(){
		for(int i=1; i<=GLOBAL.MISSIONS; i++){
			SaveGame.SetInt("MISSION"+i, 0);
		}
		SaveGame.SetInt("ACTIVEMISSION1", 1);
		SaveGame.SetInt("ACTIVEMISSION2", 2);
		SaveGame.SetInt("ACTIVEMISSION3", 3);
	}

	// Load stats
	void LoadStats(){
		STATS.GAMESPLAYED = SaveGame.GetInt ("GAMESPLAYED",0);
		STATS.HIGHSCORE = SaveGame.GetInt ("HIGHSCORE",0);
		STATS.XP = SaveGame.GetInt ("XP",0);
		STATS.TIME = SaveGame.GetFloat ("TIME",0f);
		STATS.ENEMIESKILLED = SaveGame.GetInt ("ENEMIESKILLED",0);
		STATS.ENEMIESKILLED_STOPSTART = SaveGame.GetInt ("ENEMIESKILLED_STOPSTART",0);
		STATS.ENEMIESKILLED_STANDARD = SaveGame.GetInt ("ENEMIESKILLED_STANDARD",0);
		STATS.ENEMIESKILLED_RABBID = SaveGame.GetInt ("ENEMIESKILLED_RABBID",0);
		STATS.ENEMIESKILLED_BLACKHOLE = SaveGame.GetInt ("ENEMIESKILLED_BLACKHOLE",0);
		STATS.ENEMIESKILLED_BARRICADES = SaveGame.GetInt ("ENEMIESKILLED_BARRICADES",0);
		STATS.ENEMIESKILLED_LITTLEFRIEND = SaveGame.GetInt ("ENEMIESKILLED_LITTLEFRIEND",0);
		STATS.ENEMIESKILLED_MISSILES = SaveGame.GetInt ("ENEMIESKILLED_MISSILES",0);
		STATS.ENEMIESKILLED_BYBIGDISKS = SaveGame.GetInt ("ENEMIESKILLED_BYBIGDISKS",0);
		STATS.ENEMIESKILLED_BYINTERRUPT = SaveGame.GetInt ("ENEMIESKILLED_BYINTERRUPT",0);
		STATS.ENEMIESKILLED_INBULLETTIME = SaveGame.GetInt ("ENEMIESKILLED_INBULLETTIME",0);
		STATS.DISKSSHOT = SaveGame.GetInt ("DISKSSHOT",0);
		STATS.POWERDISKSSHOT = SaveGame.GetInt ("POWERDISKSSHOT",0);
		STATS.BIGDISKSSHOT = SaveGame.GetInt ("BIGDISKSSHOT",0);
		STATS.FIREWALLSAVES = SaveGame.GetInt ("FIREWALLSAVES",0);
		STATS.BONUSCOUNT_X1 = SaveGame.GetInt ("BONUSCOUNT_X1",0);
		STATS.BONUSCOUNT_X2 = SaveGame.GetInt ("BONUSCOUNT_X2",0);
		STATS.BONUSCOUNT_X3 = SaveGame.GetInt ("BONUSCOUNT_X3",0);
		STATS.BONUSCOUNT_X4 = SaveGame.GetInt ("BONUSCOUNT_X4",0);
		STATS.WALLSHOTS = SaveGame.GetInt ("WALLSHOTS",0);
		// The unlock flags come from the PERK_*_UNLOCKED keys: item 1 is FIREWALL, 2 is ITEMGAUGE,
		// 3 is AIMSHOT and 4 is SLOWBOUNCE.
		GLOBAL.STARTUPITEM3_UNLOCKED = SaveGame.GetInt ("PERK_AIMSHOT_UNLOCKED",0);
		GLOBAL.STARTUPITEM4_UNLOCKED = SaveGame.GetInt ("PERK_SLOWBOUNCE_UNLOCKED",0);
		GLOBAL.STARTUPITEM2_UNLOCKED = SaveGame.GetInt ("PERK_ITEMGAUGE_UNLOCKED",0);
		GLOBAL.STARTUPITEM1_UNLOCKED = SaveGame.GetInt ("PERK_FIREWALL_UNLOCKED",0);
		// These perk values are separate keys from the unlock flags above.
		STATS.PERK_AIMSHOT = SaveGame.GetInt ("PERK_AIMSHOT",0);
		STATS.PERK_ITEMGAUGE = SaveGame.GetInt ("PERK_ITEMGAUGE",0);
		STATS.PERK_SLOWBOUNCE = SaveGame.GetInt ("PERK_SLOWBOUNCE",0);
		STATS.PERK_FIREWALL = SaveGame.GetInt ("PERK_FIREWALL",0);
		STATS.ITEM_3DISKS = SaveGame.GetInt ("ITEM_3DISKS",0);
		STATS.ITEM_BIGDISKS = SaveGame.GetInt ("ITEM_BIGDISKS",0);
		STATS.ITEM_POWERDISKS = SaveGame.GetInt ("ITEM_POWERDISKS",0);
		STATS.ITEM_BULLETTIME = SaveGame.GetInt ("ITEM_BULLETTIME",0);
		STATS.ITEM_INTERRUPT = SaveGame.GetInt ("ITEM_INTERRUPT",0);
		STATS.MULTIPLIER_X2 = SaveGame.GetInt ("MULTIPLIER_X2",0);
		STATS.MULTIPLIER_X4 = SaveGame.GetInt ("MULTIPLIER_X4",0);
		STATS.MULTIPLIER_X8 = SaveGame.GetInt ("MULTIPLIER_X8",0);
		STATS.MULTIPLIER_X16 = SaveGame.GetInt ("MULTIPLIER_X16",0);
		STATS.MULTIPLIER_X32 = SaveGame.GetInt ("MULTIPLIER_X32",0);
		STATS.MULTIPLIER_X64 = SaveGame.GetInt ("MULTIPLIER_X64",0);
		STATS.MULTIPLIER_X128 = SaveGame.GetInt ("MULTIPLIER_X128",0);
		STATS.MULTIPLIER_X256 = SaveGame.GetInt ("MULTIPLIER_X256",0);
		STATS.MULTIPLIER_X512 = SaveGame.GetInt ("MULTIPLIER_X512",0);
		STATS.MULTIPLIER_X1024 = SaveGame.GetInt ("MULTIPLIER_X1024",0);
		STATS.MULTIPLIER_X2048 = SaveGame.GetInt ("MULTIPLIER_X2048",0);
		STATS.MULTIPLIER_X4096 = SaveGame.GetInt ("MULTIPLIER_X4096",0);
		STATS.MULTIPLIER_X8192 = SaveGame.GetInt ("MULTIPLIER_X8192",0);
		STATS.MULTIPLIER_X16384 = SaveGame.GetInt ("MULTIPLIER_X16384",0);
		STATS.MULTIPLIER_X32768 = SaveGame.GetInt ("MULTIPLIER_X32768",0);
	}
}
