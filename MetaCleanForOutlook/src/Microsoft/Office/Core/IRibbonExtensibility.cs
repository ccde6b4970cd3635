/*
 * Declares the COM ribbon-extensibility interface that lets the Office host ask an add-in for
 * custom ribbon markup by ribbon ID.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    [Guid("000C0396-0000-0000-C000-000000000046"), ComImport, TypeIdentifier]
    public interface IRibbonExtensibility
    {
        /// <summary>
        /// Dispatch ID 1; the ribbon ID argument and the returned string both cross COM as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomUI([In, MarshalAs(UnmanagedType.BStr)] string RibbonID);
    }
}
