// Stands in for StringCategoryVerifier of the maker's catalog engine JSEmanaged, which cannot be
// had: checks text against a character category, as the program's input filters call it.
namespace JSEmanaged
{
    public static class StringCategoryVerifier
    {
        /// <summary>
        /// True when the first length characters of s all belong to the category: Number_1Alpha
        /// takes letters (any script) and digits; the device name category also takes space, '-',
        /// '_' and '.'; the host address category takes ASCII letters, digits, '.', '-' and ':'
        /// (a port). Empty text is always true; no category but none takes control characters.
        /// </summary>
        public static bool IsCategory(string s, int length, JSE_IsCategoryNumType category)
        {
            if (category == JSE_IsCategoryNumType.JSE_IS_NONE || category == JSE_IsCategoryNumType.JSE_CAT_NUM_NOT_SPECIFIED)
                return true;
            for (int i = 0; i < length && i < s.Length; i++)
            {
                char c = s[i];
                bool ok;
                switch (category)
                {
                    case JSE_IsCategoryNumType.Number_1Alpha:
                        ok = char.IsLetterOrDigit(c);
                        break;
                    case JSE_IsCategoryNumType.CATEGORY_7:
                        ok = char.IsLetterOrDigit(c) || c == ' ' || c == '-' || c == '_' || c == '.';
                        break;
                    case JSE_IsCategoryNumType.CATEGORY_4:
                        ok = (c < 128 && char.IsLetterOrDigit(c)) || c == '.' || c == '-' || c == ':';
                        break;
                    default:
                        ok = false;
                        break;
                }
                if (!ok)
                    return false;
            }
            return true;
        }
    }
}
