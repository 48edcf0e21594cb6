/*
 * Declares CheckCrcInAPK, a cdecl entry point of the native mglib library.
 */
using System.Runtime.InteropServices;

public class MgLib
{
    const string LUADLL = "mglib";

    [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint CheckCrcInAPK(string zipFile , string readFile);       
}
