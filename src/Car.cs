/*
 * Background car that waits start_time seconds, then drives along its local -up axis at 10 units
 * per second. Every 100 units it shifts 2.76 units sideways, turns 180° about z and drives back.
 * Each time, and at the start, it picks a random texture.
 */
using UnityEngine;

public class Car : MonoBehaviour {

	public int start_time;
	public Texture[] textures;

	float speed = 10.0f;

	private float time_start;
	private Vector3 init;

	// Use this for initialization
	void Start () {
		time_start = Time.time + start_time;
		init = transform.position;

		// textures must be non-empty. The integer Random.Range excludes its upper bound, so every
		// index is valid.
		renderer.material.mainTexture = textures[Random.Range(0, textures.Length)];
	}
	
	// Update is called once per frame
	void Update () {
		if( Time.time>time_start ) {
			Vector3 v = transform.position;
			v += -transform.up * speed * Time.deltaTime;
			transform.position = v;
			float dist = (v-init).magnitude;
			// At 10 units per second, the 100-unit turnaround happens about every 10 s.
			if( dist>100f ) {
				renderer.material.mainTexture = textures[Random.Range(0, textures.Length)];

				v += -transform.right * 2.76f;
				transform.position = v;
				transform.Rotate(0f, 0f, 180f);
				init = v;
			}
		}
	}
}
