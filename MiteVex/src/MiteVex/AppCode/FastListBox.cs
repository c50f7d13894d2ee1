/*
 * Draws a ListBox entirely in its own OnPaint, with double buffering, instead of the default
 * ListBox rendering. OnPaint fills the clipped area with the back brush. For each item whose
 * rectangle meets the clip, it builds DrawItemEventArgs marked Selected or Default and passes them
 * to OnDrawItem, which paints the background and the item's text. The two brushes are created in
 * the constructor, kept in step with BackColor and ForeColor by the color-change overrides, shared
 * by every paint, and released in Dispose.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace MiteVex.AppCode
{
    // extends ListBox to reduce flicker
    public class FastListBox : ListBox
    {
        /// <summary>
        /// Brushes are created once, follow the BackColor and ForeColor set later, and are reused for
        /// every paint.
        /// </summary>
        private SolidBrush _backBrush;
        /// <summary>
        /// The text brush paints every item's string whether selected or not, so selected rows keep
        /// ForeColor text.
        /// </summary>
        private SolidBrush _textBrush;

        public FastListBox()
        {
            SetStyle(
              ControlStyles.UserPaint | // disables all default ListBox
              // drawing
              ControlStyles.ResizeRedraw | // causes Invalidate() when
              // control is sized
              ControlStyles.AllPaintingInWmPaint | // no need to erase
              // background before WM_PAINT
              ControlStyles.OptimizedDoubleBuffer,
              true);

            DoubleBuffered = true; // total double buffering of the control

            // OwnerDrawFixed routes item rendering through OnDrawItem, with one uniform item
            // height.
            DrawMode = DrawMode.OwnerDrawFixed;

            _backBrush = new SolidBrush(BackColor);
            _textBrush = new SolidBrush(ForeColor);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            // The fields stay null until the constructor body runs, so a color change raised
            // before then is only passed to the base.
            if (_backBrush != null)
                _backBrush.Color = BackColor;
            base.OnBackColorChanged(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            if (_textBrush != null)
                _textBrush.Color = ForeColor;
            base.OnForeColorChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _backBrush.Dispose();
                _textBrush.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (Items.Count > 0)
            {
                // DrawBackground takes its color from the args, and WinForms swaps in the
                // highlight color when the state includes Selected.
                e.DrawBackground();
                e.Graphics.DrawString(Items[e.Index].ToString(),
                  e.Font, _textBrush, new PointF(e.Bounds.X, e.Bounds.Y));
            }

            base.OnDrawItem(e); // focus rect
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // full background, in case there are no items
            Region region = new Region(e.ClipRectangle);

            // Painting the whole clip first also covers the area below the last item.
            e.Graphics.FillRegion(_backBrush, region);

            // draw each visible listbox item
            if (Items.Count > 0)
            {
                for (int i = 0; i < Items.Count; ++i)
                {
                    Rectangle rectangle = GetItemRectangle(i);

                    // Only items crossing the invalidated area are redrawn. For example, a clip
                    // spanning rows 3 to 5 triggers three OnDrawItem calls.
                    if (e.ClipRectangle.IntersectsWith(rectangle))
                    {
                        // Any other mode, such as None, draws every item in the Default state.
                        if ((SelectionMode == SelectionMode.One && SelectedIndex == i)
                          || (SelectionMode == SelectionMode.MultiSimple &&
                          SelectedIndices.Contains(i))
                          || (SelectionMode == SelectionMode.MultiExtended &&
                          SelectedIndices.Contains(i)))
                        {
                            OnDrawItem(new DrawItemEventArgs(
                              e.Graphics,
                              Font,
                              rectangle,
                              i,
                              DrawItemState.Selected,
                              ForeColor,
                              BackColor));
                        }
                        else
                        {
                            OnDrawItem(new DrawItemEventArgs(
                              e.Graphics,
                              Font,
                              rectangle,
                              i,
                              DrawItemState.Default,
                              ForeColor,
                              BackColor));
                        }

                        region.Complement(rectangle);
                    }
                }
            }
            region.Dispose();

            base.OnPaint(e); // raise Paint event
        }
    }
}
