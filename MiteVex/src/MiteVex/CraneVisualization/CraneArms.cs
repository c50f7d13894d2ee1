/*
 * Holds the image file names of the crane parts as compile-time constants, which the compiler
 * copies into any code that uses them.
 */
namespace MiteVex.CraneVisualization {
    public static class CraneArms {
        public const string ARM1 = "arm1.gif";
        public const string ARM2 = "arm2.gif";
        public const string ARM3FORTELE = "arm3.gif";
        public const string ARMTELE0 = "armtele.gif";
        public const string ARMTELE1 = "armtele1.gif";
        public const string ARMTELE2 = "armtele2.gif";
        public const string BASE = "base.gif";
        public const string HOOK = "hook.gif";
    }
}
