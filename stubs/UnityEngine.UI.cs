// Stand-in for Unity's UI (namespace UnityEngine.UI), part of the engine that can't be had here:
// only the members that src/ and example/ call.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		float fill = 1;

		// Clamped to 0..1 as Unity clamps it.
		public float fillAmount {
			get => fill;
			set => fill = Math.Clamp (value, 0f, 1f);
		}
	}
}
