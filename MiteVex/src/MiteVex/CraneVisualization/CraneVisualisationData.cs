namespace MiteVex.CraneVisualization
{
    /// <summary>
    /// Lengths, offset angles and directions of the five crane nodes, as the crane tab shows them.
    /// </summary>
    public class CraneVisualisationData
    {
        public double Length1, Length2, Length3, Length4, Length5;
        public double Offset1, Offset2, Offset3, Offset4, Offset5;
        public bool IsTelescopic1, IsTelescopic2, IsTelescopic3, IsTelescopic4, IsTelescopic5;
        public bool IsCounterClockwise1, IsCounterClockwise2, IsCounterClockwise3, IsCounterClockwise4, IsCounterClockwise5;
    }
}
