// Stand-in for the Light2D plug-in (LightSprite, LightObstacleSprite, LightingSystem; not here):
// plain components that keep the values set on them. No light is rendered.
using UnityEngine;

namespace Light2D
{
	public class LightSprite : MonoBehaviour
	{
		public Color Color = Color.white;
		public Sprite Sprite;
		public Material Material;
		public bool alphaChanged;
		public bool animatedLight;
		public bool animatedSimple;
		public bool bulletChanges;
		public bool mustForceUpdate;
		public bool rogueLight;
	}

	public class LightObstacleSprite : MonoBehaviour
	{
		public Color Color = Color.white;
		public Color AdditiveColor = Color.clear;
	}

	public class LightingSystem : MonoBehaviour
	{
		public int ambientLightLoops;

		public void LoopAmbientLight(int loops)
		{
			ambientLightLoops = loops;
		}
	}
}
