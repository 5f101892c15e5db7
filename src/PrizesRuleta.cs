/*
 * Builds two fixed weighted prize tables, silver and gold, and draws one prize from either of
 * them. Each table is a list of prize groups, and each group has a weight and a list of prize
 * entries. giveMePrize takes a number from the caller and adds up the weights in list order until
 * it finds the band that contains the number. It then picks one entry of that group uniformly at
 * random with UnityEngine.Random. The two lists and the hasInited flag are static state shared by
 * every caller. The tables are built lazily on the first draw if no Init method has run yet.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Everything here is static, so there is one copy of each table for the whole program. Changing a
/// weight, an entry or a group's position means editing the Init methods below, because the tables
/// are written out in code rather than loaded.
/// </summary>
public static class PrizesRuleta {

	/// <summary>
	/// Silver table, rebuilt as a new list by each silverInit call. Code that kept a reference to
	/// an earlier list keeps seeing the earlier groups. The explicit null is the same as the
	/// default a static field gets anyway.
	/// </summary>
	public static List<PrizeGroup> silverPrizeGroups = null;
	/// <summary>
	/// Gold table, null until goldInit runs. giveMePrize iterates it whenever isGoldBall is true,
	/// so it must be built before any gold draw.
	/// </summary>
	public static List<PrizeGroup> goldPrizeGroups;

	/// <summary>
	/// Set to true by init and also at the end of silverInit and of goldInit. Running just one of
	/// those two methods is therefore enough to make giveMePrize skip its lazy init, and the other
	/// list then stays null.
	/// </summary>
	public static bool hasInited;

	/// <summary>
	/// Builds both tables, silver first and then gold. Calling it again throws away both lists and
	/// builds new ones, so repeated calls never add groups twice.
	/// </summary>
	public static void init(){
		silverInit ();
		goldInit ();
		// Redundant with the flag set inside each Init method, but it makes the flag true only
		// after both lists exist when init is the entry point.
		hasInited = true;
	}

	/// <summary>
	/// Gold table of 32 groups whose weights add up to 100 (7 + 7.19 + 8 + 8 + 12 + ... + 0.1 +
	/// 0.01). A drawn number between 0 and 100 therefore falls into exactly one band, and each
	/// group's chance is its weight in percent.
	/// </summary>
	public static void goldInit(){
		
		// A new list on each call, so calling goldInit twice replaces the table instead of
		// doubling every band.
		goldPrizeGroups = new List<PrizeGroup>();

		// The constructor takes a label and a weight. giveMePrize never reads the label; only the
		// weight and the group's position in the list decide which numbers map here. As the first
		// group, this one takes every number below 7.
		PrizeGroup pg1 = new PrizeGroup ("1", 7f);
		// Every group needs at least one entry. The draw indexes prizes with Random.Range(0,
		// Count), and for an empty list that gives index 0, which is out of range.
		pg1.prizes = new List<PrizeRuleta> ();
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 105, 1, 21));
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 106, 1, 21));
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 107, 1, 21));
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 108, 1, 21));
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 109, 1, 21));

		// Second band, from 7 to 14.19. Its four entries are equally likely, so each holds about
		// 7.19 / 4 ≈ 1.8 of the 100 weight units.
		PrizeGroup pg2 = new PrizeGroup ("2", 7.19f);
		pg2.prizes = new List<PrizeRuleta> ();
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 500, 1, 2));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 600, 1, 2));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 700, 1, 2));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 158, 1, 22));

		// The label "2.5" falls between "2" and "3" only because of where it is added below, not
		// because of its text. Band 14.19 to 22.19.
		PrizeGroup pgCorral4 = new PrizeGroup ("2.5", 8f);
		pgCorral4.prizes = new List<PrizeRuleta> ();
		pgCorral4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 130, 1, 20));
		pgCorral4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 131, 1, 20));
		pgCorral4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 132, 1, 20));
		pgCorral4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 133, 1, 20));
		pgCorral4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 134, 1, 20));

		// Band 22.19 to 30.19, with the same mix of soft currency and one clothing entry as group
		// "2".
		PrizeGroup pg3 = new PrizeGroup ("3", 8f);
		pg3.prizes = new List<PrizeRuleta> ();
		pg3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 800, 1, 2));
		pg3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 900, 1, 2));
		pg3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1000, 1, 2));
		pg3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 159, 1, 22));

		// Band 30.19 to 42.19. Its nine entries share a weight of 12, so each gets about 1.33
		// units.
		PrizeGroup pg4 = new PrizeGroup ("4", 12f);
		pg4.prizes = new List<PrizeRuleta> ();
		pg4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1100, 1, 3));
		pg4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1200, 1, 3));
		pg4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1300, 1, 3));
		pg4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 110, 1, 21));
		pg4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 111, 1, 21));
		pg4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 112, 1, 21));
		pg4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 113, 1, 21));
		pg4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 114, 1, 21));
		pg4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 2, 1, 28));

		// This and the next three groups ("51", "52", "53") each weigh 3.25. Together they cover
		// 42.19 to 55.19, and this one takes 42.19 to 45.44.
		PrizeGroup pg5 = new PrizeGroup ("5", 3.25f);
		pg5.prizes = new List<PrizeRuleta> ();
		pg5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1400, 1, 3));
		pg5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1500, 1, 3));
		pg5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 5, 1, 5));
		pg5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 1, 2, 27));
		pg5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 177, 1, 11));
		pg5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 178, 1, 11));

		// Band 45.44 to 48.69, ten clothing entries at 0.325 units each.
		PrizeGroup pgCorral1 = new PrizeGroup ("51", 3.25f);
		pgCorral1.prizes = new List<PrizeRuleta> ();
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 60, 1, 15));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 61, 1, 15));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 62, 1, 15));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 63, 1, 15));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 64, 1, 15));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 65, 1, 15));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 66, 1, 15));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 67, 1, 15));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 68, 1, 15));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 69, 1, 15));

		// Band 48.69 to 51.94. Its 25 entries share 3.25, so each is worth only 0.13 units,
		// against about 0.54 for each of the six entries in group "5". The chance of a single
		// entry depends on group size as well as group weight.
		PrizeGroup pgCorral2 = new PrizeGroup ("52", 3.25f);
		pgCorral2.prizes = new List<PrizeRuleta> ();
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 5, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 6, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 7, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 8, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 9, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 10, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 11, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 12, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 13, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 14, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 15, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 16, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 17, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 18, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 19, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 20, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 21, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 22, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 23, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 24, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 25, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 26, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 27, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 28, 1, 17));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 29, 1, 17));

		// Band 51.94 to 55.19.
		PrizeGroup pgCorral3 = new PrizeGroup ("53", 3.25f);
		pgCorral3.prizes = new List<PrizeRuleta> ();
		pgCorral3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 80, 1, 19));
		pgCorral3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 81, 1, 19));
		pgCorral3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 82, 1, 19));
		pgCorral3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 83, 1, 19));
		pgCorral3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 84, 1, 19));
		pgCorral3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 85, 1, 19));
		pgCorral3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 86, 1, 19));
		pgCorral3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 87, 1, 19));
		pgCorral3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 88, 1, 19));
		pgCorral3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 89, 1, 19));

		// Band 55.19 to 67.19, the second group in this table with weight 12.
		PrizeGroup pg6 = new PrizeGroup ("6", 12f);
		pg6.prizes = new List<PrizeRuleta> ();
		pg6.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1600, 1, 3));
		pg6.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1700, 1, 3));
		pg6.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 3, 2, 29));
		pg6.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 135, 1, 20));
		pg6.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 136, 1, 20));
		pg6.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 137, 1, 20));
		pg6.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 138, 1, 20));
		pg6.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 139, 1, 20));
		pg6.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 171, 1, 12));
		pg6.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 172, 1, 13));

		// Four groups of weight 2.25 in a row ("7", "71", "72", "73") cover 67.19 to 76.19. This
		// one takes 67.19 to 69.44.
		PrizeGroup pg7 = new PrizeGroup ("7", 2.25f);
		pg7.prizes = new List<PrizeRuleta> ();
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 70, 1, 14));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 71, 1, 14));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 72, 1, 14));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 73, 1, 14));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 74, 1, 14));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 75, 1, 14));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 76, 1, 14));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 77, 1, 14));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 78, 1, 14));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 79, 1, 14));

		// Band 69.44 to 71.69, spread over 25 entries at 0.09 units each.
		PrizeGroup pgTent1 = new PrizeGroup ("71", 2.25f);
		pgTent1.prizes = new List<PrizeRuleta> ();
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 30, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 31, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 32, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 33, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 34, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 35, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 36, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 37, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 38, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 39, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 40, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 41, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 42, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 43, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 44, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 45, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 46, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 47, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 48, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 49, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 50, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 51, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 52, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 53, 1, 16));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 54, 1, 16));

		// Band 71.69 to 73.94.
		PrizeGroup pgTent2 = new PrizeGroup ("72", 2.25f);
		pgTent2.prizes = new List<PrizeRuleta> ();
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 90, 1, 18));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 91, 1, 18));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 92, 1, 18));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 93, 1, 18));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 94, 1, 18));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 95, 1, 18));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 96, 1, 18));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 97, 1, 18));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 98, 1, 18));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 99, 1, 18));

		// Band 73.94 to 76.19, the only group of the four with currency and consumable entries.
		PrizeGroup pgTent3 = new PrizeGroup ("73", 2.25f);
		pgTent3.prizes = new List<PrizeRuleta> ();
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1800, 1, 3));
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1900, 1, 3));
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 10, 1, 6));
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 2, 3, 28));

		// Band 76.19 to 78.39.
		PrizeGroup pg8 = new PrizeGroup ("8", 2.2f);
		pg8.prizes = new List<PrizeRuleta> ();
		pg8.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 2000, 1, 4));
		pg8.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 1, 2, 27));


		// Band 78.39 to 81.69.
		PrizeGroup pg9 = new PrizeGroup ("9", 3.3f);
		pg9.prizes = new List<PrizeRuleta> ();
		pg9.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 2100, 1, 4));
		pg9.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 12, 1, 7));
		pg9.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 3, 3, 29));

		// Groups "10" through "15" carry small weights. Their running totals are 82.69, 84.69,
		// 85.69, 86.59, 87.49 and 88.39.
		PrizeGroup pg10 = new PrizeGroup ("10", 1f);
		pg10.prizes = new List<PrizeRuleta> ();
		pg10.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 2200, 1, 4));

		PrizeGroup pg11 = new PrizeGroup ("11", 2f);
		pg11.prizes = new List<PrizeRuleta> ();
		pg11.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 2300, 1, 4));
		pg11.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 14, 1, 7));
		
		PrizeGroup pg12 = new PrizeGroup ("12", 1f);
		pg12.prizes = new List<PrizeRuleta> ();
		pg12.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 2400, 1, 4));
		
		PrizeGroup pg13 = new PrizeGroup ("13", 0.9f);
		pg13.prizes = new List<PrizeRuleta> ();
		pg13.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 2500, 1, 4));

		PrizeGroup pg14 = new PrizeGroup ("14", 0.9f);
		pg14.prizes = new List<PrizeRuleta> ();
		pg14.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 15, 1, 7));
		
		PrizeGroup pg15 = new PrizeGroup ("15", 0.9f);
		pg15.prizes = new List<PrizeRuleta> ();
		pg15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 16, 1, 7));

		// Band 88.39 to 90.79.
		PrizeGroup pg16 = new PrizeGroup ("16", 2.4f);
		pg16.prizes = new List<PrizeRuleta> ();
		pg16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 17, 1, 8));
		pg16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 187, 1, 9));
		pg16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 188, 1, 9));
		
		// Band 90.79 to 92.99.
		PrizeGroup pg17 = new PrizeGroup ("17", 2.2f);
		pg17.prizes = new List<PrizeRuleta> ();
		pg17.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 18, 1, 8));
		pg17.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 160, 1, 22));
		pg17.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 161, 1, 22));

		// Band 92.99 to 94.99.
		PrizeGroup pg18 = new PrizeGroup ("18", 2f);
		pg18.prizes = new List<PrizeRuleta> ();
		pg18.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 19, 1, 8));
		pg18.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 189, 1, 9));
		pg18.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 190, 1, 9));
		
		// Band 94.99 to 95.49, a single hard currency entry.
		PrizeGroup pg19 = new PrizeGroup ("19", 0.5f);
		pg19.prizes = new List<PrizeRuleta> ();
		pg19.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 20, 1, 8));
		
		// Label "20" but placed after "19", with band 95.49 to 97.49. Labels here do not follow
		// the variable names, and only list order counts.
		PrizeGroup pgCorral5 = new PrizeGroup ("20", 2f);
		pgCorral5.prizes = new List<PrizeRuleta> ();
		pgCorral5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 115, 1, 21));
		pgCorral5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 116, 1, 21));
		pgCorral5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 117, 1, 21));
		pgCorral5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 118, 1, 21));
		pgCorral5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 119, 1, 21));

		// Band 97.49 to 98.99.
		PrizeGroup pgCorral7 = new PrizeGroup ("23", 1.5f);
		pgCorral7.prizes = new List<PrizeRuleta> ();
		pgCorral7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 140, 1, 20));
		pgCorral7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 141, 1, 20));
		pgCorral7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 142, 1, 20));
		pgCorral7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 143, 1, 20));
		pgCorral7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 144, 1, 20));

		// Band 98.99 to 99.49.
		PrizeGroup pgCorral8 = new PrizeGroup ("24", 0.5f);
		pgCorral8.prizes = new List<PrizeRuleta> ();
		pgCorral8.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 162, 1, 22));
		pgCorral8.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 163, 1, 22));

		// Band 99.49 to 99.89.
		PrizeGroup pg23 = new PrizeGroup ("25", 0.4f);
		pg23.prizes = new List<PrizeRuleta> ();
		pg23.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 179, 1, 11));
		pg23.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 180, 1, 11));

		// Band 99.89 to 99.99.
		PrizeGroup pg24 = new PrizeGroup ("26", 0.1f);
		pg24.prizes = new List<PrizeRuleta> ();
		pg24.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 192, 1, 10));
		pg24.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 193, 1, 10));

		// Last gold group, with weight 0.01 and band 99.99 to 100. giveMePrize also falls back to
		// the last group when no band matches, so any number of 100 or more lands here as well.
		PrizeGroup pg25 = new PrizeGroup ("27", 0.01f);
		pg25.prizes = new List<PrizeRuleta> ();
		pg25.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 194, 1, 10));


		// The order of these Add calls fixes each group's band. Moving one group shifts the bands
		// of all groups after it, even if no weight changes.
		goldPrizeGroups.Add (pg1);
		goldPrizeGroups.Add (pg2);
		goldPrizeGroups.Add (pgCorral4);
		goldPrizeGroups.Add (pg3);
		goldPrizeGroups.Add (pg4);
		goldPrizeGroups.Add (pg5);
		goldPrizeGroups.Add (pgCorral1);
		goldPrizeGroups.Add (pgCorral2);
		goldPrizeGroups.Add (pgCorral3);
		goldPrizeGroups.Add (pg6);
		goldPrizeGroups.Add (pg7);
		goldPrizeGroups.Add (pgTent1);
		goldPrizeGroups.Add (pgTent2);
		goldPrizeGroups.Add (pgTent3);
		goldPrizeGroups.Add (pg8);
		goldPrizeGroups.Add (pg9);
		goldPrizeGroups.Add (pg10);
		goldPrizeGroups.Add (pg11);
		goldPrizeGroups.Add (pg12);
		goldPrizeGroups.Add (pg13);
		goldPrizeGroups.Add (pg14);
		goldPrizeGroups.Add (pg15);
		goldPrizeGroups.Add (pg16);
		goldPrizeGroups.Add (pg17);
		goldPrizeGroups.Add (pg18);
		goldPrizeGroups.Add (pg19);
		goldPrizeGroups.Add (pgCorral5);
		goldPrizeGroups.Add (pgCorral7);
		goldPrizeGroups.Add (pgCorral8);
		goldPrizeGroups.Add (pg23);
		goldPrizeGroups.Add (pg24);
		goldPrizeGroups.Add (pg25);

		hasInited = true;
	}

	/// <summary>
	/// Silver table of 25 groups whose weights add up to 100.1, not 100. Its bands therefore run
	/// from 0 to about 100.1, and the last band ends above 100.
	/// </summary>
	public static void silverInit(){
		
		// A new list on each call, so calling silverInit again replaces the table instead of
		// adding to it.
		silverPrizeGroups = new List<PrizeGroup>();
		
		// First silver group, taking every number below 5.25. It has nine entries: four soft
		// currency and five clothing.
		PrizeGroup pg1 = new PrizeGroup ("0", 5.25f);
		pg1.prizes = new List<PrizeRuleta> ();
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 50, 1, 1));
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 100, 1, 1));
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 150, 1, 1));
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 200, 1, 1));
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 100, 1, 21));
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 101, 1, 21));
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 102, 1, 21));
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 103, 1, 21));
		pg1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 104, 1, 21));
		
		// Band 5.25 to 12.25. Its 14 entries each get 0.5 units.
		PrizeGroup pg2 = new PrizeGroup ("1", 7f);//7
		pg2.prizes = new List<PrizeRuleta> ();
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 55, 1, 13));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 56, 1, 13));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 57, 1, 13));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 58, 1, 12));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 59, 1, 12));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 150, 1, 11));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 151, 1, 11));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 152, 1, 11));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 153, 1, 11));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 154, 1, 11));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 155, 1, 22));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 156, 1, 22));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 157, 1, 22));
		pg2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 182, 1, 8));

		// Band 12.25 to 15.25.
		PrizeGroup pg3 = new PrizeGroup ("2", 3f);//+3
		pg3.prizes = new List<PrizeRuleta> ();
		pg3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 250, 1, 1));
		pg3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 300, 1, 1));
		pg3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 350, 1, 1));
		
		// Largest silver weight. Band 15.25 to 37.25, about a fifth of the range. Clothing numbers
		// 105 to 109 also appear in gold group "1", but as separate PrizeRuleta objects.
		PrizeGroup pgCorral1 = new PrizeGroup ("3", 22f);//22
		pgCorral1.prizes = new List<PrizeRuleta> ();
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 125, 1, 20));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 126, 1, 20));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 127, 1, 20));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 128, 1, 20));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 129, 1, 20));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 105, 1, 21));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 106, 1, 21));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 107, 1, 21));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 108, 1, 21));
		pgCorral1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 109, 1, 21));

		// Band 37.25 to 55.25.
		PrizeGroup pg4 = new PrizeGroup ("4", 18f);//18
		pg4.prizes = new List<PrizeRuleta> ();
		pg4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 400, 1, 1));
		pg4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 450, 1, 1));
		pg4.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 500, 1, 1));
		
		// Band 55.25 to 67.25.
		PrizeGroup pg5 = new PrizeGroup ("5", 12f);//12
		pg5.prizes = new List<PrizeRuleta> ();
		pg5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 550, 1, 2));
		pg5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 600, 1, 2));
		pg5.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 650, 1, 2));
		
		
		// Band 67.25 to 82.25. It holds the same clothing numbers 130 to 134 as gold group "2.5".
		PrizeGroup pgCorral2 = new PrizeGroup ("6", 15f);//15
		pgCorral2.prizes = new List<PrizeRuleta> ();
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 130, 1, 20));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 131, 1, 20));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 132, 1, 20));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 133, 1, 20));
		pgCorral2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 134, 1, 20));
		
		// Label "65" sits between "6" and "7" only through its place in the Add list. Band 82.25
		// to 84.25.
		PrizeGroup pg6 = new PrizeGroup ("65", 2f);//+2
		pg6.prizes = new List<PrizeRuleta> ();
		pg6.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 700, 1, 2));
		pg6.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 750, 1, 2));
		pg6.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 800, 1, 2));
		
		// Band 84.25 to 90.25, eight mixed entries at 0.75 units each.
		PrizeGroup pg7 = new PrizeGroup ("7", 6f);//6
		pg7.prizes = new List<PrizeRuleta> ();
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 159, 1, 22));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 185, 1, 9));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 186, 1, 9));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 850, 1, 2));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 900, 1, 2));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 950, 1, 2));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 1, 1, 5));
		pg7.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 4, 1, 30));

		// Band 90.25 to 93.25.
		PrizeGroup pg8 = new PrizeGroup ("8", 3f);//+3
		pg8.prizes = new List<PrizeRuleta> ();
		pg8.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 158, 1, 9));
		pg8.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 184, 1, 9));
		pg8.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 2, 1, 28));
		pg8.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 3, 1, 29));
		pg8.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 2, 1, 5));
		
		// Groups "9", "91", "92" and "93" each weigh 0.5 and together cover 93.25 to 95.25. The
		// three clothing groups repeat the entry numbers of gold groups "51", "52" and "53", but
		// with a much smaller weight here.
		PrizeGroup pg9 = new PrizeGroup ("9", 0.5f);//+0.5
		pg9.prizes = new List<PrizeRuleta> ();
		pg9.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1000, 1, 3));
		pg9.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1050, 1, 3));
		pg9.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1100, 1, 3));
		pg9.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1150, 1, 3));
		pg9.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 1, 2, 27));
		pg9.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 2, 2, 28));
		pg9.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 3, 1, 5));

		// Band 93.75 to 94.25.
		PrizeGroup pgTent1 = new PrizeGroup ("91", 0.5f);//+0.5
		pgTent1.prizes = new List<PrizeRuleta> ();
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 60, 1, 15));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 61, 1, 15));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 62, 1, 15));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 63, 1, 15));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 64, 1, 15));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 65, 1, 15));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 66, 1, 15));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 67, 1, 15));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 68, 1, 15));
		pgTent1.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 69, 1, 15));

		// Band 94.25 to 94.75. Its 25 entries get 0.02 units each.
		PrizeGroup pgTent2 = new PrizeGroup ("92", 0.5f);//+0.5
		pgTent2.prizes = new List<PrizeRuleta> ();
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 5, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 6, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 7, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 8, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 9, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 10, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 11, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 12, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 13, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 14, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 15, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 16, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 17, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 18, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 19, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 20, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 21, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 22, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 23, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 24, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 25, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 26, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 27, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 28, 1, 17));
		pgTent2.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 29, 1, 17));

		// Band 94.75 to 95.25.
		PrizeGroup pgTent3 = new PrizeGroup ("93", 0.5f);//+0.5
		pgTent3.prizes = new List<PrizeRuleta> ();
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 80, 1, 19));
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 81, 1, 19));
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 82, 1, 19));
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 83, 1, 19));
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 84, 1, 19));
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 85, 1, 19));
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 86, 1, 19));
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 87, 1, 19));
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 88, 1, 19));
		pgTent3.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 89, 1, 19));

		
		// Running totals from here are 96.05, 96.85, 97.45, 98.05 and 98.45 for groups "10" to
		// "14".
		PrizeGroup pg10 = new PrizeGroup ("10", 0.8f);//0.8
		pg10.prizes = new List<PrizeRuleta> ();
		pg10.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1200, 1, 3));
		pg10.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1250, 1, 3));
		pg10.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 4, 1, 6));
		pg10.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 3, 2, 29));

		PrizeGroup pg11 = new PrizeGroup ("11", 0.8f);//+0.8
		pg11.prizes = new List<PrizeRuleta> ();
		pg11.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1300, 1, 3));
		pg11.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1350, 1, 3));
		pg11.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 5, 1, 6));
		pg11.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 2, 3, 28));
		
		PrizeGroup pg12 = new PrizeGroup ("12", 0.6f);//+0.6
		pg12.prizes = new List<PrizeRuleta> ();
		pg12.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1400, 1, 3));
		pg12.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1450, 1, 3));
		pg12.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 1, 2, 27));

		PrizeGroup pg13 = new PrizeGroup ("13", 0.6f);//+0.6
		pg13.prizes = new List<PrizeRuleta> ();
		pg13.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.SoftCur, 1500, 1, 3));
		pg13.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 6, 1, 7));
		pg13.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Consumable, 3, 3, 29));

		PrizeGroup pg14 = new PrizeGroup ("14", 0.4f);//+0.4
		pg14.prizes = new List<PrizeRuleta> ();
		pg14.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 7, 1, 7));
		
		// Band 98.45 to 98.79.
		PrizeGroup pg15 = new PrizeGroup ("15", 0.34f);//+0.34
		pg15.prizes = new List<PrizeRuleta> ();
		pg15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 70, 1, 14));
		pg15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 71, 1, 14));
		pg15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 72, 1, 14));
		pg15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 73, 1, 14));
		pg15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 74, 1, 14));
		pg15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 75, 1, 14));
		pg15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 76, 1, 14));
		pg15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 77, 1, 14));
		pg15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 78, 1, 14));
		pg15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 79, 1, 14));


		// Groups "151" and "152" weigh 0.33 each and cover 98.79 to 99.45.
		PrizeGroup pgTent15 = new PrizeGroup ("151", 0.33f);
		pgTent15.prizes = new List<PrizeRuleta> ();
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 30, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 31, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 32, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 33, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 34, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 35, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 36, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 37, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 38, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 39, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 40, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 41, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 42, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 43, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 44, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 45, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 46, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 47, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 48, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 49, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 50, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 51, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 52, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 53, 1, 16));
		pgTent15.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 54, 1, 16));
		
		PrizeGroup pgTent16 = new PrizeGroup ("152", 0.33f);
		pgTent16.prizes = new List<PrizeRuleta> ();
		pgTent16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 90, 1, 18));
		pgTent16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 91, 1, 18));
		pgTent16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 92, 1, 18));
		pgTent16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 93, 1, 18));
		pgTent16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 94, 1, 18));
		pgTent16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 95, 1, 18));
		pgTent16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 96, 1, 18));
		pgTent16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 97, 1, 18));
		pgTent16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 98, 1, 18));
		pgTent16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.Clothing, 99, 1, 18));

		// Band 99.45 to 99.75, followed by "17" up to 99.95.
		PrizeGroup pg16 = new PrizeGroup ("16", 0.3f);//+0.3
		pg16.prizes = new List<PrizeRuleta> ();
		pg16.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 8, 1, 7));
		
		PrizeGroup pg17 = new PrizeGroup ("17", 0.2f);//+0.2
		pg17.prizes = new List<PrizeRuleta> ();
		pg17.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 9, 1, 7));
		
		// Last silver group, with band 99.95 to 100.1. It is also the fallback when no band
		// matches, so any number of about 100.1 or more gets this single hard currency entry.
		PrizeGroup pg18 = new PrizeGroup ("18", 0.15f);//+0.15
		pg18.prizes = new List<PrizeRuleta> ();
		pg18.prizes.Add (new PrizeRuleta (PrizeRuleta.PrizeType.HardCur, 10, 1, 8));
		
		// As in goldInit, this Add order fixes the bands. Inserting a group shifts the band of
		// every group after it.
		silverPrizeGroups.Add (pg1);
		silverPrizeGroups.Add (pg2);
		silverPrizeGroups.Add (pg3);
		silverPrizeGroups.Add (pgCorral1);
		silverPrizeGroups.Add (pg4);
		silverPrizeGroups.Add (pg5);
		silverPrizeGroups.Add (pgCorral2);
		silverPrizeGroups.Add (pg6);
		silverPrizeGroups.Add (pg7);
		silverPrizeGroups.Add (pg8);
		silverPrizeGroups.Add (pg9);
		silverPrizeGroups.Add (pgTent1);
		silverPrizeGroups.Add (pgTent2);
		silverPrizeGroups.Add (pgTent3);
		silverPrizeGroups.Add (pg10);
		silverPrizeGroups.Add (pg11);
		silverPrizeGroups.Add (pg12);
		silverPrizeGroups.Add (pg13);
		silverPrizeGroups.Add (pg14);
		silverPrizeGroups.Add (pg15);
		silverPrizeGroups.Add (pgTent15);
		silverPrizeGroups.Add (pgTent16);
		silverPrizeGroups.Add (pg16);
		silverPrizeGroups.Add (pg17);
		silverPrizeGroups.Add (pg18);
		        
		hasInited = true;
	}
	
	/// <summary>
	/// Returns the entry that the caller's number selects in the silver or gold table. For example,
	/// silver with 10: the first group fails because 10 &lt; 5.25 is false, and the running total
	/// becomes 5.25. Group "1" raises it to 12.25, and 5.25 &lt; 10 &lt; 12.25, so one of that
	/// group's 14 entries comes back. The result is the object stored in the table, not a copy.
	/// </summary>
	public static PrizeRuleta giveMePrize(float rndNumber, bool isGoldBall){
		// Lazy build, guarded only by the flag. If just one Init method has run, the other list
		// may still be null here.
		if (!hasInited) {
			init ();
		}
		// Null only while the first group is being tested, which lets the loop tell the first
		// group apart. After the loop it holds the last group visited, for the fallback.
		PrizeGroup prevPG = null;
		int rndPrize;
		// After each group is added, this equals the upper edge of that group's band. For example,
		// after the first three gold groups it is 7 + 7.19 + 8 = 22.19.
		float accumulate = 0;
		
		// Silver is the default, and only a true isGoldBall switches to the gold list.
		List<PrizeGroup> groups = silverPrizeGroups;
		
		if(isGoldBall){
			groups = goldPrizeGroups;
		}
		
		// Iteration follows list order, the same order in which the bands were laid out. If the
		// chosen list is still null, the foreach throws before any comparison.
		foreach (PrizeGroup pg in groups) {
			// The weight is added before the test, so accumulate is this band's upper edge and
			// accumulate minus the weight is its lower edge.
			accumulate += pg.percentage;
			if(prevPG == null){
				// The first group has no lower bound. Any number below its weight, including a
				// negative one, lands here.
				if(rndNumber < pg.percentage){
					// UnityEngine.Random.Range with int arguments excludes the maximum, so the
					// index runs from 0 to Count minus 1 and every entry is equally likely.
					rndPrize = Random.Range(0, pg.prizes.Count);
					return pg.prizes[rndPrize];
				}
			}
			else{
				// Checks the number against the band between the previous running total and the
				// current one. Gold with 20: the total reaches 22.19 at group "2.5", and 20 <
				// 22.19 while 20 > 14.19, so that group's five clothing entries are drawn from.
				if(rndNumber < accumulate && rndNumber > accumulate - pg.percentage){
					rndPrize = Random.Range(0, pg.prizes.Count);
					return pg.prizes[rndPrize];
				}
			}
			// Recorded after the tests, so when the loop ends this holds the last group in the
			// list.
			prevPG = pg;
		}
		
		// Reached only when no band took the number, such as a gold value of 100 or more. The last
		// group then supplies the prize: gold "27" or silver "18", each with a single entry.
		if (prevPG != null) {
			rndPrize = Random.Range (0, prevPG.prizes.Count);
			return prevPG.prizes[rndPrize];
		}
		
		// Reached only when the chosen list exists but has no groups, so callers must be ready for
		// null in that case.
		return null;
	}
}
