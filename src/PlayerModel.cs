/*
 * Drives a player's visible body: a two-slot skinned mesh, with slot 0 for the shirt and slot 1
 * for the skin, plus one hair mesh chosen by the hair item's DataExtra. Init turns this model into
 * a hidden, shadowless ghost bound to a reference animator. SetGhostEffect then shows the ghost in
 * the reference's current pose, and Update darkens it from grey to black over the given time
 * before hiding it again. CustomizeGeneric and CustomizeHair instead fill the materials and hair
 * from a Player's data.
 */
using UnityEngine;

public class PlayerModel : MonoBehaviour 
{
	[Header("References inside")]
	public Animator					animator;
	public SkinnedMeshRenderer		renderer;
	public MeshRenderer[]			hairs;
	public AvatarEdit.MODEL 		modelType;
	
	[Header("References outside")]
	public Material					matNotDefined;
	public Material					matNormalSkin;
	public Material					matNormalShirt;
	public Material					matGhost;
	
	[HideInInspector]
	public PlayerStateController	playerController;
	[HideInInspector]
	public bool 					isMale;
	[HideInInspector]
	public int 						hair;
	

	/// <summary>
	/// animatorReference is set only by Init, so SetGhostEffect must not run before Init. t counts
	/// down from totalTime, and rgb holds the current grey level of the fade.
	/// </summary>
	Animator animatorReference;
	bool isShowingGhost;
	float t;
	float totalTime;
	float rgb;

	public void Init(Animator referenceAnimator)
	{
		animatorReference = referenceAnimator;
		
		renderer.materials = new Material[]{matGhost,matGhost};
		renderer.castShadows = false;
		renderer.receiveShadows = false;
		int hairIdex = 0;
		// The hair index comes from the hair item's DataExtra and falls back to 0 when there is no
		// God instance, no collection or no matching item.
		if (God.instance != null && God.itemCollection != null && God.itemCollection.findById (hair) != null) {
			hairIdex = God.itemCollection.findById(hair).DataExtra;
		} 

		// All hair objects are deactivated and only the chosen one is reactivated, but with its
		// renderer off, so it stays invisible until SetGhostEffect enables it.
		if (hairs != null && hairs.Length > 0 && hairIdex >= 0 && hairIdex < hairs.Length) {
			hairs [hairIdex].material = matGhost;
			hairs [hairIdex].castShadows = false;
			hairs [hairIdex].receiveShadows = false;
			
			for(int i=0;i<hairs.Length;i++)
			{
				hairs[i].gameObject.SetActive(false);
			}
			
			hairs[hairIdex].gameObject.SetActive(true);
			hairs[hairIdex].enabled = false;
		}
		renderer.enabled = false;

		isShowingGhost = false;
		
	}

	public void SetShadows(bool value)
	{
		renderer.castShadows = value;
		renderer.receiveShadows = value;
		
		for(int i=0;i<hairs.Length;i++)
		{
			hairs[i].castShadows = value;
			hairs[i].receiveShadows = value;
		}
	}
	
	void DisableHairs()
	{
		for(int i=0;i<hairs.Length;i++)
		{
			hairs[i].gameObject.SetActive(false);
		}
	}
	
	public void SetUndefined()
	{
		renderer.materials = new Material[]{matNotDefined,matNotDefined};
		DisableHairs();
	}

	public void CustomizeGeneric(Player p)
	{
		isMale = true;
		// These defaults stand only if GetModel leaves the ref arguments unchanged.
		hair = 2;// POR DEFECTO lo solemos buscar por le 2 xk lo usamos para tutorail por ejemplo
		Texture2D skin = null;
		Texture2D shirt = null;
		
		p.GetModel (ref skin, ref shirt, ref isMale, ref hair);
		
		Material[] materials = new Material[2];
		
		// When both textures are null the shared ghost material goes in both slots. Otherwise new
		// copies of the shirt and skin materials are made, so each player's textures stay off the
		// shared assets.
		if (skin == null && shirt == null) {
			materials [0] = matGhost;
			materials [1] = matGhost;
		} else {
			materials [0] = new Material (matNormalShirt);
			materials [1] = new Material (matNormalSkin);
		}
		
		materials [0].mainTexture = shirt;
		materials [1].mainTexture = skin;
		
		renderer.materials = materials;
		
		CustomizeHair (p.avatar);
	}

	public void SetGhostEffect(float time)
	{
		// A call made while a fade is running is ignored and does not restart it.
		if (isShowingGhost)
			return;

		// Unlike Init, this assumes God.itemCollection is not null.
		ItemClothing clothing = God.itemCollection.findById(hair);
		// A hair the model has no mesh for is left out, as Init leaves it.
		if (clothing != null && clothing.DataExtra >= hairs.Length)
			clothing = null;
		int hairIndex = 0;
		if (clothing != null) {
			hairIndex = clothing.DataExtra;
		}
		renderer.enabled = true;
		if (clothing != null) {
			hairs[hairIndex].enabled = true;
		}
		totalTime = time;
		t = time;

		isShowingGhost = true;

		transform.position = animatorReference.transform.position;
		transform.rotation = animatorReference.transform.rotation;
		
		rgb = 0.5f;
		Color color = new Color(rgb,rgb,rgb,1);
		
		renderer.materials [0].color = color;
		renderer.materials [1].color = color;
		if (clothing != null) {
			hairs[hairIndex].material.color = color;
		}
		AnimatorStateInfo stateInfo = animatorReference.GetCurrentAnimatorStateInfo(0);
		
		// Copies the reference's layer-0 state and normalized time so the ghost starts in the same
		// pose. A speed of 0.05 then leaves it almost frozen.
		animator.Play(stateInfo.nameHash, 0, stateInfo.normalizedTime);
		animator.speed = 0.05f;
		

	}

	public void CustomizeHair(AvatarEdit avatar)
	{
		// Only the generic model has hair meshes; other models keep their current hair value.
		if (avatar.model != AvatarEdit.MODEL.GENERIC)
						return;

		hair = avatar.hair;

		DisableHairs ();
		ItemClothing item = God.itemCollection.findById (hair);
		// A missing item falls back to hair index 0. With no hair meshes the method stops after
		// disabling them all.
		int hairIndex = item != null ? item.DataExtra : 0;
		if (hairs.Length == 0)
			return;

		hairs [hairIndex].gameObject.SetActive (true);
		// The hair takes the material in renderer slot 1, the skin slot that CustomizeGeneric
		// fills.
		hairs [hairIndex].material = renderer.materials[1];
	}
	
	public Transform GetBallBone()
	{
		// FindChild searches only direct children and returns null when no child is named Ball.
		return this.transform.FindChild ("Ball");
	}
	
	void Update () {
		if (isShowingGhost) {
			t -= TimeManagement.GetDT();
			// perc rises from 0 to 1 as t runs down. With totalTime 2, after 0.5 s t is 1.5, perc
			// is 0.25 and rgb is Lerp(0.5, 0, 0.25) = 0.375.
			float perc = -t/totalTime + 1;
			rgb = Mathf.Lerp(0.5f,0,perc);
			renderer.materials [0].color = new Color(rgb,rgb,rgb,1);
			renderer.materials [1].color = new Color(rgb,rgb,rgb,1);

			ItemClothing serverItem = God.itemCollection.findById(hair);
			// As in SetGhostEffect, a hair index past the mesh array is treated as no hair.
			if (serverItem != null && serverItem.DataExtra >= hairs.Length)
				serverItem = null;
			int hairIndex = 0;
			if (serverItem != null) {
				hairIndex = serverItem.DataExtra;
				hairs[hairIndex].material.color = new Color(rgb,rgb,rgb,1);
			}
			// When time runs out, the ghost body and hair are hidden and the fade stops.
			if(t <= 0)
			{
				renderer.enabled = false;
				if (serverItem != null) {
					hairs[hairIndex].enabled = false;
				}

				isShowingGhost = false;
			}
		}
	}
}
