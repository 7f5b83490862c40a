// Achievement def ids that the update steps append (defs 0-13 are not named in the code).
public enum AchievementType {
	BOSSHUNTER2 = 14,
	THE_MOON_ADVENTURE = 15,
	MARSIAN_ADVENTURE = 16
}
