/// <summary>
/// Designer record of a match; the popup kinds name the coach and boss portraits UIBoss shows.
/// </summary>
public class EditedMatch {
	public enum PopupType {
		NONE,
		CoachPose1,
		CoachPose2,
		AndersenWin,
		AndersenLose,
		HardemWin,
		HardemLose,
		KareemWin,
		KareemLose,
		MingWin,
		MingLose,
		RodmanWin,
		RodmanLose
	}
}
