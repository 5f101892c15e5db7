/*
 * Holds the item catalogue as one ItemClothing array per ItemType and answers lookups by id, by
 * name, by type and by player conditions. loadFromResources reads a text file, optionally compares
 * it against a checksum, parses each line with ItemClothing.Parse and groups the items by type
 * before storing them as arrays. getItemListByType is the single filter; getRandomItem and
 * getUnlockedItem each draw a random item from its result.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemCollection
{
	private Dictionary<ItemClothing.ItemType, ItemClothing[]> closet;

	/// <summary>
	/// Every ItemType gets an empty array up front, so Closet[type] in getItemListByType finds its
	/// key even before any items are loaded.
	/// </summary>
	public ItemCollection ()
	{
		closet = new Dictionary<ItemClothing.ItemType, ItemClothing[]> ();
		Closet.Add (ItemClothing.ItemType.Race, new ItemClothing[0]);
		Closet.Add (ItemClothing.ItemType.Gender, new ItemClothing[0]);
		Closet.Add (ItemClothing.ItemType.Hair, new ItemClothing[0]);
		Closet.Add (ItemClothing.ItemType.Bands, new ItemClothing[0]);
		Closet.Add (ItemClothing.ItemType.Eyes, new ItemClothing[0]);
		Closet.Add (ItemClothing.ItemType.Mouth, new ItemClothing[0]);
		Closet.Add (ItemClothing.ItemType.Shirt, new ItemClothing[0]);
		Closet.Add (ItemClothing.ItemType.Arms, new ItemClothing[0]);
		Closet.Add (ItemClothing.ItemType.Shoes, new ItemClothing[0]);
		Closet.Add (ItemClothing.ItemType.Skins, new ItemClothing[0]);
		Closet.Add (ItemClothing.ItemType.Balls, new ItemClothing[0]);

	}

	public Dictionary<ItemClothing.ItemType, ItemClothing[]> Closet
	{
		get { return closet; }
		set { closet = value; }
	}

	/// <summary>
	/// Overwrites the first item with a matching id directly inside its type's array and returns
	/// true; if no id matches, nothing changes and false is returned. The replacement stays under
	/// the old item's type even if its own itemType differs.
	/// </summary>
	public bool updateById(int idItem, ItemClothing itemUpdate){
		foreach(var entry in closet){
			for( int i= 0 ; i < entry.Value.Length; i++){
				if(entry.Value[i].ItemID == idItem){
					entry.Value[i] = itemUpdate;
					return true;
				}
			}
		}
		return false;
	}

	public ItemClothing findById(int idItem){
		foreach(var entry in closet){
			foreach(ItemClothing item in entry.Value){
				if(item.ItemID == idItem){
						return item;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Compares names with case-sensitive string equality and returns the first match in dictionary
	/// enumeration order, or null.
	/// </summary>
	public ItemClothing findByName(string itemName){
		foreach(var entry in closet){
			foreach(ItemClothing item in entry.Value){
				if(item.Name == itemName){
						return item;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Passes only_unlocked as false, so the result also includes items above the player's level.
	/// </summary>
	public ItemClothing[] getItemListByType(ItemClothing.ItemType type, Player p){
		return getItemListByType(type, p.avatar.isMale, p.avatar.isBlack, p.level, false );
	}

	/// <summary>
	/// An item passes when its gender and race conditions are None or match the flags. After that,
	/// exact_level keeps only items whose minimum level equals level and ignores only_unlocked;
	/// otherwise only_unlocked keeps items whose minimum level is at or below level. At level 5, an
	/// item needing level 7 is kept only when only_unlocked is false.
	/// </summary>
	public ItemClothing[] getItemListByType(ItemClothing.ItemType type, bool isMale, bool isBlack, int level, bool only_unlocked, bool exact_level = false){
		List<ItemClothing> list = new List<ItemClothing>();
		ItemClothing[] fullList =  Closet[type];
								foreach(ItemClothing item in fullList){
									if(( item.conditionGender == ItemClothing.ConditionGender.Male && isMale ) ||
										( item.conditionGender == ItemClothing.ConditionGender.Female && !isMale) ||
										( item.conditionGender== ItemClothing.ConditionGender.None)){

										if(( item.conditionRace == ItemClothing.ConditionRace.Black && isBlack ) ||
											( item.conditionRace == ItemClothing.ConditionRace.White && !isBlack) ||
											( item.conditionRace== ItemClothing.ConditionRace.None)){

											if(exact_level){											
												if(item.condititionMinumumLevel == level)		
												 list.Add(item);
											}else if(!only_unlocked || ( only_unlocked && item.condititionMinumumLevel <= level))										
												 list.Add(item);
										}
									}
								}

								return list.ToArray();
	}

	/// <summary>
	/// Returns null when no unlocked item fits; Random.Range with int bounds excludes the upper
	/// bound, so the index always falls inside the array.
	/// </summary>
	public ItemClothing getRandomItem(ItemClothing.ItemType type, bool isMale, bool isBlack, int level){
		ItemClothing[] list = getItemListByType( type,  isMale,  isBlack,  level,true);
		if(list.Length == 0)
			 return null;
		return list[UnityEngine.Random.Range(0,list.Length)];
	}

	/// <summary>
	/// Tries the types in the listed order and returns a random item from the first type that has
	/// items unlocked at exactly this level, or null if none do.
	/// </summary>
	public ItemClothing getUnlockedItem(bool isMale, bool isBlack, int level){
		ItemClothing.ItemType[] itemTypes = new ItemClothing.ItemType[]{ItemClothing.ItemType.Shoes, ItemClothing.ItemType.Shirt, ItemClothing.ItemType.Balls, ItemClothing.ItemType.Bands, ItemClothing.ItemType.Arms};

		for(int i= 0 ; i < itemTypes.Length; i++){
			ItemClothing[] list = getItemListByType( itemTypes[i],  isMale,  isBlack,  level,true,true);
			if(list.Length > 0)
				return list[UnityEngine.Random.Range(0,list.Length)];
		}
		return null;
	}


	public static ItemCollection loadFromResources(string path, string checksum)
	{
		string text = GameStates.GetTextFile(path);
		
		// A null checksum skips verification; a mismatch returns null instead of a collection.
		if (checksum!=null)
		{			
			string val = EncDec.CheckSum(EncDec.Encrypt(text,"ITEMS_CHECKSUM_KEY"));	
			if (val!=checksum)
			{
				return null;
			}		
		}

		ItemCollection closet = new ItemCollection();	

		Dictionary<ItemClothing.ItemType, List<ItemClothing>> d_closet = new Dictionary<ItemClothing.ItemType, List<ItemClothing>>();
		d_closet.Add (ItemClothing.ItemType.Race, new List<ItemClothing>() );
		d_closet.Add (ItemClothing.ItemType.Gender, new List<ItemClothing>() );
		d_closet.Add (ItemClothing.ItemType.Hair, new List<ItemClothing>() );
		d_closet.Add (ItemClothing.ItemType.Bands, new List<ItemClothing>() );
		d_closet.Add (ItemClothing.ItemType.Eyes, new List<ItemClothing>() );
		d_closet.Add (ItemClothing.ItemType.Mouth, new List<ItemClothing>() );
		d_closet.Add (ItemClothing.ItemType.Shirt, new List<ItemClothing>() );
		d_closet.Add (ItemClothing.ItemType.Arms, new List<ItemClothing>() );
		d_closet.Add (ItemClothing.ItemType.Shoes, new List<ItemClothing>() );
		d_closet.Add (ItemClothing.ItemType.Skins, new List<ItemClothing>() );
		d_closet.Add (ItemClothing.ItemType.Balls, new List<ItemClothing>() );		

		// Every line but an empty one is parsed, so each must be a full item record or Parse
		// throws; a file ending with a newline, as toTSV writes it, loads.
		string[] items = text.Split ("\n".ToCharArray (), System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < items.Length; i++) {
		    ItemClothing item = ItemClothing.Parse (items [i]);
			d_closet[item.itemType].Add(item);
			
		}

		// Replaces the constructor's empty arrays with the parsed items of each type.
		foreach(ItemClothing.ItemType key in d_closet.Keys){
			closet.Closet[key] = d_closet[key].ToArray();
		}
		return closet;
	}
	
}
