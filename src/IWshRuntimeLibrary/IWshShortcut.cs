/*
 * Declares the Windows Script Host shortcut COM interface, letting managed code read a shortcut's
 * full path, read or set its arguments, target and working directory, and then save it. The
 * runtime forwards each call to the COM object and marshals strings as BSTRs.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary {
    /// <summary>
    /// TypeIdentifier makes this an embedded interop type that the CLR treats as equivalent to
    /// other declarations with the same GUID, so the GUID must stay unchanged.
    /// </summary>
    [ComImport()]
    [GuidAttribute("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [DefaultMemberAttribute("FullName")]
    [TypeIdentifierAttribute()]
    public interface IWshShortcut {
        /// <summary>
        /// DispId 0 is the COM default member, which agrees with DefaultMember; FullName has only a
        /// getter.
        /// </summary>
        [DispId(0)]
        string FullName { [DispId(0)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get; }

        /// <summary>
        /// Each DispId must equal the number the COM type library gives this member.
        /// </summary>
        [DispId(1000)]
        string Arguments {
            [DispId(1000)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1000)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1005)]
        string TargetPath {
            [DispId(1005)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1005)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1007)]
        string WorkingDirectory {
            [DispId(1007)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1007)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The setters only change the shortcut in memory; Save writes it to the file named by
        /// FullName.
        /// </summary>
        [DispId(2001)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save();
    }
}
