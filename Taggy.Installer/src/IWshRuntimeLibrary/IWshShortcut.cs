/*
 * Declares a COM-imported interface through which managed code reads a Windows Script Host
 * shortcut's full path, sets its target, working directory and icon location, and then writes it
 * out. Each member carries a dispatch ID, so the COM runtime, not managed code, routes and carries
 * out every call. Property values are set first and Save is called last to persist them.
 */
namespace IWshRuntimeLibrary
{
    
    
    /// <summary>
    /// The GUID must match the interface ID the COM object exposes, because casting the object to
    /// this interface asks it for exactly this ID and fails on a mismatch.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [global::System.Reflection.DefaultMemberAttribute("FullName")]
    public interface IWshShortcut {
        
        /// <summary>
        /// Dispatch ID 0 is the default member, in line with the DefaultMember attribute above.
        /// Having only a getter, this property can report where the shortcut file lives but cannot
        /// move it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(0)]
        string FullName {
            // The result is marshaled as a BSTR, so each read converts the COM string into a new
            // managed string.
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// The getter and setter both use dispatch ID 1003, so they must stay equal to the
        /// property's own ID for reads and writes to reach the same COM property.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1003)]
        string IconLocation {
            [global::System.Runtime.InteropServices.DispIdAttribute(1003)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1003)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            set;
        }
        
        /// <summary>
        /// The path the shortcut points to. Assigning it, like the other setters, changes only the
        /// in-memory object until Save runs.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1005)]
        string TargetPath {
            [global::System.Runtime.InteropServices.DispIdAttribute(1005)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1005)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            set;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(1007)]
        string WorkingDirectory {
            [global::System.Runtime.InteropServices.DispIdAttribute(1007)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(1007)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            set;
        }
        
        /// <summary>
        /// Writes the current property values to the shortcut file given by FullName. Any property
        /// set without a later Save is lost.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2001)]
        void Save();
    }
}
