using System.Resources;
using PaperManagementApplication;

namespace Win_PMA_Utils
{
    /// <summary>
    /// The program's labels and messages by key, from its string tables: Labels.resx,
    /// Messages.resx, and Win_Message.resx for the messages it holds. Placeholders are the literal
    /// %s and %d, which the callers replace. An unknown key gives back the key itself, never null.
    /// </summary>
    public static class StrResource
    {
        private static readonly ResourceManager labels =
            new ResourceManager("PaperManagementApplication.Win_PMA_Utils.Labels", typeof(StrResource).Assembly);
        private static readonly ResourceManager messages =
            new ResourceManager("PaperManagementApplication.Win_PMA_Utils.Messages", typeof(StrResource).Assembly);

        public static string GetLabel(string key)
        {
            return labels.GetString(key) ?? key;
        }

        public static string GetMessage(string key)
        {
            string message = messages.GetString(key) ?? Win_Message.ResourceManager.GetString(key);
            if (message == null)
                return key;
            // Win_Message marks a line break with "<br>" ahead of its newline; message boxes show
            // plain text, so the tag is dropped.
            return message.Replace("<br>", "");
        }
    }
}
