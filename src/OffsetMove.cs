/*
 * Scrolls the main texture offset along direction, by speed × direction per second since startup.
 */
using UnityEngine;

public class OffsetMove : MonoBehaviour {

	public Vector2 direction;
	public float speed = 1f;

	void Update () 
	{
		renderer.material.SetTextureOffset("_MainTex", direction * (Time.time * speed));
	}
}
