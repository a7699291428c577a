/*
 * Stores one configuration XML file in a folder under the common application data directory, and
 * serializes reads, writes and instance creation through one static lock. getInstance hands out a
 * single lazily created instance. readConfiguration loads the file. writeConfiguration reads the
 * current file, merges the caller's document into it with margeConfXml and saves the merged
 * result; if the file is absent or cannot be parsed, it saves the caller's document as it is.
 * convAbsoluteFilePath builds every path and creates the two folder levels on demand, granting
 * Everyone modify rights when it creates the inner folder.
 */
using System;
using System.IO;
using System.Xml;
using System.Security.AccessControl;
using System.Security.Principal;

namespace LicenseAccountConsole.Configuration.XML
{
    /// <summary>
    /// Account-ConsoleのConf設定情報をxml形式で保持するクラス
    /// </summary>
    public class LMLicenseManagerXML
    {
        #region variable
        /// <summary>
        /// 一意に決まる情報で作成者を特定し、作業ディレクトリを区別する
        /// パッチ修正などをされた場合は前方に下１桁が追加される
        /// </summary>
        public const string cUSER_UNIT_VERSION = "1.0";
        /// <summary>
        /// Dir名>1
        /// </summary>
        private const string cMT_USER_FILE_SAVE_DIR_1 = "Minoza";
        /// <summary>
        /// Dir名>2
        /// </summary>
        private const string cMT_USER_FILE_SAVE_DIR_2 = "LicenseManager";
        /// <summary>
        /// ファイル名
        /// </summary>
        private static String cCONF_FILE_NAME = "LMConfig.xml";
        /// <summary>
        /// confファイルのルート名
        /// </summary>
        public const string cXML_ROOT = "LicenseManagerConfigurations";

        /// <summary>
        /// ルートエレメントのバージョン属性名
        /// </summary>
        public const string cXML_ATB_ROOT_VERSION = "version";

        /// <summary>
        /// Confファイル名称
        /// </summary>
        public const string cXML_CONF_NAME = "Option";

        /// <summary>
        /// root直下のエレメント名
        /// </summary>
        public const string cXML_ELEM_ROOT = "Option";

        /// <summary>
        /// 一般設定要素名
        /// </summary>
        public const string cXML_ELEM_GENE = "General";
        /// <summary>
        /// ツール言語情報要素名
        /// </summary>
        public const string cXML_ELEM_GENE_LANG = "Language";
        /// <summary>
        /// 変更対象グループ情報の選択時のutil用XPath
        /// </summary>
        public const string cXML_SUB_BLOCK_SELECT = "/LicenseManagerConfigurations/";

        /// <summary>
        /// 「Everyone」;
        /// </summary>
        private const string cMT_EVERYONE_USER_NAME = "Everyone";
        
        /// <summary>
        /// update時など、著者名取得用エレメント名
        /// </summary>
        private const string cXML_USER_BULT_AUTH = "Authors";

        /// <summary>
        /// エレメントの連結用セパレータ文字列
        /// </summary>
        private const string cXML_CREATE_ELEMS_SEPARATOR = "/";
        /// <summary>
        /// 新規ファイル作成時に作るroot要素名
        /// </summary>
        private const string cXML_CREATE_ROOT_ELEMS = "ManagerToolManagementInfo";
        /// <summary>
        /// 属性筆頭取得用のXPath
        /// </summary>
        private const string cXML_GROUP_PACK_LIST_SPECIFY_PATH = "[@name='{0}']";

        /// <summary>
        /// 自分自身の参照値を保持
        /// </summary>
        static LMLicenseManagerXML _clsMTManagerToolXML = null;

        /// <summary>
        /// 情報保持クラスのインスタンスを返す
        /// </summary>
        public static LMLicenseManagerXML getInstance()
        {
            // The null check and the creation both run under thisLock, so two threads calling at
            // the same time cannot each build an instance.
            lock (thisLock)
            {
                if( _clsMTManagerToolXML == null)
                {
                    _clsMTManagerToolXML = new LMLicenseManagerXML();
                }
            
                return _clsMTManagerToolXML;
            }
        }


        #endregion

        #region Public Method
        /// <summary>
        /// 設定値が保存されたファイルを読み込み、設定値を返す
        /// </summary>
        /// <returns>設定値（XmlDocumentクラス）</returns>
        public XmlDocument readConfiguration()
        {
            // A missing file is reported as FileNotFoundException, not as an empty document.
            // writeConfiguration relies on that exception to decide to save the caller's document
            // directly.
            lock (thisLock)
            {
                String AbsoluteFilePath = getAbsoluteConfFilePath();

                if (!File.Exists(AbsoluteFilePath))
                {
                    throw new FileNotFoundException();
                }

                XmlDocument xmlDoc = new XmlDocument();
                // With XmlResolver set to null, Load does not fetch external resources such as a
                // DTD or external entities that the file refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AbsoluteFilePath);
                return xmlDoc;
            }
        }

        /// <summary>
        /// 設定情報ファイルの存在確認
        /// </summary>
        /// <returns>存在すればtrue</returns>
        public static bool IsFileExistance()
        {
            // The path comes from getAbsoluteConfFilePath, which may create the folders, so even
            // this existence check can create directories. It does not take thisLock.
            bool blnRet = false;

            string strFilePath = getAbsoluteConfFilePath();

            if (File.Exists(strFilePath))
            {
                blnRet = true;
            }

            return blnRet;
        }

        /// <summary>
        /// 設定値をファイルに書き込む
        /// </summary>
        /// <param name="clsXmlDoc">設定値（XmlDocumentクラス）</param>
        public void writeConfiguration(XmlDocument clsXmlDoc)
        {
            lock (thisLock)
            {
            
                // The path is computed before the try so that both fallback branches save to the
                // same file.
                String AbsoluteFilePath = getAbsoluteConfFilePath();

                try
                {
                    // readConfiguration takes thisLock again, and C# lock is re-entrant on the
                    // same thread, so this nested call does not block. The existing document is
                    // both the import target and the merge target. Values in clsXmlDoc overwrite
                    // those on disk, and elements found only on disk are kept. Example: the disk
                    // has Option/General/Language = ja plus another element, and the caller sends
                    // Language = en; the saved file has Language = en and still has the other
                    // element.
                    XmlDocument clsExistDoc = this.readConfiguration();
                    margeConfXml(clsXmlDoc, clsExistDoc, clsExistDoc);
                    clsExistDoc.Save(AbsoluteFilePath);
                }
                catch (FileNotFoundException)
                {
                    // No file yet, so the caller's document becomes the file unchanged.
                    clsXmlDoc.Save(AbsoluteFilePath);
                }
                catch (XmlException)
                {
                    // 壊れたファイルは新しい設定値で上書きする
                    clsXmlDoc.Save(AbsoluteFilePath);
                }
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// 保存場所からファイルの絶対パスに変換する
        /// このクラス自身が管理するファイルの保存場所を含め、
        /// 他の情報ファイル保存場所も統一して定義
        /// </summary>
        /// <param name="strFileName">ファイル名</param>
        /// <returns>ファイルの絶対パス</returns>
        public static string convAbsoluteFilePath(String strFileName)
        {
            // The result has the form CommonApplicationData, first folder, second folder, then
            // strFileName. Each call checks both folders and creates them when needed, so callers
            // can write to the returned path without creating directories themselves.
            string strDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            // ディレクトリパス生成
            System.Text.StringBuilder clsSb = new System.Text.StringBuilder();
            clsSb.Append(strDir);
            clsSb.Append(Path.DirectorySeparatorChar);
            clsSb.Append(cMT_USER_FILE_SAVE_DIR_1);
            clsSb.Append(Path.DirectorySeparatorChar);

            // 保存先ディレクトリのパス
            String strSaveDir = String.Empty;
            strSaveDir = clsSb.ToString();

            // 親ディレクトリを問答無用で作成
            if (!Directory.Exists(strSaveDir))
            {
                // The outer folder keeps only the permissions it inherits; no rule is added here.
                Directory.CreateDirectory(strSaveDir);
            }


            // ディレクトリパス生成
            clsSb.Append(cMT_USER_FILE_SAVE_DIR_2);
            clsSb.Append(Path.DirectorySeparatorChar);
            
            // 保存先ディレクトリのパス
            strSaveDir = clsSb.ToString();

            // The Everyone rule is added only on the call that creates the inner folder, and a
            // folder that already exists keeps its ACL. A false result from
            // addEveryoneDirectorySecurity leaves the new folder in place with the rights it
            // inherited.
            if(!Directory.Exists(strSaveDir))
            {
                // ディレクトリが存在していない場合は作成
                Directory.CreateDirectory(strSaveDir);
            
                // セキュリティーを作成はセキュリティー権限を持たないユーザーが
                // 万が一、特権実行してしまった場合、ソフトデータを壊してしまう。
                // dirの生成は利用者と同コンテキスト条件とする
                addEveryoneDirectorySecurity(strSaveDir);
            }

            // 絶対ファイルパスを返す
            return Path.Combine(strSaveDir, strFileName);
        }
        #endregion

        #region Private Method
        /// <summary>
        /// confファイルのパスをルールに従い取得する
        /// </summary>
        /// <returns>confファイルの絶対パス</returns>
        private static string getAbsoluteConfFilePath()
        {
            return convAbsoluteFilePath(cCONF_FILE_NAME);
        }

        /// <summary>
        /// 指定フォルダの表示権限を付加する
        /// </summary>
        /// <param name="strDirPath">設定フォルダパス</param>
        /// <returns>設定実施結果（true、または false）</returns>
        private static bool addEveryoneDirectorySecurity( string strDirPath ) 
        {
            // Any exception, such as lacking the right to read or change the ACL, is caught and
            // reported only as false.
            try
            {	
                DirectoryInfo dir = new DirectoryInfo( strDirPath );
                
                // 所属情報取得
                DirectorySecurity accessControl = dir.GetAccessControl();

                // Accessを取得.
                AuthorizationRuleCollection collection = accessControl.GetAccessRules( true, true, typeof( NTAccount ) );

                // Rules are requested with both explicit and inherited entries, translated to
                // NTAccount names and matched on the exact string Everyone. Only the first
                // matching rule is taken.
                bool hasAccess = false;
                FileSystemAccessRule fileSystemAccessRule = null;

                // Accessを確認
                foreach ( FileSystemAccessRule ar in collection )
				{
					if ( ar.IdentityReference.Value == cMT_EVERYONE_USER_NAME ) 
					{
						hasAccess = true;
                        fileSystemAccessRule = ar;
						break;
					}
				}

                // フルアクセスの所属ユーザーがいったん消す
				if ( hasAccess ) 
				{
					// The found rule is removed first, so the rule added below defines Everyone's
					// rights on this folder instead of being combined with the earlier rights.
					accessControl.RemoveAccessRule( fileSystemAccessRule );
				}

                // 変更権限の所属ユーザーを追加作成する（アクセス権の変更・所有権の取得は与えない）
                FileSystemAccessRule accessRule = new FileSystemAccessRule( cMT_EVERYONE_USER_NAME ,
                                                                            FileSystemRights.Modify,
                                                                            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit ,
                                                                            PropagationFlags.None,
                                                                            AccessControlType.Allow );
                
                // ContainerInherit and ObjectInherit with PropagationFlags.None apply Modify to
                // this folder, its subfolders and its files, including files created later. Modify
                // covers reading, writing, creating and deleting, but not changing permissions or
                // taking ownership.
                accessControl.AddAccessRule( accessRule );

                // The rule changes exist only in memory until SetAccessControl writes them to the
                // folder.
                dir.SetAccessControl(accessControl);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// XMLドキュメントの要素を再帰的に比較し、clsSourceに存在しかつ、
        /// clsTargetに存在しない要素はXmlDocumentに追加する。
        /// 存在したかったり差異があったりした場合は、ターゲットに上書きをする
        /// </summary>
        /// <param name="clsSource">上書きをしたい、比較基準ソース</param>
        /// <param name="xmlDoc">インポート先のXmlDocument</param>
        /// <param name="clsTarget">項目の差異路を反映したいターゲット</param>
        private void margeConfXml(XmlNode clsSource, XmlDocument xmlDoc, XmlNode clsTarget)
        {
            // 存在している、ｾﾞｯﾄ名の要素の属性に差異がないか、比較して差異があれば反映する
            XmlAttributeCollection clsXmlSourceAtr = clsSource.Attributes;
            // Attributes is null for nodes such as an XmlDocument, so the root call skips this
            // block. A missing attribute is first imported into xmlDoc, because a node from
            // another document cannot be appended directly; an existing one takes the source
            // value. Attributes found only on the target are kept.
            if(clsXmlSourceAtr != null)
            {
                foreach(XmlAttribute clsAdAtb in clsXmlSourceAtr)
                {
                    XmlAttribute clsExAtb = clsTarget.Attributes[clsAdAtb.Name];

                    if (clsExAtb == null)
                    {
                        // 属性が存在しない場合は追加
                        clsTarget.Attributes.Append((XmlAttribute)xmlDoc.ImportNode(clsAdAtb, true));
                        continue;
                    }

                    // 属性値に差が合った場合は、上書き
                    clsExAtb.InnerText = clsAdAtb.InnerText;
                }

            }

            // このエレメント要素の子供を辿っていき、新規に増えた要素がないか見つけていく
            if (clsSource.HasChildNodes)
            {
                // Children are walked in order. A text child replaces the target's whole text with
                // the source's InnerText. An element child is matched by name with
                // SelectSingleNode, which returns the first target child of that name, so
                // same-named source siblings all merge into that one child. Other node types, such
                // as comments, are neither copied nor compared.
                XmlNodeList xmlNodeList = clsSource.ChildNodes;
                foreach(XmlNode clsAddedNode in xmlNodeList)
                {
                    // 値自体が追加された場合
                    if(clsAddedNode.NodeType == XmlNodeType.Text)
                    {
                        // ターゲットの値を変更
                        clsTarget.InnerText = clsSource.InnerText;
                    }
                    else if(clsAddedNode.NodeType == XmlNodeType.Element)
                    {
                        // エレメントが追加された場合、目的となる新規要素名
                        XmlNode clsTargetExistNode = clsTarget.SelectSingleNode(clsAddedNode.Name);

                        // A matching element is merged by the same rules one level down, so nested
                        // values are overwritten field by field rather than replaced as a block.
                        if (clsTargetExistNode != null)
                        {
                            // 新規か存在か問わず、再帰処理
                            margeConfXml(clsAddedNode, xmlDoc, clsTargetExistNode);
                        }
                        else
                        {
                            // 対象物を再帰的にインポートして、挿入（気味が悪い処理・・・）
                            XmlNode clsEndNode = clsTarget.LastChild;
                            // The source element is imported deeply into xmlDoc and placed after
                            // the target's last child. If the target has no children, LastChild is
                            // null and InsertAfter puts the node at the start, which for an empty
                            // target is the same place.
                            clsTarget.InsertAfter(xmlDoc.ImportNode(clsAddedNode, true), clsEndNode);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// getInstance, readConfiguration and writeConfiguration share this lock, so those calls do
        /// not overlap within this process. It does not coordinate with other processes that use
        /// the same file.
        /// </summary>
        private static object thisLock = new Object();
    }
}
