// Stand-in for the outside glossary library (GlossaryLibrary.dll), which cannot be had here.
// It serves the program's display texts from i18n/<language ID>/<dictionary>.xml in the
// program folder: <glossary name="display name"><s id="10000">text</s>...</glossary>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GlossaryLibrary
{
    /// <summary>A language that the program folder holds a glossary for.</summary>
    public class LanguageXML
    {
        public string Name;
        public string ID;
    }

    /// <summary>The glossary calls the program makes.</summary>
    public abstract class api
    {
        public abstract OlyDataKeep.GlossaryResult OlyCreateGlossInstance(string dictionary, string language);
        public abstract string GetDataString(int id);
        public abstract string GetInitLanguage();
        public abstract List<LanguageXML> GetLanguageList();
        public abstract string ChangeOSIDtoLangID(string osId);
        public abstract string ChangeIDtoName(string id);
        public abstract string ChangeNametoID(string name);
    }

    /// <summary>Loads one dictionary in one language and keeps its texts.</summary>
    public class OlyDataKeep : api
    {
        public enum GlossaryResult
        {
            PRO_OK,
            FAILED_NO_EXSIST_LINK,
            FAILED_NO_EXSIST_LANGFILE,
        }

        /// <summary>The entry that names the help shortcut; the library treats it as required.</summary>
        private const int cLINK_ID = 10160;
        private const string cDEFAULT_LANGUAGE = "ENU";

        private readonly Dictionary<int, string> _texts = new Dictionary<int, string>();
        private string _dictionary = "";
        private string _language = "";

        private static string I18nFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "i18n"); }
        }

        public override OlyDataKeep.GlossaryResult OlyCreateGlossInstance(string dictionary, string language)
        {
            _dictionary = dictionary;
            _language = language;
            _texts.Clear();
            string path = Path.Combine(Path.Combine(I18nFolder, language ?? ""), dictionary + ".xml");
            if (!File.Exists(path))
            {
                return GlossaryResult.FAILED_NO_EXSIST_LANGFILE;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlElement s in doc.DocumentElement.SelectNodes("s"))
            {
                _texts[int.Parse(s.GetAttribute("id"))] = s.InnerText;
            }
            return GetDataString(cLINK_ID) == "" ? GlossaryResult.FAILED_NO_EXSIST_LINK : GlossaryResult.PRO_OK;
        }

        public override string GetDataString(int id)
        {
            string text;
            return _texts.TryGetValue(id, out text) ? text : "";
        }

        public override string GetInitLanguage()
        {
            return _language;
        }

        public override List<LanguageXML> GetLanguageList()
        {
            List<LanguageXML> list = new List<LanguageXML>();
            if (!Directory.Exists(I18nFolder))
            {
                return list;
            }
            string[] folders = Directory.GetDirectories(I18nFolder);
            Array.Sort(folders, StringComparer.Ordinal);
            foreach (string folder in folders)
            {
                string path = Path.Combine(folder, _dictionary + ".xml");
                if (File.Exists(path))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(path);
                    LanguageXML language = new LanguageXML();
                    language.ID = Path.GetFileName(folder);
                    language.Name = doc.DocumentElement.GetAttribute("name");
                    list.Add(language);
                }
            }
            return list;
        }

        public override string ChangeOSIDtoLangID(string osId)
        {
            return !string.IsNullOrEmpty(osId) && Directory.Exists(Path.Combine(I18nFolder, osId)) ? osId : cDEFAULT_LANGUAGE;
        }

        public override string ChangeIDtoName(string id)
        {
            LanguageXML language = GetLanguageList().Find(l => l.ID == id);
            return language == null ? "" : language.Name;
        }

        public override string ChangeNametoID(string name)
        {
            LanguageXML language = GetLanguageList().Find(l => l.Name == name);
            return language == null ? "" : language.ID;
        }
    }

    /// <summary>The glossary variant the option dialog uses; it adds nothing the program calls.</summary>
    public class OlyDataEscCodeCnv : OlyDataKeep
    {
    }
}
