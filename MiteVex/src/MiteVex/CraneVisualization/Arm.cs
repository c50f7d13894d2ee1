using System.Drawing;

namespace MiteVex.CraneVisualization
{
    /// <summary>
    /// One crane part on the drawing. For the base, point is where its image is drawn and rotPoint
    /// the joint of arm 1. For an arm, rotPoint is the joint it turns about and point its far end,
    /// as placed; fixRotPoint and fixPoint are the same before turning.
    /// </summary>
    public class Arm
    {
        public PointF point;
        public PointF rotPoint;
        public PointF fixPoint;
        public PointF fixRotPoint;
    }
}
