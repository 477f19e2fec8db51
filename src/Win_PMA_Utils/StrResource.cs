// SHAPE ONLY: to be replaced (issue "Win_PMA_Utils").
namespace Win_PMA_Utils
{
    public static class StrResource
    {
        public static string GetLabel(string key) { return key; }
        public static string GetMessage(string key) { return key; }
    }
}
