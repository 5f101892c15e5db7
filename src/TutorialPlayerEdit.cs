using UnityEngine;

/// <summary>
/// Item tutorial (T_FASE4_ITEM) on the player edit screen. Step 4 is choosing a player on the team
/// screen; here the screen opening moves on to 6, choosing an item type to 7, browsing to an
/// item to 8 (where TutorialFooter opens buy and equip and the purchase is free), and equipping
/// to 9 (back).
/// </summary>
public class TutorialPlayerEdit : MonoBehaviour
{
	bool InItemPhase(int step)
	{
		return God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE4_ITEM && God.instance.tutorial.step == step;
	}

	/// <summary>
	/// Also accepts step 4, in case the team screen opened the editor without moving on itself.
	/// </summary>
	public void ThisScreenVisible()
	{
		if (InItemPhase(4))
		{
			God.instance.tutorial.step = 5;
		}
		if (InItemPhase(5))
		{
			God.instance.tutorial.DoMagicStep();
		}
	}

	public void SelectedItem(UIPlayerEdit.PlayerEditableItem item)
	{
		if (item != UIPlayerEdit.PlayerEditableItem.None && InItemPhase(6))
		{
			God.instance.tutorial.DoMagicStep();
		}
	}

	/// <summary>
	/// item is null for the empty arm slot, which does not count.
	/// </summary>
	public void CurrentItem(ItemClothing item)
	{
		if (item != null && InItemPhase(7))
		{
			God.instance.tutorial.DoMagicStep();
		}
	}

	public void EquippedItem()
	{
		if (InItemPhase(8))
		{
			God.instance.tutorial.DoMagicStep();
		}
	}
}
