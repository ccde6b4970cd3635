/*
 * Defines a bare dialog settings type whose three string properties only this assembly can set.
 */
namespace Microsoft.Win32
{
    internal class OpenFileDialog
    {
        public string DefaultExt { get; internal set; }
        public string FileName { get; internal set; }
        public string Filter { get; internal set; }
    }
}
