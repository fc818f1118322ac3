using System.Runtime.InteropServices;

// Native calls of Program; the resolver in Program loads each library by this file name.
static class TunnelInterop
{
    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool SetDllDirectory(string lpPathName);

    [DllImport("tunnel.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public static extern bool WireGuardTunnelService(string confFile);
}
