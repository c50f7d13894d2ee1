/*
 * Declares a Commands class whose only member is an empty constructor.
 */
namespace MiteVex
{
    class Commands
    {
        public Commands()
        {

        }
    }
}
