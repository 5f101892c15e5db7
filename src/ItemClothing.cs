/*
 * Describes one clothing item: its unlock conditions, costs, category and optional skill bonus,
 * and converts it to and from a comma-separated line. toTSV and Parse use the same eleven field
 * positions, so a line written by one is read back by the other, with enums stored by their names.
 * getBenefitText and GetItemTypeText build display text through LocaleManager lookups.
 */
using UnityEngine;

public class ItemClothing
{

	public enum ConditionGender
	{
		None,
		Male,
		Female
	}

	public enum ConditionRace
	{
		None,
		Black,
		White
	}

	public enum ItemType
	{
		Gender,
		Race,
		Hair,
		Eyes,
		Mouth,
		Bands,
		Shirt,
		Arms,
		Shoes,
		Skins,
		Balls
	
	}

	public enum Skill
	{
		None,
		Defense,
		Shoot1P,
		Shoot2P,
		Shoot3P,
		Speed
	}

	private int itemId;
	private int softCost;
	private int hardCost;
	private string name;
	private int dataExtra;

	public int condititionMinumumLevel;
	public ConditionGender conditionGender;
	public ConditionRace conditionRace;
	public ItemType itemType;
	public Skill skill;
	public int skillIncrement;

	

	/// <summary>
	/// Both conditions start at None, so an item built here passes the gender and race filters of
	/// ItemCollection.getItemListByType for any player.
	/// </summary>
	public ItemClothing ()
	{
		conditionGender = ConditionGender.None;
		conditionRace = ConditionRace.None;
		dataExtra = 0;
		

	}

	public int ItemID
	{
		get { return itemId; }
		set { itemId = value; }
	}

	public string Name
	{
		get { return name; }
		set { name = value; }
	}

	public int SoftCost
	{
		get { return softCost; }
		set { softCost = value; }
	}

	public int HardCost
	{
		get { return hardCost; }
		set { hardCost = value; }
	}

	public int DataExtra
	{
		get { return dataExtra; }
		set { dataExtra = value; }
	}

	/// <summary>
	/// Writes fields 0 to 10 in the order Parse reads them, separated by commas and ended by a
	/// newline; enums print as their names, for example Skill.Speed as "Speed". Name must contain
	/// no comma, or every field after it shifts by one when parsed.
	/// </summary>
	public string toTSV()
	{
		string sep = ",";
		string eol = "\n";
		return  condititionMinumumLevel + sep +
			 conditionGender + sep +
			 conditionRace +  sep +	
			 itemType + sep +						 
			 ItemID + sep +
			 Name + sep +
			 SoftCost + sep +
			 HardCost + sep +
			DataExtra + sep +
			skill + sep +
			skillIncrement + eol;

	}

	/// <summary>
	/// Expects at least eleven comma-separated fields; int.Parse and Enum.Parse throw on a missing
	/// or malformed field rather than leaving a default. Enum text must match the declared names
	/// exactly, since the case-sensitive overload is used.
	/// </summary>
	public static ItemClothing Parse (string data)
	{

		string[] fields = data.Split (",".ToCharArray ());
		ItemClothing parsed = new ItemClothing ();
		parsed.condititionMinumumLevel = int.Parse(fields[0]);
		parsed.conditionGender = (ConditionGender)System.Enum.Parse (typeof(ConditionGender), fields [1]);
		parsed.conditionRace = (ConditionRace)System.Enum.Parse (typeof(ConditionRace), fields [2]);
		parsed.itemType = (ItemType)System.Enum.Parse (typeof(ItemType), fields [3]);
		parsed.ItemID = int.Parse (fields [4]);
		parsed.Name = fields [5];
		parsed.SoftCost = int.Parse (fields [6]);
		parsed.HardCost = int.Parse (fields [7]);		
		parsed.DataExtra = int.Parse (fields [8]);
		parsed.skill = (Skill)System.Enum.Parse(typeof(Skill),fields[9]);
		parsed.skillIncrement = int.Parse(fields[10]);
		
		return parsed;

	}

	/// <summary>
	/// With no skill, the caller's text comes back unchanged and not upper-cased. Otherwise the
	/// percentage and the localized skill name are joined and upper-cased, so Speed with
	/// skillIncrement 10 gives "+10%  " followed by the upper-cased "skill_speed" literal.
	/// </summary>
	public string getBenefitText(string default_text){

		if(skill == Skill.None)
		return default_text;

		string ret = string.Empty;
		ret +="+"+  skillIncrement + "%  ";

		switch(skill){
			case Skill.Defense:ret += LocaleManager.getLiteral("skill_defense");break;
			case Skill.Shoot1P:ret += LocaleManager.getLiteral("skill_shoot_1p");break;
			case Skill.Shoot2P:ret += LocaleManager.getLiteral("skill_shoot_2p");break;
			case Skill.Shoot3P:ret += LocaleManager.getLiteral("skill_shoot_3p");break;
			case Skill.Speed:ret += LocaleManager.getLiteral("skill_speed");break;
		}
		
		return ret.ToUpper();
	}

	public string GetItemTypeText()
	{		
		return GetItemTypeText(itemType, conditionGender);
	}

	/// <summary>
	/// Picks one locale key per category. Eyes, Hair, Mouth and Shirt add a _male or _female suffix
	/// when the gender condition is set and use the plain key for None, while the other categories
	/// ignore the gender.
	/// </summary>
	public static string GetItemTypeText(ItemClothing.ItemType itemType, ItemClothing.ConditionGender condGender)
	{
		string res = string.Empty;
		switch(itemType)
		{
			case ItemClothing.ItemType.Arms: 
				{
					res = "arm";
				}break;
			case ItemClothing.ItemType.Balls: 
				{
					res = "ball";
				}break;	
			case ItemClothing.ItemType.Bands: 
				{
					res = "head_band";
				}break;
			case ItemClothing.ItemType.Eyes: 
				{
					if(ConditionGender.Male.Equals(condGender))
					{
						res = "eyes_male";
					}
					else if(ConditionGender.Female.Equals(condGender))
					{
						res = "eyes_female";
					}
					else
					{
						res = "eyes";
					}
				}break;
			case ItemClothing.ItemType.Gender:
				{
					res = "gender";
				}break;
			case ItemClothing.ItemType.Hair:
				{
					if(ConditionGender.Male.Equals(condGender))
					{
						res = "hair_male";
					}
					else if(ConditionGender.Female.Equals(condGender))
					{
						res = "hair_female";
					}
					else
					{
						res = "hair";
					}
				}break;
			case ItemClothing.ItemType.Mouth: 
				{
					if(ConditionGender.Male.Equals(condGender))
					{
						res = "mouth_male";
					}
					else if(ConditionGender.Female.Equals(condGender))
					{
						res = "mouth_female";
					}
					else
					{
						res = "mouth";
					}
				}break;
			case ItemClothing.ItemType.Race:
				{
					res = "race";
				}break;
			case ItemClothing.ItemType.Shirt: 
				{
					if(ConditionGender.Male.Equals(condGender))
					{
						res = "shirt_male";
					}
					else if(ConditionGender.Female.Equals(condGender))
					{
						res = "shirt_female";
					}
					else
					{
						res = "shirt";
					}
				}break;

			case ItemClothing.ItemType.Shoes:
				{
					res = "shoes";
				}break;

			case ItemClothing.ItemType.Skins: 
				{
					res = "skin";
				}break;
		}
		return LocaleManager.getLiteral(res);
	}
}
