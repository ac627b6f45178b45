/*
 * Scrolls background layers sideways and wraps them endlessly. Each PSBElement moves a layer and a
 * cloned twin by the same step every frame. When a copy's right edge falls past the left of the
 * view, that copy jumps two tile widths ahead. On the fourth layer, a wrapped copy also has its
 * candies reactivated and its pumpkins put to sleep.
 */
using System.Collections.Generic;
using UnityEngine;

namespace velrovik
{
    public class MyNormalParallax : MonoBehaviour
    {

        public bool parallaxAllowed = true;

        public float scrollSpeed = 2;

        /// <summary>
        /// This is a plain serializable class, so its Start and Update are called by the owning
        /// component, not by Unity.
        /// </summary>
        [System.Serializable]
        public class PSBElement
        {
            public Transform layer;

            Transform subLayer;
            public float tileSize;

            [Range(0, 1)]
            public float speedRatio;
            public int layerId;
            Vector2 startPos;

            Vector2 subLayerStartPos;
            public void Start()
            {
                startPos = layer.position;
                // Instantiate copies the whole hierarchy, so the twin has the same children,
                // including the candy and pumpkin groups. It is placed at world x = tileSize.
                subLayer = Object.Instantiate(layer);
                subLayer.position = new Vector3(tileSize, subLayer.position.y, subLayer.position.z);
                subLayerStartPos = subLayer.position;
            }

            public void Update(float t)
            {
                // A speedRatio of 0 leaves the layer fixed and never wrapped.
                if (speedRatio > 0)
                {
                    // Each copy moves t × speedRatio world units per frame; with scrollSpeed 2 and
                    // a ratio of 0.5, that is 1 unit.
                    float newPos = t * speedRatio;
                    var p = layer.position;
                    p.x += newPos;
                    layer.position = p;

                    float newPos2 = t * speedRatio;
                    var p2 = subLayer.position;
                    p2.x += newPos2;
                    subLayer.position = p2;

                    // The recycle check uses the first child's position, so each layer's first
                    // child marks its left edge; a tile is moved once its right edge is off screen.
                    if (layer.GetChild(0).position.x + tileSize <= Camera.main.transform.position.x - screenWidth)
                    {
                        var p1 = layer.position;
                        // Example: tileSize 20, camera x 0, screenWidth 9. Child 0 at x −29 is off
                        // the left, so the copy jumps to −29 + 40 = 11, just past its twin's right
                        // end.
                        p1.x += (tileSize * 2);
                        layer.position = p1;

                        // layerId is the list index set in Start, so only the fourth layer gets
                        // its collectables refreshed.
                        if (layerId == 3)
                        {
                            RefreshCandies(layer);
                            RefreshPumpkins(layer);
                        }
                    }

                    if (subLayer.GetChild(0).position.x + tileSize <= Camera.main.transform.position.x - screenWidth)
                    {
                        var p3 = subLayer.position;
                        p3.x += (tileSize * 2);
                        subLayer.position = p3;

                        if (layerId == 3)
                        {
                            RefreshCandies(subLayer);
                            RefreshPumpkins(subLayer);
                        }
                    }
                }
            }

            private void RefreshCandies(Transform newLayer)
            {
                // Expects the layer's last child to hold the two candy groups as its first two
                // children.
                Transform candies1 = newLayer.GetChild(newLayer.childCount - 1).GetChild(0);
                Transform candies2 = newLayer.GetChild(newLayer.childCount - 1).GetChild(1);

                for (int i = 0; i < candies1.childCount; i++)
                {
                    candies1.GetChild(i).gameObject.SetActive(true);
                }
                for (int i = 0; i < candies2.childCount; i++)
                {
                    candies2.GetChild(i).gameObject.SetActive(true);
                }
            }

            private void RefreshPumpkins(Transform newLayer)
            {
                // Expects the second-to-last child's children to each carry a Pumpkin component.
                Transform pumpkins = newLayer.GetChild(newLayer.childCount - 2);
                for (int i = 0; i < pumpkins.childCount; i++)
                {
                    pumpkins.GetChild(i).GetComponent<Pumpkin>().StartSleeping();

                }
            }
        }

        public List<PSBElement> layers;

        public static float screenWidth;
        // Use this for initialization
        void Start()
        {
            // With the usual centred camera this is half the screen width in world units, so a
            // tile is recycled once its right edge is half a screen left of the camera.
            screenWidth = Camera.main.ScreenToWorldPoint((Screen.width * Vector3.right)).x;

            // Overwrites any layerId set in the inspector with the list position before each
            // element makes its twin.
            for (int i = 0; i < layers.Count; i++)
            {
                // cache original position
                layers[i].layerId = i;
                layers[i].Start();
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Layers stay still while timeScale is 0. Steps are per frame and not scaled by delta
            // time.
            if (Time.timeScale != 0)
            {
                for (int i = 0; i < layers.Count; i++)
                {
                    layers[i].Update(scrollSpeed);
                }
            }
        }
    }
}
