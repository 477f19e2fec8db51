using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JSEmanaged;

namespace Win_PMA_Utils
{
    /// <summary>
    /// A TextBox that refuses typed or pasted text by the same three rules as the grid columns:
    /// RegexToMatch (a match refuses), CategoryNum (0 checks nothing) and ByteCountMax (UTF-8 bytes
    /// of the resulting text; 0 is no limit). A refusal beeps. Text set from code is not checked.
    /// </summary>
    public class pmuTextBox : TextBox
    {
        private const int WM_PASTE = 0x0302;
        private UTF8Encoding utf8 = new UTF8Encoding();

        public int ByteCountMax { get; set; }
        public JSE_IsCategoryNumType CategoryNum { get; set; }
        public string RegexToMatch { get; set; }

        /// <summary>
        /// The form's KeyPress handlers run first, since they may clear Handled; the rules here can
        /// only refuse. Backspace and the other control characters (Ctrl+C, Ctrl+V...) always pass.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !Char.IsControl(e.KeyChar) && IsRefused(e.KeyChar.ToString()))
                e.Handled = true;
        }

        /// <summary>
        /// Pastes from the keyboard, the context menu and Paste() arrive as WM_PASTE on Windows.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE)
            {
                string pasteStr = null;
                // A clipboard access failure counts as nothing to paste.
                try { pasteStr = Clipboard.GetText(); }
                catch { }
                if (!String.IsNullOrEmpty(pasteStr) && IsRefused(pasteStr))
                    return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Mono pastes (keyboard, context menu and Paste()) by setting SelectedText, with no WM_PASTE.
        /// </summary>
        public override string SelectedText
        {
            get { return base.SelectedText; }
            set
            {
                if (!String.IsNullOrEmpty(value) && IsRefused(value))
                    return;
                base.SelectedText = value;
            }
        }

        /// <summary>
        /// True, with a beep, when the text to be typed or pasted over the selection breaks a rule.
        /// </summary>
        private bool IsRefused(string newText)
        {
            bool refused = false;
            if (RegexToMatch != null && Regex.IsMatch(newText, RegexToMatch))
                refused = true;
            else if (CategoryNum != JSE_IsCategoryNumType.JSE_IS_NONE &&
                     !StringCategoryVerifier.IsCategory(newText, newText.Length, CategoryNum))
                refused = true;
            else if (ByteCountMax > 0 &&
                     utf8.GetByteCount(Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, newText)) > ByteCountMax)
                refused = true;

            if (refused)
                Console.Beep();
            return refused;
        }
    }
}
