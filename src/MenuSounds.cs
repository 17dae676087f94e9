/// <summary>
/// Voice indexes of the report scenes' SoundController. Voice 0 is the level-up and 1 the champion
/// cue; 3 is the upgrade cue that GameOverController also plays for a new perk.
/// </summary>
public static class MenuSounds {
	public const int GameReport_Mission = 2;
	public const int GameReport_Upgrade = 3;
	public const int GameReport_Personalbest = 4;
}
