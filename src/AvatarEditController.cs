/*
 * Builds avatar textures by rendering through two off-screen cameras and caches them as PNG files.
 * Awake registers the component as God.avatarController and turns both capture cameras off. Start
 * takes the first player's avatar from the user team and runs EditorAtlas.Init. applyEdit loads
 * each part's texture from Resources by its item Name onto the part cubes, writes the name and
 * number to text meshes, and renders both cameras once. save then renders again and writes each
 * camera's target to persistentDataPath under the avatar's cache names. loadSkin and loadShirt
 * read those files back.
 */
using System;
using System.IO;
using UnityEngine;
public class AvatarEditController : MonoBehaviour
{
	/// <summary>
	/// Sizes used when creating textures to receive cached PNGs; AvatarEdit.getTexture uses the
	/// same constants.
	/// </summary>
	public const int TEXTURE_SKIN_WIDTH = 1024;
	public const int TEXTURE_SKIN_HEIGHT = 512;
	public const int TEXTURE_SHIRT_WIDTH = 512;
	public const int TEXTURE_SHIRT_HEIGHT = 512;
	public GameObject skinCube;
	public GameObject hairCube;
	public GameObject shoesCube;
	public GameObject shirtCube;
	public GameObject bandCube;
	public GameObject armCube;
	public GameObject eyesCube;
	public GameObject mouthCube;
	public GameObject shirtName;
	public GameObject shirtNumberFront;
	public GameObject shirtNumberBack;
	public GameObject camera;
	private Transform cameraTrans;
	public GameObject cameraSkin;
	public GameObject cameraShirt;
	private int index0;
	private int index1;
	private int index2;
	private int index3;
	private int index4;
	private int index5;
	private int index6;
	private int index66;
	public AvatarEdit avataredit;
	/// <summary>
	/// Scratch texture; save replaces it with a fresh texture for each capture.
	/// </summary>
	public Texture2D renderImage1;
	public float speedMod = 10f;
	private void Awake()
	{
		God.avatarController = this;
		// The capture cameras stay off between captures and are rendered only when applyEdit or
		// save call Render.
		this.cameraShirt.camera.enabled = false;
		this.cameraSkin.camera.enabled = false;
	}
	private void Start()
	{
		// Without a user team, avataredit keeps whatever was assigned in the inspector.
		if (God.usuari != null && God.usuari.userTeam != null)
		{
			this.avataredit = God.usuari.userTeam.players[0].avatar;
		}
		this.renderImage1 = new Texture2D(256, 256);
		// Must run before applyEdit, which needs getMyRace's atlas entries when an avatar has no
		// arm item.
		EditorAtlas.Init();
	}
	private void Update()
	{
	}
	/// <summary>
	/// The order matters: randomizeAvatar applies the textures to the cubes before save reads the
	/// cameras' output.
	/// </summary>
	public AvatarEdit getRandomCreatedAvatar()
	{
		this.randomizeAvatar();
		this.save();
		return this.avataredit;
	}
	public void randomizeAvatar()
	{
		this.avataredit.random();
		this.applyEdit(this.avataredit);
	}
	/// <summary>
	/// Clears the main texture on the part cubes so that UnloadUnusedAssets can free the loaded
	/// textures; the text meshes are left unchanged.
	/// </summary>
	public void Release()
	{
		this.shoesCube.renderer.material.mainTexture = null;
		this.bandCube.renderer.material.mainTexture = null;
		this.eyesCube.renderer.material.mainTexture = null;
		this.mouthCube.renderer.material.mainTexture = null;
		this.skinCube.renderer.material.mainTexture = null;
		this.shoesCube.renderer.material.mainTexture = null;
		this.bandCube.renderer.material.mainTexture = null;
		this.eyesCube.renderer.material.mainTexture = null;
		this.mouthCube.renderer.material.mainTexture = null;
		this.armCube.renderer.material.mainTexture = null;
		this.shirtCube.renderer.material.mainTexture = null;
		this.shoesCube.renderer.material.mainTexture = null;
		this.hairCube.renderer.material.mainTexture = null;
		Resources.UnloadUnusedAssets();
	}
	public void applyEdit(AvatarEdit ae)
	{
		// Returns silently without changing the cubes when there is no avatar or the item
		// collection is not loaded.
		if (ae == null)
		{
			return;
		}
		if (God.itemCollection == null)
		{
			return;
		}
		this.avataredit = ae;
		// Resource paths are "textures chars/<part>/" plus the item's Name. If no Texture2D is
		// found at that path, "as" yields null and the material is left without a texture.
		this.shoesCube.renderer.material.mainTexture = (Resources.Load("textures chars/shoes/" + God.itemCollection.findById(this.avataredit.shoes).Name) as Texture2D);
		this.bandCube.renderer.material.mainTexture = (Resources.Load("textures chars/band/" + God.itemCollection.findById(this.avataredit.band).Name) as Texture2D);
		this.eyesCube.renderer.material.mainTexture = (Resources.Load("textures chars/face/" + God.itemCollection.findById(this.avataredit.eyes).Name) as Texture2D);
		this.mouthCube.renderer.material.mainTexture = (Resources.Load("textures chars/face/" + God.itemCollection.findById(this.avataredit.mouth).Name) as Texture2D);
		this.skinCube.renderer.material.mainTexture = (Resources.Load("textures chars/skin/" + God.itemCollection.findById(this.avataredit.skin).Name) as Texture2D);
		this.shoesCube.renderer.material.mainTexture = (Resources.Load("textures chars/shoes/" + God.itemCollection.findById(this.avataredit.shoes).Name) as Texture2D);
		this.bandCube.renderer.material.mainTexture = (Resources.Load("textures chars/band/" + God.itemCollection.findById(this.avataredit.band).Name) as Texture2D);
		this.eyesCube.renderer.material.mainTexture = (Resources.Load("textures chars/face/" + God.itemCollection.findById(this.avataredit.eyes).Name) as Texture2D);
		this.mouthCube.renderer.material.mainTexture = (Resources.Load("textures chars/face/" + God.itemCollection.findById(this.avataredit.mouth).Name) as Texture2D);
		// No arm item: a random name from the race's arm list is used. With the one-entry lists
		// that EditorAtlas.Init sets, Range(0, 1) always returns 0.
		if (this.avataredit.armNumber == -1)
		{
			this.armCube.renderer.material.mainTexture = (Resources.Load("textures chars/arm/" + this.avataredit.getMyRace().arm[UnityEngine.Random.Range(0, this.avataredit.getMyRace().arm.Length)]) as Texture2D);
		}
		else
		{
			this.armCube.renderer.material.mainTexture = (Resources.Load("textures chars/arm/" + God.itemCollection.findById(this.avataredit.armNumber).Name) as Texture2D);
		}
		this.shirtCube.renderer.material.mainTexture = (Resources.Load("textures chars/shirt/" + God.itemCollection.findById(this.avataredit.shirtNumber).Name) as Texture2D);
		this.hairCube.renderer.material.mainTexture = (Resources.Load("textures chars/hair/" + God.itemCollection.findById(this.avataredit.hair).Name) as Texture2D);
		// Only six characters fit on the shirt, so an eight-letter name shows just its first six.
		if (this.avataredit.name.Length > 6)
		{
			this.shirtName.GetComponent<TextMesh>().text = this.avataredit.name.Substring(0, 6);
		}
		else
		{
			this.shirtName.GetComponent<TextMesh>().text = this.avataredit.name;
		}
		this.shirtNumberFront.GetComponent<TextMesh>().text = this.avataredit.number;
		this.shirtNumberBack.GetComponent<TextMesh>().text = this.avataredit.number;
		this.cameraShirt.camera.enabled = true;
		this.cameraSkin.camera.enabled = true;
		// Saves RenderTexture.active and restores it after rendering the skin camera and then the
		// shirt camera, so later rendering is not left targeting a capture texture.
		RenderTexture active = RenderTexture.active;
		Camera camera = this.cameraSkin.GetComponent<Camera>();
		RenderTexture.active = camera.targetTexture;
		camera.Render();
		camera = this.cameraShirt.GetComponent<Camera>();
		RenderTexture.active = camera.targetTexture;
		camera.Render();
		RenderTexture.active = active;
		this.cameraShirt.camera.enabled = false;
		this.cameraSkin.camera.enabled = false;
		// Frees the textures that the new assignments replaced on the cubes.
		Resources.UnloadUnusedAssets();
	}
	/// <summary>
	/// Returns null when this avatar's skin was never cached, or could not be written.
	/// </summary>
	public Texture2D loadSkin(AvatarEdit avatar)
	{
		if (File.Exists(Application.persistentDataPath + "/" + avatar.getCacheNameSkin()))
		{
			byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/" + avatar.getCacheNameSkin());
			Texture2D texture2D = new Texture2D(TEXTURE_SKIN_WIDTH, TEXTURE_SKIN_HEIGHT);
			texture2D.LoadImage(data);
			return texture2D;
		}
		return null;
	}
	/// <summary>
	/// Same as loadSkin, but for the shirt cache name and the shirt texture size.
	/// </summary>
	public Texture2D loadShirt(AvatarEdit avatar)
	{
		if (File.Exists(Application.persistentDataPath + "/" + avatar.getCacheNameShirt()))
		{
			byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/" + avatar.getCacheNameShirt());
			Texture2D texture2D = new Texture2D(TEXTURE_SHIRT_WIDTH, TEXTURE_SHIRT_HEIGHT);
			texture2D.LoadImage(data);
			return texture2D;
		}
		return null;
	}
	/// <summary>
	/// Writes only the files that are missing. Because the cache name encodes every relevant field,
	/// an existing file is treated as already matching this avatar.
	/// </summary>
	public void save()
	{
		this.cameraShirt.camera.enabled = true;
		this.cameraSkin.camera.enabled = true;
		RenderTexture active = RenderTexture.active;
		if (!File.Exists(Application.persistentDataPath + "/" + this.avataredit.getCacheNameSkin()))
		{
			Camera skinCamera = this.cameraSkin.GetComponent<Camera>();
			RenderTexture.active = skinCamera.targetTexture;
			skinCamera.Render();
			// ReadPixels copies from RenderTexture.active, which is why the camera's target was
			// made active first; the new texture takes the target's size.
			this.renderImage1 = new Texture2D(RenderTexture.active.width, RenderTexture.active.height);
			this.renderImage1.ReadPixels(new Rect(0f, 0f, (float)RenderTexture.active.width, (float)RenderTexture.active.height), 0, 0);
			this.renderImage1.Apply();
			byte[] bytes = this.renderImage1.EncodeToPNG();
			// Write errors are swallowed; the avatar then has no cache file, and loadSkin or
			// loadShirt returns null for it.
			try
			{
				File.WriteAllBytes(Application.persistentDataPath + "/" + this.avataredit.getCacheNameSkin(), bytes);
			}
			catch (Exception)
			{
			}
		}
		if (!File.Exists(Application.persistentDataPath + "/" + this.avataredit.getCacheNameShirt()))
		{
			Camera shirtCamera = this.cameraShirt.GetComponent<Camera>();
			RenderTexture.active = shirtCamera.targetTexture;
			shirtCamera.Render();
			this.renderImage1 = new Texture2D(RenderTexture.active.width, RenderTexture.active.height);
			this.renderImage1.ReadPixels(new Rect(0f, 0f, (float)RenderTexture.active.width, (float)RenderTexture.active.height), 0, 0);
			this.renderImage1.Apply();
			byte[] bytes2 = this.renderImage1.EncodeToPNG();
			try
			{
				File.WriteAllBytes(Application.persistentDataPath + "/" + this.avataredit.getCacheNameShirt(), bytes2);
			}
			catch (Exception)
			{
			}
		}
		// Restores the render target that was active before and turns both capture cameras off
		// again.
		RenderTexture.active = active;
		this.cameraShirt.camera.enabled = false;
		this.cameraSkin.camera.enabled = false;
	}
}
