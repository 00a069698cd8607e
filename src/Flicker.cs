/*
 * Each LateUpdate sets the sprite's alpha to a random value between MinAlpha and MaxAlpha, keeping
 * its colour.
 */
using UnityEngine;

public class Flicker : MonoBehaviour {

	public float MinAlpha;
	public float MaxAlpha = 1f;
	SpriteRenderer _renderer;

	void Awake()
	{
		_renderer = GetComponent<SpriteRenderer> ();
	}

	void LateUpdate() 
	{
		Color c = _renderer.color;
		c.a = Random.Range (MinAlpha, MaxAlpha);
		_renderer.color = c;
	}
}
