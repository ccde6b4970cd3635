/*
 * Exposes the part of Outlook's COM AddressEntry interface that this program binds to: the address
 * string, the entry's user type, a lookup of its Exchange user and its property accessor.
 */
namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    [TypeIdentifier, Guid("0006304B-0000-0000-C000-000000000046"), ComImport]
    public interface AddressEntry
    {
        /// <summary>
        /// Address can be read and written; both accessors share dispatch ID 12291 and marshal the
        /// value as a BSTR.
        /// </summary>
        [DispId(12291)]
        string Address { [MethodImpl(MethodImplOptions.InternalCall), DispId(12291)]
                          [return: MarshalAs(UnmanagedType.BStr)]
                         get; [MethodImpl(MethodImplOptions.InternalCall), DispId(12291)]
                          [param: In, MarshalAs(UnmanagedType.BStr)]
                          set; }

        /// <summary>
        /// Returns a COM interface pointer, bound through dispatch ID 64241.
        /// </summary>
        [DispId(64241)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ExchangeUser GetExchangeUser();

        [DispId(64242)]
        OlAddressEntryUserType AddressEntryUserType { [MethodImpl(MethodImplOptions.InternalCall), DispId(64242)]
                                                      get; }

        /// <summary>
        /// Only a getter is declared, so callers can read the entry's properties through the
        /// accessor but cannot replace it.
        /// </summary>
        [DispId(64253)]
        PropertyAccessor PropertyAccessor { [MethodImpl(MethodImplOptions.InternalCall), DispId(64253)]
                                             [return: MarshalAs(UnmanagedType.Interface)]
                                            get; }
    }
}
