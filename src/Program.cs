/*
 * Starts the license account console as a single instance. A named mutex stops a second copy, and
 * a copy that cannot take it ends quietly. The server port comes from the registry. If the port is
 * valid, the main form is built with it and runs only when its glossary initialisation flag is
 * set. Otherwise an error message whose text comes from LAComBase is shown and startup ends.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;

namespace LicenseAccountConsole
{
    /// <summary>
    /// メインクラス
    /// </summary>
    static class Program
    {
        /// <summary>
        /// ポート番号
        /// </summary>
        private static int _intPort;

        /// <summary>
        /// アプリケーションのメイン エントリポイント
        /// </summary>
        [STAThread]
        static void Main()
        {
            // 重複起動を防ぐためのMutex
            Mutex MyMutex = new Mutex(false, "LicenseManager");

            // ライセンスアカウント管理を既に起動している場合には、起動しない
            if (MyMutex.WaitOne(0, false))
            {
                // レジストリの設定を読み込み、フォームを起動する
                //=============================================================================================
                // サーバ接続用ポート番号をレジストリから取得し、指定されたアプリケーション、
                // コードのページ、またはウィンドウの表示スタイルを有効にする処理を追加
                //=============================================================================================
                Application.EnableVisualStyles();
                // Windows Forms throws if this is called after any window has been created, so it
                // has to come before the form is built.
                Application.SetCompatibleTextRenderingDefault(false);

                if (GetPortNum() == true)
                {
                    // The using block disposes the form whether it ran or was never shown because
                    // its initialisation flag was false.
                    using (LAFrmMain objMain = new LAFrmMain(_intPort))
                    {
                        //GlossaryLibraryかっこ定義ファイルが読み込めたら
                        if (objMain.GlossaryInitFlg)
                        {
                            Application.Run(objMain);
                        }
                    }
                }
                else
                {
                    Application.Exit();
                }
                // Released only inside this branch, because only the thread that acquired the
                // mutex may release it. A second instance goes straight to Close.
                MyMutex.ReleaseMutex();
            }
            MyMutex.Close();
        }

        /// <summary>
        /// ポート番号取得
        /// </summary>
        /// <returns>取得結果</returns>
        private static bool GetPortNum()
        {
            // レジストリ
            string subKeyCpp = @"SOFTWARE\MINOZA\DSSPlayerPro\License Manager";
            // The value is read as text and parsed: a DWORD 8080 gives port 8080, while "abc"
            // fails. On failure TryParse writes 0 into _intPort. The range is not checked, so "-5"
            // is accepted.
            string strRegAppPortName = "ServerPort";
            // ポート番号を有効にしない
            bool blnResult = false;
            RegistryKey objSubLm = null;
            LAComBase cAppInit;
            LAComBase cAppInit2;
            try
            {
                // ポート番号取得
                // レジストリのキーを開く
                objSubLm = Registry.LocalMachine.OpenSubKey(subKeyCpp, false);

                // レジストリのキーが存在する場合
                if (objSubLm != null)
                {
                    // レジストリ値が存在する場合
                    if (objSubLm.GetValue(strRegAppPortName) != null)
                    {
                        //数値ならば
                        if (Int32.TryParse(objSubLm.GetValue(strRegAppPortName).ToString(), out _intPort))
                        {
                            blnResult = true;
                        }
                        else
                        {
                            blnResult = false;
                        }
                    }
                    else
                    {
                        blnResult = false;
                    }
                    objSubLm.Close();
                }
                else
                {
                    blnResult = false;
                }

                // ポート番号を取得できなかった場合
                if (blnResult == false)
                {
                    cAppInit = new LAComBase();
                    // If LAComBase cannot load its messages, no dialog is shown and startup fails
                    // silently.
                    if (!cAppInit.InitFlg)
                    {
                        return false;
                    }
                    MessageBox.Show(cAppInit.SYSERRC07, cAppInit.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return blnResult;
            }
            catch (System.Security.SecurityException e)
            {
                // Reached when the registry key cannot be opened for lack of permission. The
                // exception's own text is shown instead of the configured error message.
                cAppInit2 = new LAComBase();
                if (!cAppInit2.InitFlg)
                {
                    return false;
                }
                MessageBox.Show(e.Message, cAppInit2.strSYSmessageLicenseTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
