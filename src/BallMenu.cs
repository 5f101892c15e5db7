using UnityEngine;

public class BallMenu : MonoBehaviour
{
		
	public AudioClip audio_canasta_bounce;

	// Use this for initialization
	void Start ()
	{
			
	
	}
	
	
	// Update is called once per frame
	void Update ()
	{
			
	
	}
		
		

	/// <summary>
	/// Plays the basket sound for any trigger this menu ball enters.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
	
		if (audio_canasta_bounce != null) {
			AudioSource.PlayClipAtPoint (audio_canasta_bounce, transform.position);
		}
				
	}
		
	void OnCollisionEnter (Collision other)
	{
	}

}
