/// <summary>
/// Holds three parallel arrays of eleven entries each, where index i of models, numbers and names
/// belongs to the same character. Entries must be added, removed or reordered in all three
/// together, and a number may be an empty string.
/// </summary>
public static class LegendaryPlayerData {
	public static AvatarEdit.MODEL[] models = new AvatarEdit.MODEL[] {
		AvatarEdit.MODEL.BIRD,
		AvatarEdit.MODEL.CHAMBERLAIN,
		AvatarEdit.MODEL.ERVING,
		AvatarEdit.MODEL.JORDAN,
		AvatarEdit.MODEL.LISA,
		AvatarEdit.MODEL.MAGIC,
		AvatarEdit.MODEL.MANIGAULT,
		AvatarEdit.MODEL.MARAVICH,
		AvatarEdit.MODEL.MARBURY,
		AvatarEdit.MODEL.PETROVICH,
		AvatarEdit.MODEL.KAREEEM
	};

	public static string[] numbers = new string[] {
		"33",
		"13",
		"32",
		"23",
		"9",
		"32",
		"",
		"7",
		"3",
		"3",
		"33"
	};


	public static string[] names = new string[] {
		"Larry",
		"Wilt",
		"The Doctor",
		"Michael",
		"Lisa",
		"Madic",
		"The Goat",
		"Pistol",
		"Stephon",
		"Drazen",
		"The Sky Hook"
	};
}
