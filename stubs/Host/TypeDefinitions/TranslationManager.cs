// Stand-in for the host program: its translation of text keys. The stand-in has no translation tables,
// so a key stands for itself.
namespace DortaTor.TypeDefinitions
{
    public static class TranslationManager
    {
        public static string Translate(string key)
        {
            return key;
        }
    }
}
