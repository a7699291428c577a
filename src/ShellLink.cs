/*
 * Reads and writes Windows shortcut (.lnk) files through the shell's ShellLink COM object. The
 * constructor creates the object and keeps it as IShellLinkW. The properties pass straight to that
 * interface's getters and setters, and Load and Save cast the same object to IPersistFile. A
 * shortcut is made by setting properties and then calling Save, and read by calling Load and then
 * TargetPath. Dispose releases the object and clears the field, so any member called afterwards
 * fails on the null reference.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace LicenseAccountConsole
{
    /// <summary>
    /// シェルリンク(.lnk)のラッパークラス
    /// Windows シェルの ShellLink オブジェクトを COM 経由で操作する
    /// </summary>
    public class ShellLink : IDisposable
    {
        #region COM 定義

        /// <summary>
        /// With ComImport and the shell's CLSID, "new CShellLink()" makes the runtime create the
        /// native object instead of a managed one.
        /// </summary>
        [ComImport]
        [Guid("00021401-0000-0000-C000-000000000046")]
        private class CShellLink
        {
        }

        /// <summary>
        /// The methods must stay in the native interface's exact order, because an IUnknown-based
        /// ComImport interface calls by vtable slot. Reordering or dropping one would invoke the
        /// wrong native method.
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("000214F9-0000-0000-C000-000000000046")]
        private interface IShellLinkW
        {
            /// <summary>
            /// cchMaxPath is the buffer's size in characters, and the path is written into the
            /// StringBuilder.
            /// </summary>
            void GetPath([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszFile, int cchMaxPath, IntPtr pfd, uint fFlags);
            void GetIDList(out IntPtr ppidl);
            void SetIDList(IntPtr pidl);
            void GetDescription([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszName, int cchMaxName);
            void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string pszName);
            void GetWorkingDirectory([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszDir, int cchMaxPath);
            void SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string pszDir);
            void GetArguments([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszArgs, int cchMaxPath);
            void SetArguments([MarshalAs(UnmanagedType.LPWStr)] string pszArgs);
            void GetHotkey(out short pwHotkey);
            void SetHotkey(short wHotkey);
            void GetShowCmd(out int piShowCmd);
            void SetShowCmd(int iShowCmd);
            void GetIconLocation([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszIconPath, int cchIconPath, out int piIcon);
            void SetIconLocation([MarshalAs(UnmanagedType.LPWStr)] string pszIconPath, int iIcon);
            void SetRelativePath([MarshalAs(UnmanagedType.LPWStr)] string pszPathRel, uint dwReserved);
            void Resolve(IntPtr hwnd, uint fFlags);
            void SetPath([MarshalAs(UnmanagedType.LPWStr)] string pszFile);
        }

        #endregion

        /// <summary>
        /// 起動時の表示(SW_ 値)
        /// </summary>
        public enum ShellLinkDisplayMode : int
        {
            /// <summary>
            /// Matches the Win32 value SW_SHOWNORMAL, which SetShowCmd receives unchanged.
            /// </summary>
            Normal = 1,
        }

        /// <summary>
        /// The Win32 MAX_PATH length in characters, used as the buffer size for TargetPath.
        /// </summary>
        private const int cMAX_PATH = 260;

        private IShellLinkW _shellLink;

        public ShellLink()
        {
            // The cast queries the newly created object for IShellLinkW; every member works
            // through this one reference.
            _shellLink = (IShellLinkW)new CShellLink();
        }

        /// <summary>リンク先</summary>
        public string TargetPath
        {
            get
            {
                StringBuilder sb = new StringBuilder(cMAX_PATH);
                // Passing no WIN32_FIND_DATA pointer and flags of 0 asks only for the path. A path
                // longer than the buffer does not fit in it.
                _shellLink.GetPath(sb, sb.Capacity, IntPtr.Zero, 0);
                return sb.ToString();
            }
            set { _shellLink.SetPath(value); }
        }

        /// <summary>説明</summary>
        public string Description
        {
            // Description, WorkingDirectory and DisplayMode can only be set; no getter reads them
            // back.
            set { _shellLink.SetDescription(value); }
        }

        /// <summary>作業フォルダ</summary>
        public string WorkingDirectory
        {
            set { _shellLink.SetWorkingDirectory(value); }
        }

        /// <summary>起動時の表示</summary>
        public ShellLinkDisplayMode DisplayMode
        {
            set { _shellLink.SetShowCmd((int)value); }
        }

        /// <summary>ショートカットファイルの読込</summary>
        public void Load(string strLinkFile)
        {
            ((IPersistFile)_shellLink).Load(strLinkFile, 0);
        }

        /// <summary>ショートカットファイルの保存</summary>
        public void Save(string strLinkFile)
        {
            ((IPersistFile)_shellLink).Save(strLinkFile, true);
        }

        public void Dispose()
        {
            // The null check makes a second Dispose do nothing.
            if (_shellLink != null)
            {
                // Drops the runtime callable wrapper's reference to the native object now instead
                // of waiting for finalization.
                Marshal.ReleaseComObject(_shellLink);
                _shellLink = null;
            }
        }
    }
}
