/*
 * Builds and dresses the player model placed under this object, based on a Player's avatar.
 * Customize is the entry point. GetModel uses ShouldInstantiate to decide whether the current
 * PlayerModel child can be reused; if not, it destroys that child and instantiates the prefab for
 * the avatar's model type from Resources. After that, generic avatars get per-player dressing, and
 * a null player gets the undefined look. setRenderTextures and Release bind and clear the shirt
 * and skin render textures on that model's materials, so a model must already exist.
 */
using UnityEngine;

public class CustomizePlayer : MonoBehaviour
{
	public RenderTexture skinRenderTexture;
	public RenderTexture shirtRenderTexture;

	/// <summary>
	/// The PlayerModel of the current instantiated child; it stays null until GetModel first runs.
	/// </summary>
	private PlayerModel model;

	public PlayerModel Model {
		get {
			return this.model;
		}
	}

	/// <summary>
	/// A null avatar means the undefined player, which is shown as the generic male model. So an
	/// existing GENERIC male model is kept for it and anything else is rebuilt.
	/// </summary>
	private bool ShouldInstantiate( AvatarEdit avatar )
	{
		if( model == null ) return true;
		// A null avatar can reuse only a model that is both GENERIC and male; a generic female or
		// named model is rebuilt.
		if ( avatar == null && ( model.modelType != AvatarEdit.MODEL.GENERIC || !model.isMale ) ){
			return true;
		}else if( avatar == null ){
			return false;
		}else if( avatar.model != model.modelType || avatar.isMale != model.isMale ){
			// MOSTRA UN MODEL DIFERENT, INSTANCIAR!
			return true;
		}
		return false;
	}

	/// <summary>
	/// After this returns, model is never null (unless the prefab lacks PlayerModel), and its
	/// isMale matches the avatar, or is true for null.
	/// </summary>
	private void GetModel( AvatarEdit avatar )
	{
		if( ShouldInstantiate( avatar ) )
		{
			// The old child is destroyed before the replacement is loaded, so only one model sits
			// under this transform.
			if( model != null){
				GameObject.Destroy( model.gameObject );
				model = null;
			}

			// This default covers a null avatar and any model type that the chain below does not
			// list.
			string model_path = "Prefabs/Players/Models/GenericMaleModel";
			if( avatar == null ){
				model_path = "Prefabs/Players/Models/GenericMaleModel";
			}else if( avatar.model == AvatarEdit.MODEL.GENERIC ){
				model_path = "Prefabs/Players/Models/" + (avatar.isMale?"GenericMaleModel":"GenericFemaleModel");
			}
			else if( avatar.model == AvatarEdit.MODEL.KAREEEM )
			{
				model_path = "Prefabs/Players/Models/KareemModel";
			}		
			else if( avatar.model == AvatarEdit.MODEL.BIRD )
			{
				model_path = "Prefabs/Players/Models/BirdModel";
			}
			else if( avatar.model == AvatarEdit.MODEL.CHAMBERLAIN )
			{
				model_path = "Prefabs/Players/Models/ChamberModel";
			}
			else if( avatar.model == AvatarEdit.MODEL.ERVING )
			{
				model_path = "Prefabs/Players/Models/ErvingModel";
			}
			else if( avatar.model == AvatarEdit.MODEL.JORDAN )
			{
				model_path = "Prefabs/Players/Models/JordanModel";
			}
			else if( avatar.model == AvatarEdit.MODEL.LISA )
			{
				model_path = "Prefabs/Players/Models/LisaModel";
			}
			else if( avatar.model == AvatarEdit.MODEL.MAGIC )
			{
				model_path = "Prefabs/Players/Models/MagicModel";
			}
			else if( avatar.model == AvatarEdit.MODEL.MANIGAULT )
			{
				model_path = "Prefabs/Players/Models/ManigaultModel";
			}
			else if( avatar.model == AvatarEdit.MODEL.MARAVICH )
			{
				model_path = "Prefabs/Players/Models/MaravichModel";
			}
			else if( avatar.model == AvatarEdit.MODEL.MARBURY )
			{
				model_path = "Prefabs/Players/Models/MarburyModel";
			}
			else if( avatar.model == AvatarEdit.MODEL.PETROVICH )
			{
				model_path = "Prefabs/Players/Models/PetroModel";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS1 )
			{
				model_path = "Prefabs/Players/Models/01";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS2 )
			{
				model_path = "Prefabs/Players/Models/02";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS3 )
			{
				model_path = "Prefabs/Players/Models/03";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS4 )
			{
				model_path = "Prefabs/Players/Models/04";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS5 )
			{
				model_path = "Prefabs/Players/Models/05";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS6 )
			{
				model_path = "Prefabs/Players/Models/06";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS7 )
			{
				model_path = "Prefabs/Players/Models/07";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS8 )
			{
				model_path = "Prefabs/Players/Models/08";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS9 )
			{
				model_path = "Prefabs/Players/Models/09";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS10 )
			{
				model_path = "Prefabs/Players/Models/10";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS11 )
			{
				model_path = "Prefabs/Players/Models/11";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS12 )
			{
				model_path = "Prefabs/Players/Models/12";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS13 )
			{
				model_path = "Prefabs/Players/Models/13";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS14 )
			{
				model_path = "Prefabs/Players/Models/14";
			}
			else if( avatar.model == AvatarEdit.MODEL.BOSS15 )
			{
				model_path = "Prefabs/Players/Models/15";
			}

			// The prefab is loaded by path, so each path must exist under a Resources folder and
			// carry a PlayerModel component.
			GameObject model_gameobject = GameObject.Instantiate( Resources.Load( model_path ) as GameObject ) as GameObject;
			model_gameobject.transform.SetParent( transform );
			// Local transform is reset so the model sits exactly at this object's origin, whatever
			// the prefab's own transform was.
			model_gameobject.transform.localPosition = Vector3.zero;
			model_gameobject.transform.localRotation = Quaternion.identity;
			model_gameobject.transform.localScale = Vector3.one;
			model = model_gameobject.GetComponent<PlayerModel>();
		}
		// This runs even when the model is reused, so a kept generic model is told the current
		// gender.
		model.isMale = avatar == null ? true : avatar.isMale;
	}

	/// <summary>
	/// Does nothing until a model exists. Slot 0 gets the shirt texture and slot 1 the skin
	/// texture, in the order the renderer expects.
	/// </summary>
	public void setRenderTextures(){
		if( model == null ) return;

		Material[] materials = new Material[2];
		materials[0] = model.matNormalShirt;
		materials[1] = model.matNormalSkin;
		materials[0].mainTexture = shirtRenderTexture;
		materials[1].mainTexture = skinRenderTexture;
		
		model.renderer.materials = materials;

		// Only active hair pieces take the skin material from slot 1; inactive ones keep whatever
		// they had.
		for( int i=0; i< model.hairs.Length; i++){
			if( model.hairs[i].gameObject.activeSelf ){
				model.hairs[i].material = model.renderer.materials[1];
			}
		}
	}

	/// <summary>
	/// A non-null player must have a non-null avatar, because its model is read directly. Only
	/// GENERIC avatars get generic dressing; named models keep their own look.
	/// </summary>
	public void Customize( Player p )
	{
		if (p != null) {			// CUSTOMIZE
			GetModel(p.avatar);
			// Named models skip CustomizeGeneric, so player-specific dressing applies only to
			// GENERIC avatars.
			if( p.avatar.model == AvatarEdit.MODEL.GENERIC ){
				model.CustomizeGeneric( p );
			}
		} else {					// SET UNDEFINED
			GetModel(null);
			model.SetUndefined();
		}
		// Runs after a possible Destroy in GetModel, so assets used only by the discarded model
		// can be freed.
		Resources.UnloadUnusedAssets();
	}

	public Transform GetBallBone(){
		return model.GetBallBone();
	}

	public void CustomizeHair( Player p )
	{
		model.CustomizeHair( p.avatar );
	}

	/// <summary>
	/// Reads Model without a null check, so Customize must have produced a model first.
	/// </summary>
	public void Release()
	{	
		for (int i=0; i<Model.renderer.materials.Length; i++) {
			Model.renderer.materials[i].mainTexture = null;
		}
		Model.matNormalShirt.mainTexture = null;
		Model.matNormalSkin.mainTexture = null;
	}

	public Skills GetSkills( Player p ){
		// The undefined player, and every player in RULETA games, get a flat 100 in all five
		// skills.
		if (p == null || Game.Instance.gameType == Game.GAME_TYPE.RULETA) {			// Undefined player
			return new Skills (100, 100, 100, 100, 100);
		}
		return new Skills (p.getFullStatsTwoPoints(), p.getFullStatsThreePoints(), p.getFullStatsFreeThrow(), p.getFullStatsSpeed(), p.getFullStatsDefense());
	}
}
