/*
 * Captures the whole scrollable content of a panel as one bitmap. The panel is scrolled to each
 * tile position, and the visible area is painted together with its child controls. Each tile is
 * stored with its offset in the content. The tiles are then drawn onto one canvas the size of the
 * display rectangle, the result is cropped, and the tile bitmaps are freed.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace MiteVex.CraneVisualization
{
    /// <summary>
    /// Holds no state of its own; each SaveBitmap call builds and discards its own ComposedImage.
    /// </summary>
    public class ScrollablePanelExporter
    {
        public Bitmap SaveBitmap(Form form, Panel panel)
        {
            
            // Layout runs first so DisplayRectangle gives the current content size before the
            // canvas is sized from it.
            panel.PerformLayout();

            ComposedImage resultImage = new ComposedImage(new Size(panel.DisplayRectangle.Width, panel.DisplayRectangle.Height));

            // The visible area excludes any shown scroll bars, so tiles cover only what the panel
            // actually paints.
            int clientWidth = panel.Width - (panel.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0);
            int clientHeight = panel.Height - (panel.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0);

            // Columns are taken from the right edge leftward in steps of the visible width; the
            // narrower leftmost column is handled by the width check below.
            for (int x = panel.DisplayRectangle.Width - clientWidth; x >= 0; x -= clientWidth)
            {
                int partHeight = clientHeight;
                for (int y = panel.DisplayRectangle.Height - partHeight; y >= 0; y -= partHeight)
                {
                    // Setting both scroll values makes the visible area show the content starting
                    // at (x, y), which is the tile's offset in the composed image.
                    panel.HorizontalScroll.Value = x;
                    panel.VerticalScroll.Value = y;

                    panel.PerformLayout();
                    Bitmap partialBitmap = new Bitmap(clientWidth, partHeight);

                    panel.DrawToBitmap(partialBitmap, new Rectangle(0, 0, clientWidth, partHeight));
                    using (Graphics g = Graphics.FromImage(partialBitmap))
                        DrawChildren(panel, g, Point.Empty);
                    resultImage.images.Add(new ImagePart(new Point(x, y), partialBitmap));
                    
                    // With content height 250 and visible height 100, rows start at 150, then 50,
                    // then the height shrinks to 250 % 100 = 50 and y becomes 0. After that, 0 -
                    // 50 < 250 % 50 = 0 sets the height to 0 and the column ends.
                    if (y - partHeight < panel.DisplayRectangle.Height%partHeight)
                        partHeight = panel.DisplayRectangle.Height % partHeight;
                    if (partHeight == 0)
                        break;
                }

                // This trims the last column's width the same way rows are trimmed. Because
                // partHeight restarts from clientHeight for each column, only the width stays
                // reduced.
                if (x - clientWidth < panel.DisplayRectangle.Width%clientWidth)
                    clientWidth = panel.DisplayRectangle.Width % clientWidth;
                if (clientWidth == 0)
                    break;
            }

            Bitmap returnBitmap = resultImage.composeImage();
            // The tiles are no longer needed once composed; the returned bitmap belongs to the
            // caller.
            foreach (ImagePart part in resultImage.images)
                part.image.Dispose();
            return returnBitmap;
        }

        /// <summary>
        /// Mono's DrawToBitmap paints the control alone, without its children, so each visible
        /// child is painted over it at its place, the bottom of the z-order first.
        /// </summary>
        private static void DrawChildren(Control parent, Graphics g, Point offset)
        {
            for (int i = parent.Controls.Count - 1; i >= 0; i--)
            {
                Control child = parent.Controls[i];
                if (!child.Visible || child.Width <= 0 || child.Height <= 0)
                    continue;
                Point at = new Point(offset.X + child.Left, offset.Y + child.Top);
                using (Bitmap bitmap = new Bitmap(child.Width, child.Height))
                {
                    child.DrawToBitmap(bitmap, new Rectangle(0, 0, child.Width, child.Height));
                    g.DrawImage(bitmap, at);
                }
                // Grandchildren are painted after their parent with the accumulated offset, so
                // they land over it at their true position.
                DrawChildren(child, g, at);
            }
        }

        public class ComposedImage
        {
            public Size dimensions;
            public List<ImagePart> images;

            public ComposedImage(Size dimensions)
            {
                this.dimensions = dimensions;
                this.images = new List<ImagePart>();
            }
            public ComposedImage(Size dimensions, List<ImagePart> images)
            {
                this.dimensions = dimensions;
                this.images = images;
            }
            public Bitmap composeImage()
            {
                if (images == null)
                    return null;

                Bitmap image = new Bitmap(dimensions.Width, dimensions.Height);

                using (Graphics g = Graphics.FromImage(image))
                {
                    foreach (ImagePart part in images)
                    {
                        g.DrawImage(part.image, part.location.X, part.location.Y);
                    }
                }
                // Tiles are drawn in list order onto a canvas sized to the full display rectangle,
                // and the result is cropped before return; the uncropped canvas is then freed.
                Bitmap cropped = CustomImageCropper.Crop(image);
                if (cropped != image)
                    image.Dispose();
                return cropped;
            }
        }

        /// <summary>
        /// The location is the tile's top-left offset within the full scrolled content, not within
        /// the visible area.
        /// </summary>
        public class ImagePart
        {
            public Point location;
            public Bitmap image;
            public ImagePart(Point location, Bitmap image) {
                this.location = location;
                    this.image = image;
            }
        }
    }
}
