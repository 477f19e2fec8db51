/*
 * Draws one fixed image-list icon, centred horizontally, in each row whose stored flag is true,
 * and the cells cannot be edited. Load appends a flag for each new row, Unload removes one by row
 * position, and Paint reads them by row number.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace PaperManagementApplication
{
    public class DataGridIconOnlyColumn : DataGridTextBoxColumn
    {
        ImageList _icons;
        int _imageIndex;
        /// <summary>
        /// Holds one boxed bool per row, in row order. Paint indexes it directly, so it must hold
        /// an entry for every row that gets painted.
        /// </summary>
        ArrayList stateIt = new ArrayList();

        private struct data
        {
            public int index;
            public bool showIt;
            public data(int index, bool showIt)
            {
                this.index = index;
                this.showIt = showIt;
            }
        }

        public DataGridIconOnlyColumn(ImageList Icons, int ImageIndex)
            : base()
        {
            _icons = Icons;
            _imageIndex = ImageIndex;
        }
        // called when a new entry is added
        public void Load(bool showIt)
        {
            stateIt.Add(showIt);
        }
        public void Unload(int rowNum)
        {
            stateIt.RemoveAt(rowNum);
        }

        /// <summary>
        /// The body is empty, so the hosted text box never opens.
        /// </summary>
        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            g.FillRectangle(backBrush, bounds);
            if (Convert.ToBoolean(stateIt[rowNum]))
            {
                try
                {
                    // The division is integer. A 40-pixel cell and a 16-pixel icon give 20 - 8 =
                    // 12 pixels of left padding, and the icon keeps its own size at the top of the
                    // cell.
                    int iLeftPadding = bounds.Width / 2 - _icons.Images[_imageIndex].Width / 2;
                    Rectangle drawImageRect = new Rectangle(bounds.X + iLeftPadding, bounds.Y, _icons.Images[_imageIndex].Width, _icons.Images[_imageIndex].Height);
                    g.DrawImage(_icons.Images[_imageIndex], drawImageRect);
                }
                catch
                {
                }
            }
        }

    }
} //end namespace PaperManagementApplication
