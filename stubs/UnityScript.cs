// Small replacement for UnityScript's helpers (UnityScript.Lang), written from the scripts' calls.
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static float parseFloat(int value) => value;
    }

    public static class UnityRuntimeServices
    {
        /// <summary>Reads a property by name, late-bound.</summary>
        public static object GetProperty(object target, string name) => Boo.Lang.Runtime.RuntimeServices.GetMember(target, name);
    }
}
