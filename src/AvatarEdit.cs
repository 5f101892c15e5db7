/*
 * Holds one player avatar's look: item IDs for skin, hair, eyes, mouth, band, shoes, ball, arm and
 * shirt, plus a display name and a jersey number string. The constructors and random() fill these
 * fields by drawing random items from God.itemCollection, filtered by the isMale and isBlack
 * flags, so those flags must be set before createFromBase runs. getCacheNameSkin and
 * getCacheNameShirt turn the current fields into file names. getTexture loads a PNG saved earlier
 * under Application.persistentDataPath by that name, or returns null when no such file exists.
 * Changing any field in a name gives a new cache name, so a cached texture is found only for the
 * exact combination it was saved under.
 */
using System;
using System.IO;
using UnityEngine;
public class AvatarEdit
{
	/// <summary>
	/// Only GENERIC is assigned in this class; every creation path resets model to it.
	/// </summary>
	public enum MODEL
	{
		GENERIC,
		KAREEEM,
		BIRD,
		CHAMBERLAIN,
		ERVING,
		JORDAN,
		LISA,
		MAGIC,
		MANIGAULT,
		MARAVICH,
		MARBURY,
		PETROVICH,
		BOSS1,
		BOSS2,
		BOSS3,
		BOSS4,
		BOSS5,
		BOSS6,
		BOSS7,
		BOSS8,
		BOSS9,
		BOSS10,
		BOSS11,
		BOSS12,
		BOSS13,
		BOSS14,
		BOSS15
	}
	/// <summary>
	/// Name pools for random names. Some entries appear more than once, and a repeated entry is
	/// picked proportionally more often.
	/// </summary>
	private static string[] maleNames = new string[] { "Morgan", "McNeill", "Jhones", "Esedos", "Phill", "Clain", "Brad", "O'neill", "Smith", "Jugon", "Jordan", "Jack", "Lion", "Tiger", "Billy", "Lamar", "Mike", "Ginx", "Phenix", "Castor", "Igor", "Ivan", "Neo", "Andy", "Hans", "John", "Sergio", "Yao", "Yayo", "Paul", "Alex", "Quim", "James", "David", "Mark", "Peter", "Joel", "George", "Many", "Albert", "Alex", "Alfred", "Alonzo", "Ambros", "Arnulf", "Asa", "Avery", "Benny", "Bill", "Blaine", "Boris", "Boyd", "Brant", "Brice", "Broder", "Bruno", "Bud", "Buster", "Casey", "Cedric", "Chet", "Clemen", "Cleo", "Clint", "Corey", "Craig", "Cristo", "Damon", "Davis", "Deang", "Dennis", "Dewey", "Domino", "Don", "Dwain", "Dylan", "Eddie", "Edgar", "Edmund", "Efren", "Emilio", "Enoch", "Enric", "Ernest", "Errol", "Eugene", "Evan", "Everet", "Fred", "Fritz", "German", "Gerry", "Grady", "Graig", "Hai", "Harold", "Hector", "Henry", "Horace", "Irvin", "Isreal", "Jackie", "Jame", "Jasper", "Javier", "Jeff", "Jeffry", "Jere", "Jerome", "Jeromy", "Jewell", "Jim", "Jimmy", "Jordon", "Jose", "Joseph", "Juan", "Kelly", "Keneth", "Kerry", "Kurt", "Lance", "Linc", "Lon", "Lonnie", "Lupe", "Man", "Marcel", "Maria", "Marlon", "Marquis", "Matt", "Mel", "Merle", "Mike", "Milf", "Milo", "Modest", "Ned", "Nigel", "Oren", "Parker", "Pat", "Patt", "Quent", "Quim", "Ray", "Rein", "Rene", "Rhett", "Rickey", "Robbie", "Robert", "Rocco", "Rocky", "Rodry", "Roll", "Royce", "Rufus", "Sal", "Samual", "Santo", "Scot", "Scotty", "Shad", "Sher", "Tod", "Tracey", "Trevor", "Vinze", "Von", "Warner", "Wilfd", "Willie", "Willy", "Wyatt", "Marti", "Xavier", "Zack" };
	private static string[] femaleNames = new string[] { "Lara", "Laura", "Chun", "Sam", "Sara", "Jess", "Ann", "Helen", "Laia", "Sea", "Mar", "Cleo", "Angel", "Candy", "Sugar", "Lily", "Lilu", "Sandy", "Ivy", "Amy", "Juliet", "Claire", "Martha", "Zoe", "Adele", "Adina", "Ailene", "Aimee", "Ally", "Angel", "Angila", "Anne", "Annita", "Ariane", "Arla", "Arlete", "Arlinda", "Armand", "Belen", "Benita", "Bevrly", "Blanca", "Bridgt", "Britt", "Catlyn", "Candy", "Carry", "Chiqui", "Clari", "Conte", "Corina", "Crystal", "Dacia", "Deonna", "Dessie", "Dovie", "Earl", "Ebony", "Elisa", "Ellen", "Era", "Ethel", "Etta", "Fausta", "Felipa", "Georgy", "Glenny", "Glynda", "Grace", "Hazel", "Hedwig", "Heike", "Hildry", "Huong", "Hwa", "Izetta", "Jacque", "Janene", "Jazmy", "Jessik", "Joanie", "Jona", "Jovita", "Joy", "Kacey", "Kary", "Kayce", "Kelsie", "Ketury", "Krystn", "Lanell", "Lashay", "Lauri", "Le", "Lexie", "Lily", "Lizzie", "Luna", "Lynda", "Lyndy", "Lynete", "Madely", "Maida", "Marga", "Magory", "Marily", "Mrkita", "Marry", "Marva", "Matha", "Mattie", "Meg", "Melany", "Melia", "Nadine", "Nakia", "Nedra", "Neva", "Olene", "Paula", "Peggie", "Petry", "Porsha", "Queen", "Raguel", "Randee", "Reiko", "Rikki", "Rosaly", "Rose", "Rosio", "Scarly", "Serita", "Sheila", "Sonya", "Staci", "Steffy", "Stella", "Sybil", "Tabita", "Tam", "Tameky", "Taneka", "Tasha", "Tijy", "Tomiko", "Shiko", "Tran", "Trish", "Verny", "Willia", "Yang" };
	public bool isMale;
	public bool isBlack;
	public int skin;
	public int hair;
	public int eyes;
	public int mouth;
	public int band;
	public int shoes;
	public int ball;
	/// <summary>
	/// Printed jersey number, kept as text; createFromBase replaces it with a value of at least two
	/// characters.
	/// </summary>
	public string number = "01";
	public string name = string.Empty;
	public AvatarEdit.MODEL model;
	/// <summary>
	/// -1 means no arm item; AvatarEditController.applyEdit then takes an arm texture from
	/// EditorAtlas for the avatar's flags instead.
	/// </summary>
	public int armNumber = -1;
	/// <summary>
	/// Item ID of the shirt, not the printed number, which is held in number.
	/// </summary>
	public int shirtNumber = -1;
	private const int maxHairColor = 5;
	/// <summary>
	/// Draws the gender and isBlack flags at random, then the rest of the look.
	/// </summary>
	public AvatarEdit()
	{
		model = AvatarEdit.MODEL.GENERIC;
		this.random();
	}
	/// <summary>
	/// Keeps the given gender and isBlack flags and randomizes only the items, name and number.
	/// </summary>
	public AvatarEdit(bool isM, bool isB)
	{
		model = AvatarEdit.MODEL.GENERIC;
		isMale = isM;
		isBlack = isB;
		this.createFromBase();
	}
	public void random()
	{
		model = AvatarEdit.MODEL.GENERIC;
		// Range(0, 100) returns 0..99, so "> 40" is true for 59 of 100 values (about 59% male) and
		// "> 65" for 34 of 100 values.
		isMale = (UnityEngine.Random.Range(0, 100) > 40);
		isBlack = (UnityEngine.Random.Range(0, 100) > 65);
		this.createFromBase();
	}
	/// <summary>
	/// Requires God.itemCollection to be loaded. Only the Arms draw is checked for null; every
	/// other draw's ItemID is read directly.
	/// </summary>
	private void createFromBase()
	{
		model = AvatarEdit.MODEL.GENERIC;
		skin = God.itemCollection.getRandomItem(ItemClothing.ItemType.Skins, isMale, isBlack, 1).ItemID;
		hair = God.itemCollection.getRandomItem(ItemClothing.ItemType.Hair, isMale, isBlack, 1).ItemID;
		band = God.itemCollection.getRandomItem(ItemClothing.ItemType.Bands, isMale, isBlack, 1).ItemID;
		eyes = God.itemCollection.getRandomItem(ItemClothing.ItemType.Eyes, isMale, isBlack, 1).ItemID;
		mouth = God.itemCollection.getRandomItem(ItemClothing.ItemType.Mouth, isMale, isBlack, 1).ItemID;
		shoes = God.itemCollection.getRandomItem(ItemClothing.ItemType.Shoes, isMale, isBlack, 1).ItemID;
		// The ball is not random: it is always the first entry of the Balls closet list.
		ball = God.itemCollection.Closet[ItemClothing.ItemType.Balls][0].ItemID;
		// True for 21..99, which is 79 of 100 values, so about 21% of avatars get an arm item.
		if (UnityEngine.Random.Range(0, 100) > 20)
		{
			armNumber = -1;
		}
		else
		{
			ItemClothing randomItem = God.itemCollection.getRandomItem(ItemClothing.ItemType.Arms, isMale, isBlack, 1);
			if (randomItem == null)
			{
				armNumber = -1;
			}
			else
			{
				armNumber = randomItem.ItemID;
			}
		}
		shirtNumber = God.itemCollection.getRandomItem(ItemClothing.ItemType.Shirt, isMale, isBlack, 1).ItemID;
		if (isMale)
		{
			name = AvatarEdit.maleNames[UnityEngine.Random.Range(0, AvatarEdit.maleNames.Length)];
		}
		else
		{
			name = AvatarEdit.femaleNames[UnityEngine.Random.Range(0, AvatarEdit.femaleNames.Length)];
		}
		// Range(0, 40) on ints gives 0..39; single digits are padded, so 7 becomes "07" while 23
		// stays "23".
		number = string.Empty + UnityEngine.Random.Range(0, 40);
		if (number.Length <= 1)
		{
			number = "0" + number;
		}
	}
	/// <summary>
	/// Rerolls skin, hair, eyes, mouth, name and shirt but keeps the gender flags, band, shoes, arm
	/// item, ball and number.
	/// </summary>
	public void generateNewFace()
	{
		skin = God.itemCollection.getRandomItem(ItemClothing.ItemType.Skins, isMale, isBlack, 1).ItemID;
		hair = God.itemCollection.getRandomItem(ItemClothing.ItemType.Hair, isMale, isBlack, 1).ItemID;
		eyes = God.itemCollection.getRandomItem(ItemClothing.ItemType.Eyes, isMale, isBlack, 1).ItemID;
		mouth = God.itemCollection.getRandomItem(ItemClothing.ItemType.Mouth, isMale, isBlack, 1).ItemID;
		if (isMale)
		{
			name = AvatarEdit.maleNames[UnityEngine.Random.Range(0, AvatarEdit.maleNames.Length)];
		}
		else
		{
			name = AvatarEdit.femaleNames[UnityEngine.Random.Range(0, AvatarEdit.femaleNames.Length)];
		}
		shirtNumber = God.itemCollection.getRandomItem(ItemClothing.ItemType.Shirt, isMale, isBlack, 1).ItemID;
	}
	/// <summary>
	/// Needs EditorAtlas.Init to have run, or male and female are still null;
	/// AvatarEditController.Start calls it.
	/// </summary>
	public EditorAtlas.Race getMyRace()
	{
		EditorAtlas.Gender gender = (!this.isMale) ? EditorAtlas.female : EditorAtlas.male;
		return (!this.isBlack) ? gender.white : gender.black;
	}
	public Texture2D getTextureSkin()
	{
		return this.getTexture(this.getCacheNameSkin(), AvatarEditController.TEXTURE_SKIN_WIDTH, AvatarEditController.TEXTURE_SKIN_HEIGHT);
	}
	public Texture2D getTextureShirt()
	{
		return this.getTexture(this.getCacheNameShirt(), AvatarEditController.TEXTURE_SHIRT_WIDTH, AvatarEditController.TEXTURE_SHIRT_HEIGHT);
	}
	/// <summary>
	/// Returns null when the file is absent. The width and height only size the texture before
	/// LoadImage, which resizes it to the PNG's own dimensions.
	/// </summary>
	private Texture2D getTexture(string filename, int width, int height)
	{
		Texture2D texture2D = null;
		if (File.Exists(Application.persistentDataPath + "/" + filename))
		{
			byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/" + filename);
			texture2D = new Texture2D(width, height);
			texture2D.LoadImage(data);
		}
		return texture2D;
	}
	/// <summary>
	/// Example: a white male with shirtNumber 12 and number "07" gives "MW_12_07_" followed by the
	/// name.
	/// </summary>
	public string getCacheNameShirt()
	{
		string text = this.isMale ? "M" : "F";
		text += (this.isBlack ? "B" : "W");
		text = text + "_" + this.shirtNumber;
		text = text + "_" + this.number;
		return text + "_" + this.name;
	}
	/// <summary>
	/// Encodes the flags and seven item IDs, for example "FB_3_5_8_9_2_4_-1" for a black female
	/// with no arm item.
	/// </summary>
	public string getCacheNameSkin()
	{
		string text = this.isMale ? "M" : "F";
		text += (this.isBlack ? "B" : "W");
		text = text + "_" + this.skin;
		text = text + "_" + this.hair;
		text = text + "_" + this.eyes;
		text = text + "_" + this.mouth;
		text = text + "_" + this.band;
		text = text + "_" + this.shoes;
		return text + "_" + this.armNumber;
	}
}
