using System;
using System.Runtime.InteropServices;

namespace YouTubeDownloader
{
    /// <summary>
    /// Opens Explorer on a file's folder with the file selected (shell32). Both programs compile this
    /// file: the downloader's Open Folder button and the recorder's finish window call HighlightFile.
    /// </summary>
    internal static class OpenInExplorer
    {
        /// <summary>
        /// The IID comes from the Guid attribute on the IShellFolder declaration below.
        /// </summary>
        static Guid IID_IShellFolder = typeof(IShellFolder).GUID;

        [Flags]
        private enum SHCONT : UInt16
        {
            SHCONTF_CHECKING_FOR_CHILDREN = 0x0010,
            SHCONTF_FOLDERS = 0x0020,
            SHCONTF_NONFOLDERS = 0x0040,
            SHCONTF_INCLUDEHIDDEN = 0x0080,
            SHCONTF_INIT_ON_FIRST_NEXT = 0x0100,
            SHCONTF_NETPRINTERSRCH = 0x0200,
            SHCONTF_SHAREABLE = 0x0400,
            SHCONTF_STORAGE = 0x0800,
            SHCONTF_NAVIGATION_ENUM = 0x1000,
            SHCONTF_FASTITEMS = 0x2000,
            SHCONTF_FLATLIST = 0x4000,
            SHCONTF_ENABLE_ASYNC = 0x8000,

        }

        /// <summary>
        /// Every method is PreserveSig, so each returns its HRESULT instead of throwing. Method
        /// order has to follow the vtable.
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("000214F2-0000-0000-C000-000000000046")]
        interface IEnumIDList
        {
            [PreserveSig]
            int Next(uint celt, IntPtr rgelt, out uint pceltFetched);
            [PreserveSig]
            int Skip([In] uint celt);
            [PreserveSig]
            int Reset();
            [PreserveSig]
            int Clone([MarshalAs(UnmanagedType.Interface)] out IEnumIDList ppenum);
        }

        /// <summary>
        /// The methods of this interface are declared in vtable order, including those never
        /// called here. Removing or reordering any of them shifts the slots, so later calls
        /// would reach the wrong native function.
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("000214E6-0000-0000-C000-000000000046")]
        [ComConversionLoss]
        interface IShellFolder
        {
            void ParseDisplayName(
                IntPtr hwnd,
                [In, MarshalAs(UnmanagedType.Interface)] System.Runtime.InteropServices.ComTypes.IBindCtx pbc,
                [In, MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName,
                out UInt32 pchEaten,
                out IntPtr ppidl,
                [In, Out] ref UInt32 pdwAttributes);

            [PreserveSig]
            int EnumObjects(
                [In] IntPtr hwnd,
                [In] SHCONT grfFlags,
                [MarshalAs(UnmanagedType.Interface)] out IEnumIDList ppenumIDList);

            [PreserveSig]
            int BindToObject(
                [In] IntPtr pidl,
                [In, MarshalAs(UnmanagedType.Interface)] System.Runtime.InteropServices.ComTypes.IBindCtx pbc,
                [In] ref Guid riid,
                [MarshalAs(UnmanagedType.Interface)] out IShellFolder ppv);
            void BindToStorage(
                [In] ref IntPtr pidl,
                [In, MarshalAs(UnmanagedType.Interface)] System.Runtime.InteropServices.ComTypes.IBindCtx pbc,
                [In] ref Guid riid,
                out IntPtr ppv);
            void CompareIDs(
                [In] IntPtr lParam,
                [In] ref IntPtr pidl1,
                [In] ref IntPtr pidl2);
            void CreateViewObject(
                [In] IntPtr hwndOwner,
                [In] ref Guid riid,
                out IntPtr ppv);
            void GetAttributesOf(
                [In] UInt32 cidl,
                [In] IntPtr apidl,
                [In, Out] ref UInt32 rgfInOut);
            void GetUIObjectOf(
                [In] IntPtr hwndOwner,
                [In] UInt32 cidl,
                [In] IntPtr apidl,
                [In] ref Guid riid,
                [In, Out] ref UInt32 rgfReserved,
                out IntPtr ppv);
            void GetDisplayNameOf(
                [In] ref IntPtr pidl,
                [In] UInt32 uFlags,
                out IntPtr pName);
            void SetNameOf(
                [In] IntPtr hwnd,
                [In] ref IntPtr pidl,
                [In, MarshalAs(UnmanagedType.LPWStr)] string pszName,
                [In] UInt32 uFlags,
                [Out] IntPtr ppidlOut);
        }


        static IntPtr GetShellFolderChildrenRelativePIDL(IShellFolder parentFolder, string displayName)
        {
            UInt32 pchEaten;
            IntPtr pidl;
            UInt32 sfgao = 0;
            // Parsing a full path against the desktop folder gives an absolute PIDL that the
            // shell allocates. The caller must free it with ILFree. ParseDisplayName is not
            // PreserveSig, so a failing HRESULT surfaces as an exception.
            parentFolder.ParseDisplayName(IntPtr.Zero, null, displayName, out pchEaten, out pidl, ref sfgao);
            return pidl;
        }

        static IntPtr PathToAbsolutePIDL(string path)
        {
            IShellFolder desktopFolder = NativeMethods.SHGetDesktopFolder();
            return GetShellFolderChildrenRelativePIDL(desktopFolder, path);
        }

        static IShellFolder PIDLToShellFolder(IShellFolder parent, IntPtr pidl)
        {
            IShellFolder folder;
            // BindToObject is PreserveSig, so a failing HRESULT is turned into an exception
            // here.
            int hr = parent.BindToObject(pidl, null, ref IID_IShellFolder, out folder);
            Marshal.ThrowExceptionForHR(hr);
            return folder;
        }

        static IShellFolder PIDLToShellFolder(IntPtr pidl)
        {
            return PIDLToShellFolder(NativeMethods.SHGetDesktopFolder(), pidl);
        }



        static void SHOpenFolderAndSelectItems(IntPtr pidlFolder, IntPtr[] apidl, bool edit)
        {

            // The edit flag becomes dwFlags 1 (OFASI_EDIT), which opens the selected name for
            // renaming. HighlightFile always passes false.
            NativeMethods.SHOpenFolderAndSelectItems(pidlFolder, apidl, edit ? 1 : 0);
        }

        private static class NativeMethods
        {
            [DllImport("shell32.dll", EntryPoint = "SHGetDesktopFolder", CharSet = CharSet.Unicode, SetLastError = true)]
            static extern int SHGetDesktopFolder_(
                [MarshalAs(UnmanagedType.Interface)] out IShellFolder ppshf);

            public static IShellFolder SHGetDesktopFolder()
            {
                IShellFolder folder;
                // The native export returns an HRESULT. This wrapper throws on failure instead
                // of returning a null folder.
                int hr = SHGetDesktopFolder_(out folder);
                Marshal.ThrowExceptionForHR(hr);
                return folder;
            }


            [DllImport("shell32.dll", EntryPoint = "SHOpenFolderAndSelectItems")]
            static extern int SHOpenFolderAndSelectItems_(
                [In] IntPtr pidlFolder,
                UInt32 cidl,
                [In, MarshalAs(UnmanagedType.LPArray), Optional] IntPtr[] apidl,
                [In] int dwFlags);

            public static void SHOpenFolderAndSelectItems(
                IntPtr pidlFolder,
                IntPtr[] apidl,
                int dwFlags)
            {
                // A null array gives cidl 0. With zero items the shell treats pidlFolder as
                // one fully specified item, opens its parent folder and selects it.
                UInt32 cidl = (UInt32)(apidl != null ? apidl.Length : 0);
                int hr = SHOpenFolderAndSelectItems_(pidlFolder, cidl, apidl, dwFlags);
                Marshal.ThrowExceptionForHR(hr);
            }


            [DllImport("shell32.dll")]
            public static extern void ILFree([In] IntPtr pidl);
        }

        public static void HighlightFile(string path)
        {
            // A null or empty path does nothing.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            bool edit = false;
            // This call sits outside the try because when it throws there is no PIDL to free.
            // Once it returns, the finally block frees the PIDL even if opening the folder
            // fails.
            IntPtr pidl = PathToAbsolutePIDL(path);
            
            try
            {
                SHOpenFolderAndSelectItems(pidl, null, edit);
            }
            finally
            {
                NativeMethods.ILFree(pidl);
            }
        }
    }
}
