/// <summary>
/// Static table of texture resource names for avatar parts, filled by Init; every field is null
/// until Init runs, and each call rebuilds all the arrays. Gender holds a Race for black and white,
/// each with arm, face and skin lists, plus hair and shirt lists; bands, shoes and arms are shared.
/// AvatarEdit.getMyRace picks a Race from male or female by its flags.
/// AvatarEditController.applyEdit draws an arm name from that Race when the avatar has no arm item.
/// Each Race's arm list holds a single name, so that draw always returns it.
/// </summary>
public static class EditorAtlas
{
	public class Gender
	{
		public EditorAtlas.Race black;
		public EditorAtlas.Race white;
		public string[] hair;
		public string[] shirt;
	}
	public class Race
	{
		public string[] arm;
		public string[] face;
		public string[] skin;
	}
	public static EditorAtlas.Gender male;
	public static EditorAtlas.Gender female;
	public static string[] bands;
	public static string[] shoes;
	public static string[] arms;
	public static void Init()
	{
		EditorAtlas.male = new EditorAtlas.Gender();
		EditorAtlas.male.black = new EditorAtlas.Race();
		EditorAtlas.male.black.arm = new string[]
		{
			"arm_mb_00"
		};
		EditorAtlas.male.black.face = new string[]
		{
			"face_mb_01",
			"face_mb_02",
			"face_mb_03",
			"face_mb_04",
			"face_mb_05"
		};
		EditorAtlas.male.black.skin = new string[]
		{
			"skin_mb"
		};
		EditorAtlas.male.white = new EditorAtlas.Race();
		EditorAtlas.male.white.arm = new string[]
		{
			"arm_mw_00"
		};
		EditorAtlas.male.white.face = new string[]
		{
			"face_mw_01",
			"face_mw_02",
			"face_mw_03",
			"face_mw_04",
			"face_mw_05"
		};
		EditorAtlas.male.white.skin = new string[]
		{
			"skin_mw"
		};
		EditorAtlas.male.hair = new string[]
		{
			"hair_m_01",
			"hair_m_02",
			"hair_a_03",
			"hair_m_04",
			"hair_m_05"
		};
		EditorAtlas.male.shirt = new string[]
		{
			"shirt_m_11",
			"shirt_m_12",
			"shirt_m_13",
			"shirt_m_14",
			"shirt_m_15",
			"shirt_m_21",
			"shirt_m_22",
			"shirt_m_23",
			"shirt_m_24",
			"shirt_m_25",
			"shirt_m_31",
			"shirt_m_32",
			"shirt_m_33",
			"shirt_m_34",
			"shirt_m_35",
			"shirt_m_41",
			"shirt_m_42",
			"shirt_m_43",
			"shirt_m_44",
			"shirt_m_45",
			"shirt_m_51",
			"shirt_m_52",
			"shirt_m_53",
			"shirt_m_54",
			"shirt_m_55"
		};
		EditorAtlas.female = new EditorAtlas.Gender();
		EditorAtlas.female.black = new EditorAtlas.Race();
		EditorAtlas.female.black.arm = new string[]
		{
			"arm_fb_00"
		};
		EditorAtlas.female.black.face = new string[]
		{
			"face_fb_01",
			"face_fb_02",
			"face_fb_03",
			"face_fb_04",
			"face_fb_05"
		};
		EditorAtlas.female.black.skin = new string[]
		{
			"skin_fb"
		};
		EditorAtlas.female.white = new EditorAtlas.Race();
		EditorAtlas.female.white.arm = new string[]
		{
			"arm_fw_00"
		};
		EditorAtlas.female.white.face = new string[]
		{
			"face_fw_01",
			"face_fw_02",
			"face_fw_03",
			"face_fw_04",
			"face_fw_05"
		};
		EditorAtlas.female.white.skin = new string[]
		{
			"skin_fw"
		};
		EditorAtlas.female.hair = new string[]
		{
			"hair_w_01",
			"hair_w_02",
			"hair_a_03",
			"hair_w_04",
			"hair_w_05"
		};
		EditorAtlas.female.shirt = new string[]
		{
			"shirt_w_11",
			"shirt_w_12",
			"shirt_w_13",
			"shirt_w_14",
			"shirt_w_15",
			"shirt_w_21",
			"shirt_w_22",
			"shirt_w_23",
			"shirt_w_24",
			"shirt_w_25",
			"shirt_w_31",
			"shirt_w_32",
			"shirt_w_33",
			"shirt_w_34",
			"shirt_w_35",
			"shirt_w_41",
			"shirt_w_42",
			"shirt_w_43",
			"shirt_w_44",
			"shirt_w_45",
			"shirt_w_51",
			"shirt_w_52",
			"shirt_w_53",
			"shirt_w_54",
			"shirt_w_55"
		};
		EditorAtlas.bands = new string[]
		{
			"band_01",
			"band_02",
			"band_03",
			"band_04",
			"band_05"
		};
		EditorAtlas.shoes = new string[]
		{
			"shoes_01",
			"shoes_02",
			"shoes_03",
			"shoes_04",
			"shoes_05",
			"shoes_06",
			"shoes_07",
			"shoes_08",
			"shoes_09",
			"shoes_10",
			"shoes_11"
		};
		EditorAtlas.arms = new string[]
		{
			"arm_01",
			"arm_02",
			"arm_03",
			"arm_04",
			"arm_05"
		};
	}
}
