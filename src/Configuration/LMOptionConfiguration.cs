/*
 * Works out one option, the UI language, and keeps it in a single shared instance. The constructor
 * starts from the built-in default and replaces it with the install registry value if there is
 * one. getInstance then builds the instance once under a lock and overlays the Language element
 * from the XML configuration file on top of the registry value. saveConfiguration writes the
 * option back by wrapping the subtree from toXml in a new root element. setProperty reads the same
 * Option/General/Language path that toXml produces, so a saved file reads back to the same value.
 */
using System;
using LicenseAccountConsole.Configuration.XML;
using System.Xml;
using System.Globalization;
using Microsoft.Win32;

namespace LicenseAccountConsole.Configuration
{
    public class LMOptionConfiguration
    {
        #region プロパティ定義

        /// <summary>
        /// Kept only when neither the registry nor the XML file supplies a language.
        /// </summary>
        private const string cSTR_DEF_LANGUAGE = "ENU";
        /// <summary>
        /// 言語
        /// </summary>
        private string _strLanguage = cSTR_DEF_LANGUAGE;

        /// <summary>
        /// 外部設定クラスのインスタンス保持用（シングルトン）
        /// </summary>
        private static LMOptionConfiguration _clsConfiguration;

        /// <summary>
        /// 言語変更フラグ
        /// </summary>
        private bool _languageChangedFlag;

        #endregion

        #region プロパティアクセッサ

        /// <summary>
        /// 言語変更フラグアクセッサ。
        /// </summary>
        public bool languageChangedFlag
        {
            get { return _languageChangedFlag; }
            set { _languageChangedFlag = value; }
        }

        /// <summary>
        /// 言語アクセッサ。
        /// </summary>
        public string strLanguage
        {
            get { return _strLanguage; }
            // No check is made here: any string, including an empty one, is stored as it is.
            set { _strLanguage = value; }
        }

        #endregion

        #region UPDATE
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LMOptionConfiguration()
        {
            // 言語を取得
            try
            {

                // 言語
                RegistryKey objTempLmian = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Minoza\DSSPlayerPro\Install");
                // OpenSubKey returns null when the key does not exist, so a machine without the
                // install key keeps the default.
                if (objTempLmian != null)
                {
                    Object objLanguage = objTempLmian.GetValue("Language");
                    // GetValue returns null for a missing value, and ToString turns any registry
                    // type into text, so a numeric value of 1041 is stored as "1041".
                    if (objLanguage != null)
                    {

                        // クラス内部にセットしておく
                        this.strLanguage = objLanguage.ToString();

                    }
                    // Any exception in this block, such as a denied registry read, is swallowed by
                    // the empty catch, and the language keeps its current value.
                    objTempLmian.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 本オプション定義クラスのインスタンスを取得する（Singletonなので注意！）。
        /// 
        /// 本メソッドの使用者は、取得したインスタンスで次回以降内容が更新される保証がないことを
        /// 踏まえておくこと。内容を更新させたい場合は、再度本メソッドを呼び出すこと。
        /// </summary>
        /// <returns></returns>
        public static LMOptionConfiguration getInstance()
        {
            // このクラスが保持するスタティック領域内のインスタンスが未生成の場合
            lock (objGetInstLock)
            {
                // The check sits inside the lock so two threads cannot both build an instance.
                // Once the field is set, later calls return the same object and do not read the
                // file again.
                if (_clsConfiguration == null)
                {
                    LMLicenseManagerXML configXML = LMLicenseManagerXML.getInstance();
                    XmlDocument clsDoc = null;
                    // Set only when readConfiguration returns. A missing file or malformed XML
                    // leaves the instance with its registry or default language, and other
                    // exception types pass out of getInstance.
                    bool blnFileExists = false;
                    try
                    {
                        clsDoc = configXML.readConfiguration();
                        blnFileExists = true;
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        // ファイルが存在しなければ以降の処理をスキップ
                        // 既定値で作られたままのインスタンスが戻る
                    }
                    catch (System.Xml.XmlException)
                    {
                        // XmlExceptionの場合は次の処理に行くのを回避
                        // 既定値で作られたままのインスタンスが戻る
                    }
                    // 1.オブジェクトの生成
                    LMOptionConfiguration clsTmp = new LMOptionConfiguration();

                    // 2.データのセット
                    if (blnFileExists)
                    {
                        // setProperty rethrows ArgumentException and XPathException, and they are
                        // swallowed here. For example, with registry "JPN" and file Language "DEU"
                        // the result is "DEU"; with no Option element it stays "JPN".
                        try
                        {
                            // オプションノードの取得
                            XmlNode clsLMOptConfNode = clsDoc.SelectSingleNode("/LicenseManagerConfigurations/Option");

                            // Option要素がなければ既定値のまま
                            if (clsLMOptConfNode != null) clsTmp.setProperty(clsLMOptConfNode);
                        }
                        catch (ArgumentException)
                        {
                        }
                        catch (System.Xml.XPath.XPathException)
                        {
                        }
                    }

                    // 3.生成したインスタンスの保持
                    _clsConfiguration = clsTmp;
                }
            }
            // 4.戻り値としてインスタンスを返却
            return _clsConfiguration;
        }

        /// <summary>
        /// XML用のツリー構造を生成して返します。
        /// </summary>
        /// <returns>Optionノード</returns>
        public XmlNode toXml()
        {
            // This document only creates the nodes. The returned node belongs to it, so a caller
            // must ImportNode it into its own document, as saveConfiguration does.
            XmlDocument xmlDoc = new XmlDocument();
            // /LicenseManagerConfigurations/Option
            XmlNode objOption = xmlDoc.CreateElement("Option");

            // Option/General
            XmlNode objOptionGeneral = xmlDoc.CreateElement("General");

            // Option/General/Language
            XmlNode objGeneralLanguage = xmlDoc.CreateElement("Language");
            // 言語
            objGeneralLanguage.InnerText = this.strLanguage;
            objOptionGeneral.AppendChild(objGeneralLanguage);

            objOption.AppendChild(objOptionGeneral);

            // Shape returned: Option > General > Language holding the language text, which matches
            // the path setProperty reads.
            return objOption;
        }

        /// <summary>
        /// XMLから設定値を抽出してプロパティにセットします。
        /// </summary>
        /// <param name="clsData">XMLから抽出された属性値</param>
        public void setProperty(XmlNode clsData)
        {
            // Each missing element stops the update and leaves the current value. An empty
            // Language element sets an empty string.
            XmlNode objOptionGeneral, objGeneralLanguage;
            Exception exLast = null;

            // General
            objOptionGeneral = clsData.SelectSingleNode("General");
            // General要素がなければ現在の値のまま
            if (objOptionGeneral == null) return;

            try
            {
                // 言語
                objGeneralLanguage = objOptionGeneral.SelectSingleNode("Language");
                if (objGeneralLanguage != null) this.strLanguage = objGeneralLanguage.InnerText;

            }
            catch (ArgumentException ex)
            {
                exLast = ex;
            }
            catch (System.Xml.XPath.XPathException ex)
            {
                exLast = ex;
            }

            // 1つでも以上があったらまとめて通知。
            if (exLast != null) throw exLast;
        }

        /// <summary>
        /// 任意の文字列からDouble型に変換ができるかを判定する。<br />
        /// 小数イケる・路数イケる・符号イケる。<br />
        /// 空白文字列、絶対値のつもりの記号だけの文字列などにも厳しく false を返す。<br />
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool IsNumeric(string str)
        {
            // NumberStyles.Any with a null provider follows the current culture and accepts signs,
            // thousands separators, currency symbols, exponents and parentheses. Under en-US,
            // "(1,234.5)" parses as -1234.5. Null or empty input returns false.
            double result;
            return double.TryParse(str, NumberStyles.Any, null, out result);
        }

        #region へるぱー
        /// <summary>
        /// 独自のイベントデリゲート型宣言。
        /// </summary>
        public delegate void MTEventHandler(Object sender, EventArgs e);

        #endregion

        #region 独自イベントの宣言
        public event MTEventHandler evtChangeConf;
        #endregion

        /// <summary>
        /// 本クラスが保持する設定値をファイルに書き出す。
        /// </summary>
        public void saveConfiguration()
        {
            LMLicenseManagerXML objSaveData = LMLicenseManagerXML.getInstance();
            // The whole document is built from scratch, so the file holds only the root element
            // and the Option subtree from this object.
            XmlDocument objOutputXML = new XmlDocument();

            // XML宣言の作成
            XmlDeclaration objMYXmlDeclaration = objOutputXML.CreateXmlDeclaration("1.0", "UTF-8", null);
            // The declaration is appended before the root element so that it is the document's
            // first child.
            objOutputXML.AppendChild(objMYXmlDeclaration);

            // ルートノード取得
            XmlNode objMYDocRoot = objOutputXML.CreateElement("LicenseManagerConfigurations");
            ((XmlElement)objMYDocRoot).SetAttribute("version", "1.0");
            // docMYConfigDocRoot配下に設定情報を追加する
            objMYDocRoot.AppendChild(objOutputXML.ImportNode(this.toXml(), true));

            objOutputXML.AppendChild(objMYDocRoot);
            // 上記で作られたXMLを保存
            objSaveData.writeConfiguration(objOutputXML);
        }
        #endregion

        /// <summary>
        /// As a static initializer it is ready before getInstance can run, so the lock never sees
        /// null.
        /// </summary>
        private static object objGetInstLock = new object();
    }
}
