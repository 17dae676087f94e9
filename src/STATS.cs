/*
 * Keeps player statistics as static fields, so every script shares one copy no matter how many
 * STATS components exist in a scene. The fields cover kill counts by kind, shots, bonus counts,
 * perk, item and multiplier tallies, high score, XP and time. Only GAMESPLAYED has an explicit
 * initializer; the other fields still start at zero by language default.
 */
using UnityEngine;


public class STATS : MonoBehaviour {
	
	public static int HIGHSCORE;
	public static int XP;
  	public static int GAMESPLAYED = 0;
	/// <summary>
	/// Unlike every other field here, TIME is a float.
	/// </summary>
	public static float TIME; 
	public static int ENEMIESKILLED;
	public static int ENEMIESKILLED_STOPSTART;	
	public static int ENEMIESKILLED_STANDARD;
	public static int ENEMIESKILLED_RABBID;
	public static int ENEMIESKILLED_BLACKHOLE;
	public static int ENEMIESKILLED_BARRICADES;
	public static int ENEMIESKILLED_LITTLEFRIEND;
	public static int ENEMIESKILLED_MISSILES;
	public static int ENEMIESKILLED_BYBIGDISKS;
	public static int ENEMIESKILLED_BYINTERRUPT;
	public static int ENEMIESKILLED_INBULLETTIME;
	public static int DISKSSHOT;
	public static int POWERDISKSSHOT;
	public static int BIGDISKSSHOT;
	public static int FIREWALLSAVES;
	public static int BONUSCOUNT_X1;
	public static int BONUSCOUNT_X2;
	public static int BONUSCOUNT_X3;
	public static int BONUSCOUNT_X4;
	public static int WALLSHOTS; 
	public static int PERK_AIMSHOT; 
	public static int PERK_ITEMGAUGE; 
	public static int PERK_SLOWBOUNCE; 
	public static int PERK_FIREWALL; 
	public static int ITEM_3DISKS; 
	public static int ITEM_BIGDISKS; 
	public static int ITEM_POWERDISKS; 
	public static int ITEM_BULLETTIME; 
	public static int ITEM_INTERRUPT; 
	/// <summary>
	/// Fifteen tallies, one per multiplier step, doubling from x2 up to x32768.
	/// </summary>
	public static int MULTIPLIER_X2; 		
	public static int MULTIPLIER_X4; 
	public static int MULTIPLIER_X8; 
	public static int MULTIPLIER_X16; 
	public static int MULTIPLIER_X32; 
	public static int MULTIPLIER_X64; 
	public static int MULTIPLIER_X128; 
	public static int MULTIPLIER_X256; 
	public static int MULTIPLIER_X512; 
	public static int MULTIPLIER_X1024; 
	public static int MULTIPLIER_X2048; 
	public static int MULTIPLIER_X4096; 
	public static int MULTIPLIER_X8192; 
	public static int MULTIPLIER_X16384; 
	public static int MULTIPLIER_X32768; 		
	

	
}
