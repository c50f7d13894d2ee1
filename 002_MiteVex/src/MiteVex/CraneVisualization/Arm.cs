using System.Drawing;

namespace MiteVex.CraneVisualization
{
    /// <summary>
    /// One crane part on the drawing: where its image is drawn and the point it turns about, as
    /// placed (point, rotPoint) and before turning (fixPoint, fixRotPoint).
    /// </summary>
    public class Arm
    {
        public PointF point;
        public PointF rotPoint;
        public PointF fixPoint;
        public PointF fixRotPoint;
    }
}
