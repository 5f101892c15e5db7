/// <summary>
/// A screen part that locks buttons and shows hints for the tutorial; it registers in
/// Tutorial.lTutorials and is refreshed by Tutorial.DoMagic.
/// </summary>
public interface ITutorial {
	void SetState();
}
