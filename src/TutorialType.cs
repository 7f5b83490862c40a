// One slot per value in GameSave.tutorialsViewed (26 slots).
public enum TutorialType {
	HIRE_BENEFACTORS_1 = 0,
	HIRE_BENEFACTORS_2 = 1,
	BUILDINGS = 2,
	AD_REWARDS = 3,
	_COUNT = 4
}
