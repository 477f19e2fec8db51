/*
 * Exposes the functions of a native library that reads, edits and writes a list of media sizes,
 * and tracks that library's language encoding. Init and Open call the native entry points through
 * a nested private class, then read LangEncoding. That getter asks the library for its current
 * encoding, caches it, and raises LangEncodingChanged when the value differs from the cached one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace PaperManagementApplication
{
    class PpdLib
    {
        private const String PPD_DLL_PATH = "PPDDLL.dll";

        [DllImport(PPD_DLL_PATH)]
        public static extern void PPD_Interface_Close();

        [DllImport(PPD_DLL_PATH)]
        public static extern int PPD_Interface_GetLastError();

        /// <summary>
        /// The native side fills the caller's StringBuilders, so each needs enough capacity first;
        /// only the wide name is marshalled as UTF-16.
        /// </summary>
        [DllImport(PPD_DLL_PATH)]
        public static extern void PPD_Interface_GetMediaSizes(UInt32 inPaperSizeEntry, StringBuilder outWidthPt, StringBuilder outLengthPt, StringBuilder outNameStr, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder outWNameStr, ref float outWidthIn, ref float outLengthIn, ref float outWidthMM, ref float outLengthMM);

        [DllImport(PPD_DLL_PATH)]
        public static extern void PPD_Interface_AddMediaSize(string inName, string inNameTranslation, int inWidth, int inHeight);

        /// <summary>
        /// Same call as AddMediaSize, but its strings are marshalled as UTF-16 rather than the
        /// default ANSI.
        /// </summary>
        [DllImport(PPD_DLL_PATH, CharSet = CharSet.Unicode)]
        public static extern void PPD_Interface_AddMediaSizeUniCharset(string inName, string inNameTranslation, int inWidth, int inHeight);

        [DllImport(PPD_DLL_PATH)]
        private static extern void PPD_GetLangEncoding(StringBuilder outEncoding);

        [DllImport(PPD_DLL_PATH)]
        public static extern void PPD_Interface_WriteToFile(string inFile);

        [DllImport(PPD_DLL_PATH)]
        public static extern int PPD_Interface_GetNumOfPaperSizes();

        [DllImport(PPD_DLL_PATH)]
        public static extern void PPD_Interface_RemoveMediaSize(int inWidth, int inHeight);

        [DllImport(PPD_DLL_PATH)]
        public static extern int PPD_Interface_ReportLastError();

        [DllImport(PPD_DLL_PATH)]
        public static extern int PPD_Interface_SupportColor();

        /// <summary>
        /// Keeping these entry points private makes callers use the wrappers below, which refresh
        /// the encoding after loading.
        /// </summary>
        private class Interface
        {
            [DllImport(PPD_DLL_PATH, EntryPoint = "PPD_Interface_Init")]
            public static extern void PPD_Interface_Init(string inFile);

            [DllImport(PPD_DLL_PATH, EntryPoint = "PPD_Interface_Open")]
            public static extern void PPD_Interface_Open(string inFile);
        }

        public static void PPD_Interface_Init(string inFile)
        {
            Interface.PPD_Interface_Init(inFile);
            // initialize langEncoding
            string enc = LangEncoding;
        }

        public static void PPD_Interface_Open(string inFile)
        {
            Interface.PPD_Interface_Open(inFile);
            // initialize langEncoding
            string enc = LangEncoding;
        }

        /// <summary>
        /// Starts empty, so the first read of a non-empty encoding raises the event.
        /// </summary>
        private static string langEncoding = "";

        public static string LangEncoding
        {
            get
            {
                StringBuilder encoding = new StringBuilder(1024);
                PPD_GetLangEncoding(encoding);
                // For example, cached "" and native "X" stores "X" and raises the event; a later
                // read returning "X" again raises nothing.
                if (langEncoding != encoding.ToString())
                {
                    langEncoding = encoding.ToString();
                    onLangEncodingChanged();
                }

                return langEncoding;
            }
        }

        static EventHandler langEncodingChangedEventHandler;
        public static event EventHandler LangEncodingChanged
        {
            // Synchronized on static accessors locks the type, so concurrent subscriptions don't
            // lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { langEncodingChangedEventHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { langEncodingChangedEventHandler -= value; }
        }

        private static void onLangEncodingChanged()
        {
            if (langEncodingChangedEventHandler != null)
            {
                // Sender is null because the event is static.
                langEncodingChangedEventHandler(null, new EventArgs());
            }
        }
    }
}
