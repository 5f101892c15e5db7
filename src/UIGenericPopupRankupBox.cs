/*
 * Rank-up confirmation box: Fill shows the description, price, coin icon and the from and to rank
 * sprites, keeps the current rank and stores the callback, which gets true on OK and false on
 * Cancel, once per Fill.
 */
using UnityEngine;

using UnityEngine.UI;


public class UIGenericPopupRankupBox : MonoBehaviour {
    
	public Text textDesc;
	public Text textPrice;
	
	public Image imgIconPurchase;
	public Image	imgFromRank;
	public Image	imgToRank;
	
	int rank; 
	
	bool once; 
	public delegate void Delegate_OnButton( bool ok);
	Delegate_OnButton callback;
	
	
	public void Fill(string des,  int currentRank, Sprite spriteCoin, string cost, 
	                 Sprite fromRank, Sprite toRank, Delegate_OnButton _callback ){
		once = false;
		callback = _callback; 
		
		textDesc.text = des;
		textPrice.text = cost;
		
		imgIconPurchase.sprite = spriteCoin;
		imgFromRank.sprite = fromRank;
		imgToRank.sprite = toRank;
		
		rank = currentRank;
	}
	
	public void OnOk(){
		// Tracked on every OK press before the once check; rank 2, for example, gives
		// "Confirm-2-3".
		Tracker.trackPopUps( "CharRankUp", "Confirm-" + rank + "-" + (rank+1), 1);
		
		if(once)
			return;		
		
		once = true;
		if( callback != null)
			callback(true);
	}
	public void OnCancel(){
		if(once)
			return;		
		
		once = true;
		if( callback != null)
			callback(false);
	}
}
