/*
 * Shows error and warning message boxes over the current top window, through one shared instance.
 * Forms push themselves with Register and pop with Unregister. A message goes to the splash form
 * while one exists, and otherwise to the top of the stack. A call made off the owner's thread is
 * marshalled onto it with Invoke, and a disposed owner is popped before the message is retried.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using VelnetoForms;

namespace PaperManagementApplication
{
    public sealed class MessageManager
    {
        /// <summary>
        /// Matches the signature of the MessageBox.Show overload used below, so Invoke can call it.
        /// </summary>
        private delegate DialogResult MessageBoxDelegate(
                                            IWin32Window target,
                                            string message,
                                            string title,
                                            MessageBoxButtons buttons,
                                            MessageBoxIcon icon);
        public static readonly MessageManager instance;

        private Stack<Form> sformSurfaces;

        static MessageManager()
        {
            instance = new MessageManager();
        }

        private MessageManager()
        {
            sformSurfaces = new Stack<Form>();
            // The null bottom entry gives Peek something to return once every registered form is
            // popped, and a null owner shows the box unowned.
            sformSurfaces.Push(null);
        }

        public void Register(Form form)
        {
            sformSurfaces.Push(form);
        }

        public void Unregister(Form form)
        {
            // Pops the top entry without comparing it to form, so calls must pair with Register in
            // reverse order.
            sformSurfaces.Pop();
        }

        public void ShowErrorMessage(string message)
        {
            ShowMessage(message, MessageBoxIcon.Error);
        }

        public void ShowWarningMessage(string message)
        {
            ShowMessage(message, MessageBoxIcon.Exclamation);
        }

        private void ShowMessage(string message, MessageBoxIcon icon)
        {
            Form form;
            if (VelnetoSplashForm.Instance != null)
            {
                form = VelnetoSplashForm.Instance;
            }
            else
            {
                form = sformSurfaces.Peek();
            }
            if (form != null && form.InvokeRequired)
            {
                MessageBoxDelegate dlgt = new MessageBoxDelegate(MessageBox.Show);
                form.Invoke(dlgt, new object[] {form, message, AssemblyInfo.Product, MessageBoxButtons.OK, icon});
            }
            else
            {
                try
                {
                    MessageBox.Show(form, message, AssemblyInfo.Product, MessageBoxButtons.OK, icon);
                }
                catch (ObjectDisposedException)
                {
                    Unregister(form);
                    ShowMessage(message, icon);
                }
            }
        }
    }
}
