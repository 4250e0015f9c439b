// Stand-ins for plug-ins the game imports: ArabicSupport (a plain stand-in: it hands the text back unshaped),
// and DOTween and EasyTouch, of which the game's files here import only the namespaces.
namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers) => str;
    }
}

namespace DG.Tweening
{
    internal static class Namespace { }
}

namespace HedgehogTeam.EasyTouch
{
    internal static class Namespace { }
}
