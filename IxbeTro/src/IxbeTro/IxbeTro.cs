using System;
using System.Runtime.InteropServices;

namespace IxbeTro
{
    /// <summary>
    /// Marshals as an inline 16-character buffer with no padding; longer managed strings are cut to
    /// 15 characters plus the terminator.
    /// </summary>
    [Serializable()]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct _STVERSION
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string strVersion;
    }

    [Serializable()]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct _EVTMSG
    {
        /// <summary>
        /// With Pack = 1 the three 32-bit integers take 12 bytes with no gaps, so the native size
        /// is 12 + 32 + 32 + 1024 = 1100 bytes with the default ANSI character set.
        /// </summary>
        public Int32 nService;
        public Int32 nEvtType;
        public Int32 nResult;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string strDn1;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string strDn2;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string strExtInfo;
    }

    [Serializable()]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct _STREST
    {
        /// <summary>
        /// Eight inline characters, so at most seven are kept before the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string strRest;
    }
}
