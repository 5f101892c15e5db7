/// <summary>
/// Objects in Game.pausableObjects: told when the match pauses and resumes.
/// </summary>
public interface IPause
{
	void OnPause();
	void OnResum();
}
