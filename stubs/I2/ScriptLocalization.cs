// Stand-in for I2 Localization: the translation tables are data the project doesn't have, so a term reads as itself.
namespace I2.Loc
{
    public static class ScriptLocalization
    {
        public static string Get(string term)
        {
            return term;
        }
    }
}
