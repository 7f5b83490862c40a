/// <summary>
/// The few values that tell two saves apart (local and cloud) in the cloud save dialogs.
/// </summary>
public class GameSaveMinimalInfo
{
	public int playTimeS;
	public double fossils;
	public int numTimesPrestiged;
	public int gameSaveVersion;

	public GameSaveMinimalInfo(int playTimeS, double fossils, int numTimesPrestiged, int gameSaveVersion)
	{
		this.playTimeS = playTimeS;
		this.fossils = fossils;
		this.numTimesPrestiged = numTimesPrestiged;
		this.gameSaveVersion = gameSaveVersion;
	}
}
