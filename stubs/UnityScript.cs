// Stand-in for UnityScript's runtime helpers (UnityScript.Lang), which converted scripts call.
// Not the original library: only the member the scripts use.
namespace UnityScript.Lang {
public static class UnityBuiltins {
	/// <summary>The whole part of the number, as UnityScript's parseInt gives it.</summary>
	public static int parseInt(float value) => (int) value;
}
}
