// Sound effects. There is no audio device: the last played name is kept for the host and tests.
public static class SoundEffect
{
	public static string lastPlayedName { get; private set; }

	public static void Play(string name, float volume = 1f)
	{
		lastPlayedName = name;
	}
}
