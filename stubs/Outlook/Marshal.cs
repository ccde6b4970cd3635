// Stand-in shim, compiled into the add-in in the global namespace so that the add-in's
// Marshal.ReleaseComObject calls find it before System.Runtime.InteropServices.Marshal: it releases
// real COM objects and returns 0 for the stand-in Outlook's plain objects.
public static class Marshal
{
    public static int ReleaseComObject(object o)
    {
        return System.Runtime.InteropServices.Marshal.IsComObject(o) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(o) : 0;
    }
}
