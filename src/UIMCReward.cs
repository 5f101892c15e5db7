using UnityEngine;

/// <summary>
/// Reward box of the end-of-match screen: fills the UIMCRewardItem tiles for the result (soft,
/// hard and XP, in that order, from the match's reward arrays at index result-1) and starts them.
/// </summary>
public class UIMCReward : MonoBehaviour
{
	/// <summary>
	/// Generic tiles, used in order; the ones left over are hidden.
	/// </summary>
	public UIMCRewardItem[] items;

	/// <summary>
	/// Seconds between the start of one tile and the next.
	/// </summary>
	public float delayBetweenItems = 0.6f;

	private int itemsUsed = 0;
	private bool started = false;

	/// <summary>
	/// Returns false when there is nothing to show: no medal, no amount above 0 for this medal (but
	/// the XP of tutorial phase 3), or
	/// an event match, whose tier rewards are credited by MatchEvent.hasToGiveReward's server reply.
	/// </summary>
	public bool Init(int result)
	{
		itemsUsed = 0;
		Match match = Game.Instance.match;

		if (result > 0 && Game.Instance.matchData.GameType != MatchData.EGameType.Events)
		{
			AddItem('s', GetReward(match.SoftReward, result));
			AddItem('h', GetReward(match.HardReward, result));
			AddItem('x', GetReward(match.ExpReward, result));
		}

		for (int i = itemsUsed; i < items.Length; i++)
		{
			items[i].typ = ' ';
			items[i].gameObject.SetActive(false);
		}

		return itemsUsed > 0;
	}

	private int GetReward(int[] rewards, int result)
	{
		if (rewards == null || result - 1 >= rewards.Length)
		{
			return 0;
		}
		return rewards[result - 1];
	}

	private void AddItem(char t, int n)
	{
		// In tutorial phase 3 the XP tile shows even at 0: it tops the gain up to the next level
		// (UIMCRewardItem.Init).
		if ((n <= 0 && !(t == 'x' && God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE3)) || itemsUsed >= items.Length)
		{
			return;
		}
		UIMCRewardItem item = items[itemsUsed];
		item.gameObject.SetActive(true);
		item.goSoft.SetActive(t == 's');
		item.goHard.SetActive(t == 'h');
		item.goXP.SetActive(t == 'x');
		item.Init(t, n);
		itemsUsed++;
	}

	/// <summary>
	/// Starts the tiles one after another (through UIMissionComplete.Begin, an animation event of
	/// the results screen). It waits a moment so that it also finds the tiles of an Init made later
	/// in the same frame.
	/// </summary>
	public void Begin()
	{
		if (started)
		{
			return;
		}
		started = true;
		Invoke("PlayItems", 0.1f);
	}

	void PlayItems()
	{
		for (int i = 0; i < itemsUsed; i++)
		{
			items[i].Play(i * delayBetweenItems);
		}
	}

	/// <summary>
	/// True when every tile in use has finished (at once when there are none); until Begin the
	/// tiles in use count as not finished.
	/// </summary>
	public bool Ended()
	{
		if (itemsUsed == 0)
		{
			return true;
		}
		if (!started)
		{
			return false;
		}
		for (int i = 0; i < itemsUsed; i++)
		{
			if (!items[i].end)
			{
				return false;
			}
		}
		return true;
	}
}
