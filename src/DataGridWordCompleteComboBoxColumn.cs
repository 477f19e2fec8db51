/*
 * Adds completion while typing and input checks to a combo box column in a data grid. The
 * constructor hooks the combo box's Enter, Leave and KeyPress events and a shared paste event.
 * Each key goes through checks for digits only, an ignore pattern, a category, a length limit and
 * no leading zero, and a key that passes is completed from the list by SearchItems. Commit and the
 * Leave handler write the text back to the row. When empty cells are not allowed, they restore the
 * value held on entry, and they report text not yet in the list through the ComboValueAdded
 * delegate. Cut, copy and paste act only while the combo box has focus.
 */
using JSEmanaged;
using System;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Win_PMA_Utils;

namespace PaperManagementApplication
{
    //combo box column that completes words while typing and validates the input
    public class DataGridWordCompleteComboBoxColumn : DataGridComboBoxColumn
    {
        /// <summary>
        /// Called with the committed text when that text is not an exact item of a DropDown or
        /// Simple combo box, so the owner can extend the list.
        /// </summary>
        ComboValueAdded _newComboEntryAdded;
        /// <summary>
        /// Used for UTF-8 byte counts in the category length checks; the ignore-pattern checks
        /// count characters instead.
        /// </summary>
        private UTF8Encoding utf8 = new UTF8Encoding();

        public DataGridWordCompleteComboBoxColumn(ComboValueAdded newComboEntryAdded, SetGridState newSetGridState)
            : base(newSetGridState)
        {
            _newComboEntryAdded = newComboEntryAdded;
            ColumnComboBox.Enter += new System.EventHandler(ColumnComboBox_Enter);
            ColumnComboBox.Leave += new System.EventHandler(ColumnComboBox_Leave);
            ColumnComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(ColumnComboBox_KeyPress);
            // The paste event is a static multicast event, so every subscribed column receives it;
            // the handler acts only when this column's combo box has focus.
            MultiCastEventIssuer.pasteFromClipBrdEvent += new PasteFromClipBrdDelegate(MultiCastEventIssuer_pasteFromClipBrdEvent);
		}

        /// <summary>
        /// Commits the edited combo box value to the data source
        /// </summary>
        /// <param name="dataSource">A CurrencyManager that contains data</param>
        /// <param name="rowNum">The row to which the column changes</param>
        /// <returns></returns>
        protected override Boolean Commit(CurrencyManager dataSource, Int32 rowNum)
        {
            // only take action if the cell is currently beeing edited.
            if (_isEditing)
            {
				// The flag is cleared before writing, so a second Commit or Leave for the same
				// edit does nothing.
				_isEditing = false;
				// If the text is empty and empty cells are disallowed, the value the cell held on
				// entry is written back instead of an empty string.
				if (ColumnComboBox.Text == "" && !allowEmptyCell)
				{
					SetColumnValueAtRow(dataSource, rowNum, valueWhenEntered.ToString());
				}
				else
				{
                    // A failing write ends the commit with false and skips adding the text to the
                    // list.
                    try { SetColumnValueAtRow(dataSource, rowNum, ColumnComboBox.Text); }
                    catch { return false; }

					// add new value to combo box if the drop down style is dropdown or simple
					if (ColumnComboBox.DropDownStyle == ComboBoxStyle.DropDown || ColumnComboBox.DropDownStyle == ComboBoxStyle.Simple)
						if (ColumnComboBox.FindStringExact(ColumnComboBox.Text) == stringNotFound)
                            _newComboEntryAdded(ColumnComboBox.Text);
				}
			}
			// A write above that throws has already reported failure.
			return true;
		}

        /// <summary>
        /// Search for an item in case of an auto complete combo box
        /// </summary>
        /// <param name="e">Any key (other than back space)</param>
        private void SearchItems(ref KeyPressEventArgs e)
        {
            // Builds the text as it would read after the key replaces the current selection. For
            // "abcd" with "cd" selected (start 2, length 2) and key "x", this gives "ab" + "x" +
            // "" = "abx".
            int nFirstIndex = ColumnComboBox.SelectionStart;
            int nLength = ColumnComboBox.SelectionLength;
            int nLastIndex = nFirstIndex + nLength;
            int nFound = -1;
            StringBuilder newValue = new StringBuilder();

            newValue.Append(ColumnComboBox.Text.Substring(0, nFirstIndex)).Append(e.KeyChar.ToString()).Append(ColumnComboBox.Text.Substring(nLastIndex));
            // FindString matches items that begin with the text, so "abx" would find an item
            // "abxyz".
            nFound = ColumnComboBox.FindString(newValue.ToString());
            // When no item starts with the new text, it is kept as free text with the list closed
            // and the caret at its end, and _newSetGridState is called with true.
            if (stringNotFound == nFound)
            {
                e.Handled = true;
                // prevent dropdown.
                ColumnComboBox.DroppedDown = false;
                //  set the new value.
                ColumnComboBox.Text = newValue.ToString();
                //  take the cursor to the end of line
                ColumnComboBox.Select(ColumnComboBox.Text.Length, 0);
			    _newSetGridState(true);
			    return;
			}

            // On a match, the item is selected and the part after the typed character is
            // highlighted, so the next key overwrites the completion. For "abxyz" with nFirstIndex
            // 2, Select(3, 2) highlights "yz".
            ColumnComboBox.DroppedDown = true;
            ColumnComboBox.SelectedIndex = nFound;
            ColumnComboBox.Select(nFirstIndex + 1, ColumnComboBox.Text.Length - (nFirstIndex + 1));
            // The key is consumed on both paths, because the combo box text has already been set
            // here.
            e.Handled = true;
        }

        private void ColumnComboBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Any failed check sets this flag, which swallows the key at the end. Each failing
			// check beeps on its own, so one key can beep more than once.
			bool reset = false;

            //for combo control references string twice.
            string editControlText = null;

            //for textcontrol references string twice
            if (ColumnComboBox.SelectedText.Length > 0)
            {
                // This is the text with the selected string replaced by the key; the length checks
                // use it below when something is selected.
                editControlText = TextBox.Text.ToString();
                editControlText = editControlText.Replace(TextBox.SelectedText, e.KeyChar.ToString());
            }

            //checking values while typing
            if (!((Keys)e.KeyChar).Equals(Keys.Back) && keysToIgnore != null)
            {
                //Specially for Moisture field
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    // When an ignore pattern is set, any key outside '0' to '9' is refused before
                    // the pattern is tried.
                    reset = true;
                    Beep(Frequency, Duration);
                }

                if (!reset)
                {
                    // keysToIgnore is compiled as a regular expression and tested against the
                    // single typed character; a match refuses the key.
                    Regex badKeys = new Regex(keysToIgnore);
                    Match keyMatch = badKeys.Match(e.KeyChar.ToString());
                    if (keyMatch.Success == true)
                    {
                        reset = true;
                        Beep(Frequency, Duration);
                    }
                    else if (maxByteCnt > 0)
                    {
                        //simple case
                        if (ColumnComboBox.SelectedText.Length == 0)
                        {
                            string newValue = null;

                            newValue = ColumnComboBox.Text.ToString() + e.KeyChar.ToString();
                            // Here length counts characters, not bytes. With maxByteCnt 3, "12"
                            // plus "5" is 3 and passes, while "123" plus any key is 4 and is
                            // refused.
                            if (newValue.Length > maxByteCnt)
                            {
                                reset = true;
                                Beep(Frequency, Duration);
                            }
                        }
                        else if (editControlText != null && editControlText.Length > maxByteCnt)
                        {
                            reset = true;
                            Beep(Frequency, Duration);
                        }
                    }
                }

                int selectionStart = ColumnComboBox.SelectionStart;
                int selectionLength = ColumnComboBox.SelectionLength;
                int selectionLast = selectionStart + selectionLength;
                StringBuilder sb = new StringBuilder();

                // When the selection starts at index 0, the result is rebuilt and refused if it
                // would begin with '0'. Typing "0" before "25" gives "025" and beeps.
                if (selectionStart == 0)
                {
                    sb.Append(ColumnComboBox.Text.Substring(0, selectionStart)).Append(e.KeyChar.ToString()).Append(ColumnComboBox.Text.Substring(selectionLast));
                    string s = sb.ToString();
                    if (s.IndexOf('0') == 0)
                    {
                        reset = true;
                        Beep(Frequency, Duration);
                    }
                }
            }

            //checking values while typing
            if (!((Keys)e.KeyChar).Equals(Keys.Back) && categoryNum != JSE_IsCategoryNumType.JSE_IS_NONE)
            {
                Char valueToAdd = e.KeyChar;
                // Only the typed character is tested against categoryNum, with a length of 1.
                if (!StringCategoryVerifier.IsCategory(valueToAdd.ToString(), e.KeyChar.ToString().Length, categoryNum))
                {
                    reset = true;
                    Beep(Frequency, Duration);
                }
                else if (maxByteCnt > 0)
                {
                    //simple case
                    if (ColumnComboBox.SelectedText.Length == 0)
                    {
                        string newValue = null;

                        newValue = ColumnComboBox.Text.ToString() + e.KeyChar.ToString();
                        // This branch limits UTF-8 bytes, so a non-ASCII character counts as 2 to
                        // 4. With maxByteCnt 19, 18 ASCII characters plus "é" make 20 bytes and
                        // are refused.
                        if (utf8.GetByteCount(newValue) > maxByteCnt)
                        {
                            reset = true;
                            Beep(Frequency, Duration);
                        }
                    }
                    else if (editControlText != null && editControlText.Length > maxByteCnt)
                    {
                        reset = true;
                        Beep(Frequency, Duration);
                    }
                }
            }

            if (!((Keys)e.KeyChar).Equals(Keys.Back))
            {
                // Return and Space are never passed to the combo box; any other accepted key goes
                // to SearchItems, which sets the text itself.
                if (((Keys)e.KeyChar).Equals(Keys.Return) || ((Keys)e.KeyChar).Equals(Keys.Space) || reset)
                    e.Handled = true;
                else
                    SearchItems(ref e);
            }

            else if (((Keys)e.KeyChar).Equals(Keys.Back))
            {
                // Backspace skips every check above and is left to the combo box's own editing.
                e.Handled = false;
            }
        }

        /// <summary>
        /// Does the same write-back as Commit, but to the row kept in _source and _rowNum and
        /// without catching a failing write. Afterwards it clears the flag and repaints; the combo
        /// box is hidden whether or not an edit was open.
        /// </summary>
        protected override void ColumnComboBox_Leave(object sender, System.EventArgs e)
        {
            // only take action if the cell is currently beeing edited.
            if (_isEditing)
            {
				if (ColumnComboBox.Text == "" && !allowEmptyCell)
				{
                    SetColumnValueAtRow(_source, _rowNum, valueWhenEntered.ToString());
				}
				else
				{
                    SetColumnValueAtRow(_source, _rowNum, ColumnComboBox.Text);

					// add new value to combo box if the drop down style is dropdown or simple
					if (ColumnComboBox.DropDownStyle == ComboBoxStyle.DropDown || ColumnComboBox.DropDownStyle == ComboBoxStyle.Simple)
						if (ColumnComboBox.FindStringExact(ColumnComboBox.Text) == stringNotFound)
                            _newComboEntryAdded(ColumnComboBox.Text);
				}
				_isEditing = false;
				Invalidate();
			}
			ColumnComboBox.Hide();
		}

        /// <summary>
        /// Acts only when the combo box has focus and some text is selected; the selection is put
        /// on the clipboard as text, then removed.
        /// </summary>
        protected override void MultiCastEventIssuer_cutToClipBrdEvent(object from, System.EventArgs args) 
        {
            if (ColumnComboBox.ContainsFocus && this != null && ColumnComboBox.SelectedText.Length > 0) // restrict to this object only
            {
                Clipboard.SetDataObject(ColumnComboBox.SelectedText);
                ColumnComboBox.SelectedText = "";
            }
        }

        protected override void MultiCastEventIssuer_copyToClipBrdEvent(object from, System.EventArgs args) 
        {
            if (ColumnComboBox.ContainsFocus && this != null && ColumnComboBox.SelectedText.Length > 0) // restrict to this object only
            {
                Clipboard.SetDataObject(ColumnComboBox.SelectedText);
            }
        }

        /// <summary>
        /// Runs for every paste event. With focus in the combo box, it reads Unicode text from the
        /// clipboard, applies the same kinds of checks as KeyPress to the whole string, and writes
        /// the result only if none fails.
        /// </summary>
        private void MultiCastEventIssuer_pasteFromClipBrdEvent(object from, System.EventArgs args) 
        {
            bool reset = false;
            string pasteStr = null;
            string editControlText = null;
            IDataObject iData = null;

            //compare control values already added 
            //before comparing individual characters
            if (ColumnComboBox.ContainsFocus)
            {
                // If the clipboard cannot be read, iData stays null and the paste is dropped
                // without a beep.
                try { iData = Clipboard.GetDataObject(); }
                catch { }
                if (iData == null)
                    return;
                if (iData.GetDataPresent(DataFormats.UnicodeText))
                {
                    pasteStr = (string)iData.GetData(DataFormats.UnicodeText);

                }
                if (ColumnComboBox.SelectedText.Length > 0 && pasteStr != null)
                {
                    editControlText = ColumnComboBox.Text.ToString();
                    // This is the text after the paste when a selection exists. For "abcd" with
                    // "bc" selected and "xy" pasted, Remove gives "ad" and Insert gives "axyd".
                    editControlText = editControlText.Remove(ColumnComboBox.SelectionStart, ColumnComboBox.SelectionLength).Insert(ColumnComboBox.SelectionStart, pasteStr);
                }

                if (KeysToIgnore != null && pasteStr != null)
                {
                    foreach (char valueToPaste in pasteStr)
                    {
                        // As when typing, an ignore pattern also limits the paste to digits; the
                        // first non-digit beeps and ends the scan.
                        if (valueToPaste < '0' || valueToPaste > '9')
                        {
                            reset = true;
                            Beep(Frequency, Duration);
                            break;
                        }
                    }

                    if (!reset)
                    {
                        //finding out bad(disallowed) keys
                        Regex badKeys = new Regex(KeysToIgnore);
                        // Match searches the whole pasted string, so one disallowed character
                        // anywhere refuses the paste.
                        Match keyMatch = badKeys.Match(pasteStr);
                        if (keyMatch.Success == true)
                        {
                            reset = true;
                            Beep(Frequency, Duration);
                        }
                        //comparing string length while type
                        else if (this.MaxByteCnt > 0)
                        {
                            //handing simple copy paste operation without drag and drop
                            if (pasteStr.Length > maxByteCnt)
                            {
                                // The pasted string alone is too long. The next checks count
                                // characters of the text after replacing the selection, or of the
                                // current text plus the paste when nothing is selected. With
                                // maxByteCnt 5, pasting "123" into "456" with no selection makes 6
                                // and is refused.
                                reset = true;
                                Beep(Frequency, Duration);
                            }
                            //text is being replaced , check replacing text length
                            else if (ColumnComboBox.SelectedText.Length > 0 &&
                                editControlText.Length > maxByteCnt)
                            {
                                reset = true;
                                Beep(Frequency, Duration);
                            }
                            //no text is selected to replace (e.g. initially no text in field etc) 
                            else if (ColumnComboBox.SelectedText.Length == 0 &&
                                pasteStr.Length + ColumnComboBox.Text.Length > this.maxByteCnt)
                            {
                                reset = true;
                                Beep(Frequency, Duration);
                            }
                        }
                    }
                }

                // This branch tests every pasted character with IsCategory and measures UTF-8
                // bytes instead of characters, in the same three length cases.
                if (categoryNum != JSE_IsCategoryNumType.JSE_IS_NONE && pasteStr != null)
                {
                    //checking each pasted character
                    if (!StringCategoryVerifier.IsCategory(pasteStr, pasteStr.Length, categoryNum))
                    {
                        reset = true;
                        Beep(Frequency, Duration);
                    }
                    //comparing string length while type
                    else if (this.maxByteCnt > 0)
                    {
                        //handing simple copy paste operation without drag and drop
                        if (this.utf8.GetByteCount(pasteStr) > maxByteCnt)
                        {
                            reset = true;
                            Beep(Frequency, Duration);
                        }
                        //text is being replaced , check replacing text length
                        else if (ColumnComboBox.SelectedText.Length > 0 &&
                            this.utf8.GetByteCount(editControlText) > maxByteCnt)
                        {
                            reset = true;
                            Beep(Frequency, Duration);
                        }
                        //no text is selected to replace (e.g. initially no text in field etc) 
                        else if (ColumnComboBox.SelectedText.Length == 0 &&
                            this.utf8.GetByteCount(pasteStr) +
                            this.utf8.GetByteCount(ColumnComboBox.Text) > this.maxByteCnt)
                        {
                            reset = true;
                            Beep(Frequency, Duration);
                        }
                    }
                }

                //no objections found so far, so paste the text.
                if (!reset)
                {
                    //replace the selected text, or the whole text if nothing is selected
                    if (iData.GetDataPresent(DataFormats.UnicodeText) && ColumnComboBox.SelectedText.Length != 0)
                        ColumnComboBox.Text = editControlText;
                    else if (iData.GetDataPresent(DataFormats.UnicodeText) && ColumnComboBox.SelectedText.Length == 0)
                        ColumnComboBox.Text = pasteStr;
                }
            }
        }

    }
}
