using System;
using System.Runtime.InteropServices;

namespace ImuStandIn
{
    /// <summary>
    /// The libc calls the stand-in needs for its pseudo-terminal (part of the sensor stand-in, see Sensor.cs).
    /// </summary>
    static class Native
    {
        public const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;

        [DllImport("libc")] public static extern int posix_openpt(int flags);
        [DllImport("libc")] public static extern int grantpt(int fd);
        [DllImport("libc")] public static extern int unlockpt(int fd);
        [DllImport("libc")] public static extern IntPtr ptsname(int fd);
        [DllImport("libc")] public static extern int open(string path, int flags);
        [DllImport("libc")] public static extern int close(int fd);
        [DllImport("libc")] public static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] public static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] public static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] public static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] public static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] public static extern int symlink(string target, string link);
        [DllImport("libc")] public static extern int unlink(string path);
        [DllImport("libc")] public static extern int readlink(string path, byte[] buffer, IntPtr size);
        [DllImport("libc")] public static extern IntPtr signal(int signal, IntPtr handler);
    }
}
