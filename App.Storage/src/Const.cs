namespace NorneZo.Core.Scripting
{
    /// <summary>
    /// Names of the scripting entitlements a licence carries (License2.HasEntitlement,
    /// HasLegacyEntitlement).
    /// </summary>
    internal static class Const
    {
        internal const string ScriptPro = "ScriptPro";

        internal const string ScriptStd = "ScriptStd";
    }
}
