/*
 * Scrolls layered backgrounds endlessly: each layer is duplicated one tile to its left at start,
 * then every frame moves along x by deltaTime × scrollSpeed × its speedRatio and has its x wrapped
 * into one tile width.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ParallaxScrollingBackground : MonoBehaviour
{
	[System.Serializable]
	public class PSBElement
	{
		public Transform layer;
		public float tileSize;
		[Range(0f, 1f)]
		public float speedRatio;

		private Vector2 startPos;

		public void Start(float scrollSpeed)
		{
			startPos = layer.position;
			// The clone is a child offset by -tileSize, so snapping the parent back by one tile
			// never exposes a gap.
			Transform firstClone = Instantiate(layer, layer);
			firstClone.localPosition = new Vector3(-tileSize, firstClone.localPosition.y, firstClone.localPosition.z);
		}

		public void Update(float t)
		{
			if (speedRatio > 0f)
			{
				// move
				layer.Translate(t * speedRatio, 0f, 0f);
				// adjust position
				layer.position = new Vector3(Mathf.Repeat(layer.position.x, tileSize), layer.position.y, layer.position.z);
			}
		}
	}

	public List<PSBElement> layers;
	public bool parallaxAllowed = true;
	public float scrollSpeed = 2f;

	// Use this for initialization
	void Start()
	{
		for (int i = 0; i < layers.Count; i++)
		{
			if (!parallaxAllowed)
			{
				layers[i].speedRatio = 1f;
			}
			layers[i].Start(scrollSpeed);
		}
	}

	// Update is called once per frame
	void Update()
	{
		float movement = Time.deltaTime * scrollSpeed;

		for (int i = 0; i < layers.Count; i++)
		{
			layers[i].Update(movement);
		}
	}
}
