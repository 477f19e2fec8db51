/*
 * Holds field-length limits and one shared colour. Constants exposes them as static members, and
 * BindConstants forwards two of them as instance properties for code that reads values through an
 * object rather than through the type.
 */
using System.Drawing;

namespace PaperManagementApplication
{
    /// <summary>
    /// Instance-property access to values in Constants.
    /// </summary>
    sealed class BindConstants
    {
        public BindConstants() { }

        public Color ColorHdLightBlue
        {
            get { return Constants.ColorHdLightBlue; }
        }

        /// <summary>
        /// Same limit as Constants.MAX_NUM_COLOR_BYTES.
        /// </summary>
        public int MAX_NUM_COLOR_BYTES { get { return Constants.MAX_NUM_COLOR_BYTES; } }
    }

    public class Constants
    {
        public const int MAX_NUM_TYPE_BYTES = 19;
        public const int MAX_NUM_WEIGHT_CHARS = 3;
        public const int MAX_NUM_NAME_BYTES = 31;
        public const int MAX_NUM_SIZENAME_CHARS = 31;
        public const int MAX_NUM_SIZENAMEDIMENSIONS_CHARS = 55;

        /// <summary>
        /// Builds a new Color on every read, with red, green and blue all 192; FormAbout paints its
        /// background with it.
        /// </summary>
        public static Color ColorHdLightBlue
        {
            get { return Color.FromArgb(192, 192, 192); }
        }

        /// <summary>
        /// This is not a separate limit: it returns MAX_NUM_TYPE_BYTES, so it reads 19 and follows
        /// any change to that constant.
        /// </summary>
        public static int MAX_NUM_COLOR_BYTES
        {
            get { return MAX_NUM_TYPE_BYTES; }
        }
    }
}
