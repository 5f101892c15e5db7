/*
 * Receives background animation events and forwards them to its UIBoss, for the player's entrance,
 * the player's exit and closing, which then invokes callbackClose.
 */
using UnityEngine;
public class BossBGAnimEvents : MonoBehaviour
{
	public UIBoss boss;
	public void BeginEntrancePlayer()
	{
		this.boss.MakePlayerEntrance();
	}
	public void HidePlayer()
	{
		this.boss.MakePlayerOut();
	}
	public void OnBGHid()
	{
		this.boss.DisableCurrent();
		this.boss.gameObject.SetActive(false);
		if (this.boss.callbackClose != null)
		{
			this.boss.callbackClose();
		}
	}
}
