/// <summary>
/// Effect indexes of the report scenes' SoundController. Effect 0 is the star tick.
/// </summary>
public static class OtherSounds {
	public const int GameReport_Missioncheck = 1;
}
