using System.Windows.Forms;

namespace PaperManagementApplication
{
    public class NoKeyUpCombo : ComboBox
    {//only allow internal constructor
        /// <summary>
        /// Instances can only be created inside this assembly.
        /// </summary>
        internal NoKeyUpCombo()
        {
        }
        const int WM_KEYUP = 0x0101;

        //make this current DataManager accessible
        internal CurrencyManager ComboBoxCurrencyManager
        {
            get { return this.DataManager; }
        }

        //override key message so that it does not respond to keyup messages
        protected override bool ProcessKeyMessage(ref Message m)
        {
          // Key-up messages are reported as handled so the combo box never reacts to them;
          // key-down still goes to the base class.
          if (m.Msg == WM_KEYUP)
          {


              return true;   // We handled it here.

          }

          return base.ProcessKeyMessage(ref m);
        }

    } //end definitions for NoKeyUpCombo class
} //end ns
