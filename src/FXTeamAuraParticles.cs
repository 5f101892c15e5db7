using UnityEngine;

/// <summary>
/// Aura burst around the player model, played by UIPlayerEdit when an item is equipped.
/// </summary>
public class FXTeamAuraParticles : MonoBehaviour
{
	public ParticleSystem[] particles;

	public void Play()
	{
		gameObject.SetActive(true);
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].Clear();
			particles[i].Play();
		}
	}
}
