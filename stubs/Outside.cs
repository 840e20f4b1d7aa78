// Stand-ins for outside code that the game's scripts call and no registry serves: the UnityScript and Boo
// runtime helpers, and two scripts that the scenes carried beside the game's own. Written from their callers.
using System;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// A whole number, as int parsing does.
		public static int parseInt(string value) => int.Parse(value);
	}

	public static class Extensions
	{
		public static int get_length(Array array) => array.Length;
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// A new array of the given element type: the first, then the second.
		public static Array AddArrays(Type elementType, Array first, Array second)
		{
			int n = first?.Length ?? 0;
			var result = Array.CreateInstance(elementType, n + second.Length);
			first?.CopyTo(result, 0);
			second.CopyTo(result, n);
			return result;
		}
	}
}

/// <summary>Stand-in for the camera image effect that COLORassist tints; nothing is drawn.</summary>
public class GlowEffect : UnityEngine.MonoBehaviour
{
	public UnityEngine.Color glowTint;
}

/// <summary>Stand-in for the camera zoom script that tapcontrol looks up by name; it does nothing.</summary>
public class ZoomCamera : UnityEngine.MonoBehaviour
{
}
