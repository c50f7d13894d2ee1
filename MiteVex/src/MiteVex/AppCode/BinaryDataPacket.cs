namespace MiteVex
{
    /// <summary>
    /// Reports decoded binary protocol readings to the form.
    /// </summary>
    public class BinaryDataPacket
    {
        public event SELLEZOHandler OnSELLEZO1Packet;
        public event SELLEZOHandler OnSELLEZO2Packet;
        public event AtlasHandler OnAtlasPacket;
        public event SimradHandler OnSimradPacket;
    }
}
