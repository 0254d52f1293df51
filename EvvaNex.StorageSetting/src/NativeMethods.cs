/*
 * Declares Win32 entry points from user32, shell32, shfolder and kernel32 for window, cursor,
 * icon, folder-path and memory-status calls. Two helpers use GlobalMemoryStatus to report total
 * and available physical memory in megabytes. Each helper fills a fresh MemoryStatus and converts
 * a pointer-sized byte count to long by formatting and parsing it.
 */
#region Using directives

using System ;
using System . Text ;
using System . Runtime . InteropServices ;

#endregion

internal abstract class NativeMethods
  {
    [ DllImport ( "user32.dll" ) ]
    public static extern bool SendMessage ( IntPtr hWnd , int msg , int wParam , int lParam ) ;

    /// <summary>
    /// SHGetFolderPath writes the path into the caller's StringBuilder, so the caller must give it
    /// enough capacity first.
    /// </summary>
    [ DllImport ( "shfolder.dll" , CharSet = CharSet . Auto ) ]
    public static extern int SHGetFolderPath ( IntPtr hwndOwner , int folder , IntPtr token , int flags ,
                                          StringBuilder path ) ;

    [ DllImport ( "kernel32" ) ]
    public static extern void GlobalMemoryStatus ( ref MemoryStatus status ) ;

    [ DllImport ( "shell32.dll" ) ]
    public static extern uint ExtractIconEx ( string file , int iconIndex , int [ ] largeIcons , int [ ] smallIcons ,
                                                uint iconCount ) ;

    [ DllImport ( "user32.dll" ) ]
    public static extern bool ReleaseCapture ( ) ;

    [ DllImport ( "user32.dll" ) ]
    public static extern int SetCursorPos ( int x , int y ) ;

    [ DllImport ( "user32.dll" ) ]
    public static extern bool SetForegroundWindow ( IntPtr hWnd ) ;

    [ DllImport ( "user32.dll" , CharSet = CharSet . Auto ) ]
    public static extern int ShowWindow ( IntPtr hWnd , int cmdShow = 1 ) ;

    /// <summary>
    /// GlobalMemoryStatus fills pointer-sized fields; the result is bytes divided twice by 1024, e.g.
    /// 8589934592 bytes gives 8192 MB.
    /// </summary>
    public static int GetTotalPhysicalMemoryMb ( )
    {
      // default zero-fills every field before the native call writes into the struct.
      MemoryStatus status = default ;
      GlobalMemoryStatus ( ref status ) ;
      // The UIntPtr is formatted as decimal text and parsed back as long; a count above
      // long.MaxValue would throw OverflowException.
      var megabytes = ParseInt64
        ( status . TotalPhysical . ToString ( ) ) / 1024L / 1024L ;
      return ( int ) megabytes ;
    }

    public static int GetAvailablePhysicalMemoryMb ( )
    {
      MemoryStatus status = default ;
      GlobalMemoryStatus ( ref status ) ;
      // Same conversion as the total, but it calls Convert.ToInt64 directly instead of going
      // through ParseInt64.
      var megabytes =
        Convert . ToInt64 ( status . AvailablePhysical . ToString ( ) ) /
        1024L / 1024L ;
      // After dividing to megabytes the value fits in int for any byte count below 2048 TB.
      return ( int ) megabytes ;
    }

    /// <summary>
    /// A non-string argument throws InvalidCastException, and a null string parses as 0.
    /// </summary>
    internal static long ParseInt64 ( object value ) { return Convert . ToInt64 ( ( string ) value ) ; }

    /// <summary>
    /// Sequential layout keeps field order matching the native struct, and the UIntPtr fields make
    /// its size differ between 32-bit and 64-bit processes.
    /// </summary>
    [ StructLayout ( LayoutKind . Sequential ) ]
    public struct MemoryStatus
    {
      public uint Length;
      public uint MemoryLoad;
      public UIntPtr TotalPhysical;
      public UIntPtr AvailablePhysical;
      public UIntPtr TotalPageFile;
      public UIntPtr AvailablePageFile;
      public UIntPtr TotalVirtual;
      public UIntPtr AvailableVirtual;
    }
  }
