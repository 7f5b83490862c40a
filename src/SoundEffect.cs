// Sound effects. There is no audio device, so playing one does nothing.
public static class SoundEffect
{
	public static void Play(string name, float volume = 1f)
	{
	}
}
