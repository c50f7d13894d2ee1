/*
 * Pairs a name with an integer index; ToString returns only the name, never the index.
 */
namespace MiteVex
{
    public class Protocol
    {

        public int Index;
        public string Name;
        
        public Protocol(string name, int number)
        {
            
            Name = name; Index = number;
        }

        public override string ToString()
        {
            return Name;
        }

    }

}
