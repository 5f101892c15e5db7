/*
 * Keeps one finger-trail object alive across scenes and moves its trail to the touch or mouse
 * point. The trail is enabled only while the arcade menu is open or the game is in a playing
 * state. In any other scene it keeps its last state.
 */
using UnityEngine;


public class FingerTrailPersistent : MonoBehaviour
{
	private static FingerTrailPersistent _instance;
	
	public TrailRenderer trail;
	public Camera cam;
	
	public static FingerTrailPersistent Instance
	{
		get
		{
			// Lazy lookup covers callers that run before this object's Awake.
			if( _instance == null )
			{
				_instance = FindObjectOfType<FingerTrailPersistent>();
			}
			
			return _instance;
		}
	}
	
	void Awake()
	{
		if( _instance == null )
		{
			_instance = this;
			// Persists the object for every later scene; a copy that arrives with a reloaded scene
			// destroys itself below.
			DontDestroyOnLoad( this );
		}
		else if( this != _instance )
		{
			Destroy( gameObject );
		}
	}
	
	void Update()
	{
		if( Application.loadedLevelName == "main_menu" ){
			if( UIHome.Instance!= null && UIHome.Instance.uiArcade.gameObject.activeSelf ){
				trail.enabled = true;
			}else{
				trail.enabled = false;
			}
		}else if( Application.loadedLevelName.Contains( "game" ) ){
			if( Game.Instance != null && ( Game.Instance.gameStateController.currentStateEnum == EGameState.GS_3P_INGAME || Game.Instance.gameStateController.currentStateEnum == EGameState.GS_RULETA_GAME || Game.Instance.gameStateController.currentStateEnum == EGameState.GS_SINGLEPLAYER_INGAME || Game.Instance.gameStateController.currentStateEnum == EGameState.GS_TEAM_GAME ) ){
				trail.enabled = true;
			}else{
				trail.enabled = false;
			}
		}
		if(trail.enabled)
		{
			if( Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) )
			{
				// Using the near clip plane as depth places the trail just in front of the camera,
				// at the pointer.
				Vector3 mousePosition = cam.ScreenToWorldPoint((new Vector3 (Input.mousePosition.x, Input.mousePosition.y, cam.nearClipPlane)));
				trail.transform.position = mousePosition;
			}
		}
	}
}
