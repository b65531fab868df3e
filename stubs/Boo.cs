// Stand-in for Boo's runtime helpers (Boo.Lang.Runtime), which converted scripts call; Boo.Lang
// is not served on NuGet. Not the original library: only the member the scripts use.
namespace Boo.Lang.Runtime {
public static class RuntimeServices {
	/// <summary>Boo's truth: null, false, zero and the empty string are false; anything else is true.</summary>
	public static bool ToBool(object value) => value switch {
		null => false,
		bool b => b,
		string s => s.Length > 0,
		System.IConvertible n => System.Convert.ToDouble(n) != 0,
		_ => true
	};
}
}
