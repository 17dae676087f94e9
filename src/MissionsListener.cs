/*
 * Holds a fixed table of 50 missions (ids 1 to 50) and a ten-step player level scale. Completion
 * is stored through SaveGame under the key "MISSION" plus the id: ReportMission writes it and
 * GetMissionStatus reads it back. CheckMissionAccomplished judges a mission only against live
 * values on GLOBAL and never touches storage. Descriptions, stars and checks are parallel switches
 * on the same id, so a new mission needs a case in each. GetPlayerLevel turns XP into a level
 * using the thresholds in GetLevelXP, and GetPlayerTitle names that level.
 */
using UnityEngine;

public class MissionsListener : ScriptableObject {

	/// <summary>
	/// Set only by the private constructor. The instance getter relies on that side effect rather
	/// than on storing the result of its own new expression.
	/// </summary>
	private static MissionsListener _instance;
	
	private MissionsListener() { _instance = this;	}
	
	/// <summary>
	/// Creates the object on first access. Because the constructor assigns _instance itself, the
	/// getter can return the field right after the bare new expression.
	/// </summary>
	private static MissionsListener instance {
		get {
			if (_instance == null) {
				new MissionsListener();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// A mission counts as done only when its stored value is exactly 1.
	/// </summary>
	public static bool GetMissionStatus(int id){

		// SaveGame.GetInt returns the default when the key is absent, so a mission that was never
		// reported reads as 0 and therefore as not accomplished.
		int status = SaveGame.GetInt("MISSION"+id, 0); 
		bool accomplished = false;
		
		// Only case 1 sets true. A stored value with no matching case, such as 2 or -1, leaves
		// accomplished at its initial false.
		switch(status){
		case 0:
			accomplished = false;
		break;
		case 1:
			accomplished = true;
		break;
		}
		
		return accomplished;
	}
	
	/// <summary>
	/// Pass 1 to mark a mission done; GetMissionStatus treats 0 or any other value as not done.
	/// SetInt replaces an existing key, and Save writes the whole table to the save file on every
	/// call. A report therefore persists at once, but each call costs a full file write.
	/// </summary>
	public static void ReportMission(int id, int accomplished){
		SaveGame.SetInt("MISSION"+id, accomplished); SaveGame.Save();

	}
	
	/// <summary>
	/// Each text holds one \n and so displays as two lines. The split pieces joined with + are
	/// constants, so they behave the same as a single literal.
	/// </summary>
	public static string GetMissionDescription(int id){

		switch(id){
			case 1:
				return "Get a nice x128\ncombo";
			break;
			
			case 2:
				return "Shoot your own disk\n" + "3 times in one round";
			break;
			
			case 3:
				return "Survive for at\nleast 1 minute";
			break;
			
			case 4:
				return "Destroy 20 missiles\nin one round";
			break;
			
			case 5:
				return "Destroy 3 BlackHoles\nin one round";
			break;
			
			case 6:
				return "Destroy 50 disks\non barricades";
			break;
			
			case 7:
				return "Activate 3 orange\nitems in one round";
			break;
			
			case 8:
				return "Bounce off the wall\n" + "5 times in a row";
			break;
			
			case 9:
				return "Shoot a disk which hit\n" + "the wall 5 times";
			break;
			
			case 10:
				return "Get a MAX combo with\n" + "a trapped Powerdisk";
			break;
			
			case 11:
				return "Get a nice x512\ncombo";
			break;
			
			case 12:
				return "Shoot your own disk\n" + "20 times in one round";
			break;
			
			case 13:
				return "Get a nice x256 combo\n" + "without hitting the wall";
			break;
			
			case 14:
				return "Get a nice x2048\ncombo";
			break;
			
			case 15:
				return "Survive for at\nleast 3 minutes";
			break;
			
			case 16:
				return "Have 3 disks simul-\n" + "taneously on the field";
			break;
			
			case 17:
				return "Destroy 3 trapped\n" + "disks on barricades";
			break;
			
			case 18:
				return "Get a MAX combo with\n" + "a trapped BigDisk";
			break;
			
			case 19:
				return "Get 3 Insane bonuses\nin one round";
			break;
			
			case 20:
				return "Shoot your own disk\n" + "after both hit the wall";
			break;
		
			case 21:
				return "Destroy at least 20\n" + "objects w/ 1 Interrupt";
			break;
			
			case 22:
				return "Survive for at\nleast 5 minutes";
			break;
			
			case 23:
				return "Shoot a power disk\n" + "through 2 barricades";
			break;
			
			case 24:
				return "Shoot your own disk\n" + "after 10 wallhits";
			break;
			
			case 25:
				return "Destroy at most 10\n" + "objects w/ 1 Interrupt";
			break;
			
			case 26:
				return "Destroy 100 enemies\nin one round";
			break;
			
			case 27:
				return "Don't get hit by a\n" + "missile for 5 minutes";
			break;
			
			case 28:
				return "Release 3 Interrupts\nin one round";
			break;
			
			case 29:
				return "Shoot your own disk,\n" + "both hit the wall x2";
			break;
			
			case 30:
				return "Don't shoot a MAX combo\n" + "disk for 30 seconds";
			break;
			
			case 31:
				return "Get hit by at least 30\n" + "missiles in one round";
			break;
			
			case 32:
				return "Release 5 Interrupts\n" + "in one round";
			break;
			
			case 33:
				return "Destroy 10 missiles\nwith a trapped disk";
			break;
			
			case 34:
				return "Destroy 3 moving\n" + "BlackHoles in one round";
			break;
			
			case 35:
				return "Activate 7 premium\n" + "items in one round";
			break;
			
			case 36:
				return "Get a nice x16384\ncombo";
			break;
			
			case 37:
				return "Shoot 30 disks without\nhitting any enemies";
			break;
			
			case 38:
				return "Destroy 500 enemies\nin one round";
			break;
			
			case 39:
				return "2 Disks in moving Black\n" + "Holes and a x1024 combo";
			break;
			
			case 40:
				return "Don't use any items and\nsurvive for 5 minutes";
			break;
			
			case 41:
				return "Shoot 250 disks\nin one round";
			break;
			
			case 42:
				return "Get a nice x2048 combo\n" + "without hitting the wall";
			break;
			
			case 43:
				return "Hit the wall 500 times\nin one round";
			break;
			
			case 44:
				return "Get a nice MAX\ncombo";
			break;
			
			case 45:
				return "2 Disks in BlackHoles\n" + "and a x256 combo";
			break;
			
			case 46:
				return "Collect 30 enemies with\na trapped disk";
			break;
			
			case 47:
				return "Get 5 Insane bonuses\nin one round";
			break;
			
			case 48:
				return "Destroy 1.000 enemies\nin one round";
			break;
			
			case 49:
				return "Destroy 10 BlackHoles\nin one round";
			break;
			
			case 50:
				return "Survive 30 seconds w/o\nhitting the wall";
			break;
		}
		
		// Any id outside 1 to 50 gets an empty description.
		return string.Empty;
	
	}

	/// <summary>
	/// Star weight of each mission, between 1 and 3 for ids 1 to 50.
	/// </summary>
	public static int GetMissionStars(int id){

		switch(id){
			case 1:
				return 1;
			break;
			
			case 2:
				return 1;
			break;
			
			case 3:
				return 1;
			break;
			
			case 4:
				return 1;
			break;
			
			case 5:
				return 1;
			break;
			
			case 6:
				return 1;
			break;
			
			case 7:
				return 2;
			break;
			
			case 8:
				return 1;
			break;
			
			case 9:
				return 2;
			break;
			
			case 10:
				return 1;
			break;
			
			case 11:
				return 1;
			break;
			
			case 12:
				return 2;
			break;
			
			case 13:
				return 1;
			break;
			
			case 14:
				return 1;
			break;
			
			case 15:
				return 2;
			break;
			
			case 16:
				return 1;
			break;
			
			case 17:
				return 2;
			break;
			
			case 18:
				return 1;
			break;
			
			case 19:
				return 2;
			break;
			
			case 20:
				return 1;
			break;
			
			case 21:
				return 2;
			break;
			
			case 22:
				return 2;
			break;
			
			case 23:
				return 1;
			break;
			
			case 24:
				return 1;
			break;
			
			case 25:
				return 3;
			break;
			
			case 26:
				return 1;
			break;
			
			case 27:
				return 3;
			break;
			
			case 28:
				return 1;
			break;
			
			case 29:
				return 3;
			break;
			
			case 30:
				return 2;
			break;
			
			case 31:
				return 1;
			break;
			
			case 32:
				return 3;
			break;
			
			case 33:
				return 2;
			break;
			
			case 34:
				return 1;
			break;
			
			case 35:
				return 3;
			break;
			
			case 36:
				return 1;
			break;
			
			case 37:
				return 1;
			break;
			
			case 38:
				return 2;
			break;
			
			case 39:
				return 3;
			break;
			
			case 40:
				return 2;
			break;
			
			case 41:
				return 1;
			break;
			
			case 42:
				return 2;
			break;
			
			case 43:
				return 2;
			break;
			
			case 44:
				return 1;
			break;
			
			case 45:
				return 3;
			break;
			
			case 46:
				return 1;
			break;
			
			case 47:
				return 3;
			break;
			
			case 48:
				return 3;
			break;
			
			case 49:
				return 2;
			break;
			
			case 50:
				return 3;
			break;
		}	
		
		// Unknown ids weigh 0 stars rather than failing.
		return 0;
	
	}

	/// <summary>
	/// Compares current GLOBAL counters and flags against each mission's target. Several missions
	/// read the same counter with different thresholds, so one value can satisfy several missions
	/// at once. For example, ENEMYKILLPERROUND at 600 satisfies ids 26 and 38 but not 48.
	/// </summary>
	public static bool CheckMissionAccomplished(int id){
	
		switch(id){
			
			case 1:
				if(GLOBAL.X128COMBO){
					return true;
				}else return false;
			break;
			
			case 2:
				// Integer division halves the counter and rounds down. A value of 6 gives 3 and
				// passes; 5 gives 2 and fails. Case 12 likewise needs at least 40.
				if(GLOBAL.DISKSSHOTPERROUND / 2 >= 3){
					return true;
				}else return false;
			break;

			case 3:
				// The TIMER thresholds 60, 180 and 300 (cases 3, 15 and 22) pair with descriptions
				// of 1, 3 and 5 minutes.
				if(GLOBAL.TIMER >= 60){
					return true;
				}else return false;
			break;
			
			case 4:
				if(GLOBAL.MISSILESSHOTPERROUND >= 20){
					return true;
				}else return false;
			break;
			
			case 5:
				if(GLOBAL.ENEMYKILLBLACKHOLEPERROUND >= 3){
					return true;
				}else return false;
			break;
			
			case 6:
				if(GLOBAL.DISKSDESTROYEDONBARRICADESPERROUND >= 50){
					return true;
				}else return false;
			break;

			case 7:
				if(GLOBAL.ITEMSUSEDPERROUND >= 3){
					return true;
				}else return false;
			break;
			
			case 8:
				if(GLOBAL.MISSION08 == true){
					return true;
				}else return false;
			break;
			
			case 9:
				if(GLOBAL.MISSION09 == true){
					return true;
				}else return false;
			break;
			
			case 10:
				if(GLOBAL.MAXCOMBO_POWERDISKINBLACKHOLE == true){
					return true;
				}else return false;
			break;
			
			case 11:
				if(GLOBAL.X512COMBO == true){
					return true;
				}else return false;
			break;
			
			case 12:
				if(GLOBAL.DISKSSHOTPERROUND / 2 >= 20){
					return true;
				}else return false;
			break;
			
			case 13:
				if(GLOBAL.X256COMBO_NOWALL == true){
					return true;
				}else return false;
			break;
			
			case 14:
				if(GLOBAL.X2048COMBO == true){
					return true;
				}else return false;
			break;
			
			case 15:
				if(GLOBAL.TIMER >= 180){
					return true;
				}else return false;
			break;
			
			case 16:
				if(GLOBAL.THREEDISKSONFIELD == true){
					return true;
				}else return false;
			break;
			
			case 17:
				if(GLOBAL.DISKSINBLACKHOLEDESTROYEDONBARRICADESPERROUND >= 3){
					return true;
				}else return false;
			break;
			
			case 18:
				if(GLOBAL.MAXCOMBO_BIGDISKINBLACKHOLE == true){
					return true;
				}else return false;
			break;
			
			case 19:
				if(GLOBAL.INSANEBONUSESPERROUND >= 3){
					return true;
				}else return false;
			break;
			
			case 20:
				if(GLOBAL.MISSION20 == true){
					return true;
				}else return false;
			break;
			
			case 21:
				if(GLOBAL.MISSION21 == true){
					return true;
				}else return false;
			break;
			
			case 22:
				if(GLOBAL.TIMER >= 300){
					return true;
				}else return false;
			break;
			
			case 23:
				if(GLOBAL.MISSION23 == true){
					return true;
				}else return false;
			break;
			
			case 24:
				if(GLOBAL.MISSION24 == true){
					return true;
				}else return false;
			break;
			
			case 25:
				if(GLOBAL.MISSION25 == true){
					return true;
				}else return false;
			break;
			
			case 26:
				if(GLOBAL.ENEMYKILLPERROUND >= 100){
					return true;
				}else return false;
			break;
			
			case 27:
				if(GLOBAL.MISSION27 == true){
					return true;
				}else return false;
			break;
			
			case 28:
				// Case 32 uses this same counter with a threshold of 5, so reaching 5 also
				// satisfies this mission.
				if(GLOBAL.ITEMINTERRUPTUSEDPERROUND >= 3){
					return true;
				}else return false;
			break;
			
			case 29:
				if(GLOBAL.MISSION29 == true){
					return true;
				}else return false;
			break;
			
			case 30:
				if(GLOBAL.MAXCOMBO_FOR30SECS == true){
					return true;
				}else return false;
			break;
			
			case 31:
				if(GLOBAL.MISSILESHITPERROUND >= 30){
					return true;
				}else return false;
			break;
			
			case 32:
				if(GLOBAL.ITEMINTERRUPTUSEDPERROUND >= 5){
					return true;
				}else return false;
			break;
			
			case 33:
				if(GLOBAL.MISSILESHITINBLACKHOLEPERROUND >= 10){
					return true;
				}else return false;
			break;
			
			case 34:
				if(GLOBAL.ENEMYKILLMOVINGBLACKHOLEPERROUND >= 3){
					return true;
				}else return false;
			break;
			
			case 35:
				if(GLOBAL.ITEMSUSEDPERROUND >= 7){
					return true;
				}else return false;
			break;

			case 36:
				if(GLOBAL.X16384COMBO == true){
					return true;
				}else return false;
			break;
			
			case 37:
				if(GLOBAL.USELESSDISKSPERROUND >= 30){
					return true;
				}else return false;
			break;
			
			case 38:
				if(GLOBAL.ENEMYKILLPERROUND >= 500){
					return true;
				}else return false;
			break;
			
			case 39:
				if(GLOBAL.MAXCOMBO_MISSION39 == true){
					return true;
				}else return false;
			break;

			case 40:
				if(GLOBAL.MISSION40 == true){
					return true;
				}else return false;
			break;
			
			case 41:
				if(GLOBAL.DISKSUSEDPERROUND >= 250){
					return true;
				}else return false;
			break;
			
			case 42:
				if(GLOBAL.X2048COMBO_NOWALL == true){
					return true;
				}else return false;
			break;
			
			case 43:
				if(GLOBAL.WALLSHOTSPERROUND >= 500){
					return true;
				}else return false;
			break;
			
			case 44:
				if(GLOBAL.MAXCOMBO == true){
					return true;
				}else return false;
			break;
			
			case 45:
				if(GLOBAL.MAXCOMBO_MISSION45 == true){
					return true;
				}else return false;
			break;
			
			case 46:
				if(GLOBAL.MISSION46 == true){
					return true;
				}else return false;
			break;
			
			case 47:
				if(GLOBAL.INSANEBONUSESPERROUND >= 5){
					return true;
				}else return false;
			break;
			
			case 48:
				if(GLOBAL.ENEMYKILLPERROUND >= 1000){
					return true;
				}else return false;
			break;
			
			case 49:
				if(GLOBAL.ENEMYKILLBLACKHOLEPERROUND >= 10){
					return true;
				}else return false;
			break;
			
			case 50:
				if(GLOBAL.NOWALLSHOTS30SECONDS == true){
					return true;
				}else return false;
			break;

		}
			
		// Ids outside 1 to 50 are never accomplished.
		return false;
	
	}
	
	/// <summary>
	/// Names levels 1 to 10, the same range GetPlayerLevel returns, so every computed level has a
	/// title. Other values give an empty string.
	/// </summary>
	public static string GetPlayerTitle(int level){
	
		switch(level){
		
		case 1:
			return "Beginner";
		break;
		
		case 2:
			return "Hobbyist";
		break;
		
		case 3:
			return "Enthusiast";
		break;
		
		case 4:
			return "Apprentice";
		break;
		
		case 5:
			return "Novice";
		break;
		
		case 6:
			return "Fanatic";
		break;
		
		case 7:
			return "Pro";
		break;
		
		case 8:
			return "Guru";
		break;
		
		case 9:
			return "Master";
		break;
		
		case 10:
			return "Champion";
		break;
		
		}
		
		return string.Empty;
	
	}
	
	/// <summary>
	/// Finds the highest level whose XP threshold the player has reached.
	/// </summary>
	public static int GetPlayerLevel(int xp){
		
			// Scanning downward makes the first match the highest level reached. An upward scan
			// would stop at level 1, because its threshold 0 matches any non-negative XP. Example:
			// xp 20 fails 85, 70, 57, 46, 35 and 26, then meets 17 and returns 4.
			for(int i = 10; i >= 1; i--){

			if(xp >= GetLevelXP(i)) return i;
			
	}
	
		// Reached only when xp is negative, because level 1's threshold 0 catches every other
		// value.
		return 1;

	}
	
	/// <summary>
	/// Thresholds rise strictly, from 0 at level 1 to 85 at level 10. Any level outside that range,
	/// including 11, returns 0.
	/// </summary>
	public static int GetLevelXP(int level){
	
	switch(level){
	
	case 1:
		return 0;
	break;
	
	case 2:
		return 3;
	break;
	
	case 3:
		return 8;
	break;
	
	case 4:
		return 17;
	break;
	
	case 5:
		return 26;
	break;
	
	case 6:
		return 35;
	break;
	
	case 7:
		return 46;
	break;
	
	case 8:
		return 57;
	break;
	
	case 9:
		return 70;
	break;
	
	case 10:
		return 85;
	break;

	}
		
		return 0;
	
	}	

}
