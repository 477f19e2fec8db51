// SHAPE ONLY: to be replaced by the real Win_PMA_Utils.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Win_PMA_Utils
{
    public static class StrResource
    {
        public static string GetLabel(string key) { return key; }
        public static string GetMessage(string key) { return key; }
    }
    public class pmuTextBox : TextBox
    {
        public int ByteCountMax { get; set; }
        public JSEmanaged.JSE_IsCategoryNumType CategoryNum { get; set; }
        public string RegexToMatch { get; set; }
    }
    public static class FileUtil
    {
        public static bool InstallFiles(List<PaperManagementApplication.FilePair> files) { return false; }
    }
}
