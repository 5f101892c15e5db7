/*
 * Builds the level's environment from a prefab chosen by the static sceneToLoad, then links the
 * hoop animator to the game. Awake instantiates the prefab and applies ambient light and fog.
 * Start then looks up the "aroParent" object, which must exist or Start throws.
 */
using UnityEngine;

public class LocationLoader : MonoBehaviour
{
    public enum SCENE
	{
		/// <summary>
		/// Values are explicit, and NONE matches no branch in Awake, so nothing is loaded for it.
		/// </summary>
		NONE = -1,
		PARK = 2,
		GRAFITTI = 1,
		GYM = 3,
		SWAG = 0,
		STADIUM = 4
	};
	
    [System.Serializable]
    public class Data
    {
		public bool isFog;
        public Color fogColor, AmbienColor;
        public Vector3 offset;
        public string prefabName;
    }

    public Data park, grafitti, gym, swag, stadium;

    /// <summary>
    /// Static, so a value set before loading a level carries into it.
    /// </summary>
    public static SCENE sceneToLoad = SCENE.GRAFITTI;

    void Awake()
    {
        if (sceneToLoad == SCENE.PARK)
            InstantiateScene(park);
        else if (sceneToLoad == SCENE.GYM)
            InstantiateScene(gym);
        else if (sceneToLoad == SCENE.SWAG)
            InstantiateScene(swag);
        else if (sceneToLoad == SCENE.STADIUM)
            InstantiateScene(stadium);
        else if (sceneToLoad == SCENE.GRAFITTI)
            InstantiateScene(grafitti);
    }

	void Start()
	{
		GameObject giro = GameObject.Find("aroParent");

		if (giro) 
		{
            // The menu and character-creation scenes skip the hookup, although the object must
            // still exist there.
            if (Application.loadedLevelName != "main_menu" && Application.loadedLevelName != "CreateCharScene")
                Game.Instance.animatorAro = giro.GetComponent<Animator>();
		} 
		else 
		{
			throw new MissingReferenceException("Aro Parent not found!");
		}
	}
    void InstantiateScene(Data s)
    {
        // The path is relative to a Resources folder, and the prefab name comes from the chosen
        // Data entry.
        Object scene = Resources.Load("Prefabs/" + s.prefabName);
        GameObject instance = Object.Instantiate(scene, s.offset, Quaternion.identity) as GameObject;
        RenderSettings.ambientLight = s.AmbienColor;
        RenderSettings.fogColor = s.fogColor;
		RenderSettings.fog = s.isFog;
    }
}
