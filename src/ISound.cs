/// <summary>
/// A sound the sound manager keeps by name (CSSoundSource).
/// </summary>
public interface ISound
{
	void Play();
	void Stop();
	void Pause();
	void Resume();
	void Mute(bool a_IsMute);
	void Volume(float a_Volume);
}
