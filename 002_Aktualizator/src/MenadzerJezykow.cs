/*
 * A singleton that loads one of three embedded language XML resources and applies their strings to
 * forms, controls and messages. On first access, the constructor picks the language from a Jezyk
 * element in Configuration.xml under UserData's Ixdavel folder, or from the installed UI culture
 * when that file is absent, and then calls SetLang. ApplyForForm and ApplyForControl find ctrl
 * entries by the Name of a form or control and set Text, or a named property through reflection.
 * GetMsg finds msg entries by runtime type name and returns a placeholder text when none exists.
 * Every lookup reads the document loaded by the latest SetLang.
 */
using Microsoft.Win32;
using Lib;
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace Aktualizator
{
    public class MenadzerJezykow
    {
        /// <summary>
        /// One member for each embedded language resource that SetLang can load.
        /// </summary>
        public enum Lang
        {
            pl, de, en
        }

        public enum Project
        {
            Aktualizator
        }

        /// <summary>
        /// Chooses which branch of the language XML the type-based GetMsg searches.
        /// </summary>
        public enum Typ
        {
            Dialog, Control, Class
        }

        /// <summary>
        /// Replaced as a whole on each SetLang, so lookups always see the latest language.
        /// </summary>
        private XmlDocument _doc;
        private static MenadzerJezykow _instance;

        public static MenadzerJezykow Instance
        {
            get { return _instance ?? (_instance = new MenadzerJezykow()); }
        }

        #region UserData

        /// <summary>
        /// Cached after the first call; later calls return it without touching the registry.
        /// </summary>
        private static String _userData;
        public static String UserData
        {
            get
            {
                if (_userData != null)
                    return _userData;

                try
                {
                    // The user's Documents folder is the default, replaced below only when the
                    // registry names another folder that exists.
                    _userData = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                    RegistryKey reg = RegistryHelper.OpenLMSoftware("Microsoft\\Office\\Excel\\Addins\\IxdavelMireMex", false);

                    if (reg != null)
                    {
                        // A DocsPath of "commondocs" selects the shared Documents folder from
                        // Shell Folders, "userdocs" keeps the default, and any other value is used
                        // as a path if that directory exists.
                        object pobierz_docs = reg.GetValue("DocsPath", null, RegistryValueOptions.None);

                        if (pobierz_docs != null)
                        {
                            string pobierz_docs_s = pobierz_docs.ToString();
                            if (pobierz_docs_s == "commondocs")
                            {
                                reg = RegistryHelper.OpenLMSoftware("Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders", false);
                                if (reg != null)
                                {
                                    object pobierz = reg.GetValue("Common Documents", null, RegistryValueOptions.None);
                                    if (pobierz != null && Directory.Exists(pobierz.ToString()))
                                        _userData = pobierz.ToString();
                                }
                            }
                            else if (pobierz_docs_s != "userdocs")
                            {
                                if (Directory.Exists(pobierz_docs_s))
                                {
                                    _userData = pobierz_docs_s;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On any failure the error is shown and whatever was assigned before it stays
                    // in place.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace);

                }


                // The trailing backslash lets callers append relative paths such as
                // "Ixdavel\\Configuration.xml".
                if (_userData != null && !_userData.EndsWith("\\"))
                    _userData += "\\";

                // If the first assignment threw, null is returned and, because nothing was cached,
                // the next call tries again.
                return _userData;
            }
        }
        

        #endregion

        private MenadzerJezykow()
        {
            if(!File.Exists(UserData + "Ixdavel\\Configuration.xml"))
            {
                // Any culture other than DE, EN or US falls back to Polish.
                if (CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToUpper() == "DE")
                    SetLang(Lang.de);
                else if (CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToUpper() == "EN"
                    || CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToUpper() == "US")
                    SetLang(Lang.en);
                else
                    SetLang(Lang.pl);
            }
            else
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(UserData + "Ixdavel\\Configuration.xml");
                }
                catch
                {
                    // An unreadable or malformed file is handled like a missing Jezyk element: the
                    // language stays pl.
                    doc = null;
                }

                Lang lang = Lang.pl;

                if(doc != null)
                {
                    XmlNode node = doc.SelectSingleNode("/KonfiguracjaIxdavelArchitekt/Consts/Jezyk");
                    if (node != null)
                    {
                        // Example: the text "EN" lowers to "en" and gives Lang.en; "fr" or any
                        // other value gives pl.
                        switch (node.InnerText.ToLower())
                        {
                            case "de":
                                lang = Lang.de;
                                break;
                            case "en":
                            case "us":
                                lang = Lang.en;
                                break;
                            default:
                                lang = Lang.pl;
                                break;
                        }
                    }
                }

                SetLang(lang);
            }
        }

        public void SetLang(Lang lang)
        {
            _doc = new XmlDocument();

            switch (lang)
            {
                case Lang.pl:
                    // The resource's XML text is parsed, replacing any earlier language.
                    _doc.LoadXml(global::Aktualizator.Properties.Resources.lang_pl);
                    break;
                case Lang.de:
                    _doc.LoadXml(global::Aktualizator.Properties.Resources.lang_de);
                    break;
                case Lang.en:
                    _doc.LoadXml(global::Aktualizator.Properties.Resources.lang_en);
                    break;
            }
        }

        /// <summary>
        /// Project.Aktualizator maps to "Aktualizator.dll"; any other value, such as a cast
        /// integer, gets the fallback id.
        /// </summary>
        private String ProjectName(Project project)
        {
            switch (project)
            {
                case Project.Aktualizator:
                    return "Aktualizator.dll";
            }

            return "MireMex.dll";
        }

        public void ApplyForForm(Project project, Form form)
        {
            // The title is matched by form.Name, while GetMsg matches by the form's type name.
            XmlNode node = _doc.SelectSingleNode("/lang/project[@id='" + ProjectName(project) + "']/dialogs/dialog[@id='" + form.Name + "']/title");
            if (node != null)
                form.Text = node.InnerText;


            XmlNodeList nodes = _doc.SelectNodes("/lang/project[@id='" + ProjectName(project) + "']/dialogs/dialog[@id='" + form.Name + "']/ctrl");
            if (nodes == null)
                return;

            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Attributes == null)
                    continue;

                // Searching recursively lets an id match controls nested in panels; every match
                // gets the same text.
                Control[] ctrls = form.Controls.Find(nodes[i].Attributes["id"].Value, true);

                // A property attribute names the property to set through reflection; names that
                // the control's type lacks are skipped.
                if (nodes[i].Attributes["property"] != null)
                {
                    foreach (var ctrl in ctrls)
                    {
                        var pInfo = ctrl.GetType().GetProperty(nodes[i].Attributes["property"].Value);

                        if (pInfo != null)
                            pInfo.SetValue(ctrl, nodes[i].InnerText.Replace("\\n", "\n").Replace("\\r", "\r"), null);
                    }
                }
                else
                {
                    foreach (var ctrl in ctrls)
                        ctrl.Text = nodes[i].InnerText.Replace("\\n", "\n").Replace("\\r", "\r");
                }
            }
        }

        public void ApplyForForm(Form form)
        {
            ApplyForForm(Project.Aktualizator, form);
        }

        public void ApplyForControl(Project project, Control control)
        {
            // Same steps as ApplyForForm, under controls/control keyed by control.Name, with no
            // title lookup.
            XmlNodeList nodes = _doc.SelectNodes("/lang/project[@id='" + ProjectName(project) + "']/controls/control[@id='"+ control.Name +"']/ctrl");
            if (nodes == null)
                return;

            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Attributes == null)
                    continue;

                Control[] ctrls = control.Controls.Find(nodes[i].Attributes["id"].Value, true);

                if (nodes[i].Attributes["property"] != null)
                {
                    foreach (var ctrl in ctrls)
                    {
                        var pInfo = ctrl.GetType().GetProperty(nodes[i].Attributes["property"].Value);

                        if (pInfo != null)
                            pInfo.SetValue(ctrl, nodes[i].InnerText.Replace("\\n", "\n").Replace("\\r", "\r"), null);
                    }
                }
                else
                {
                    foreach (var ctrl in ctrls)
                        ctrl.Text = nodes[i].InnerText.Replace("\\n", "\n").Replace("\\r", "\r");
                }
            }
        }

        public void ApplyForControl(Control control)
        {
            ApplyForControl(Project.Aktualizator, control);
        }

        public string GetMsg(Project project, Form form, string id)
        {
            // When no entry exists, a Polish placeholder naming the form type and id is returned
            // instead of null, so callers always get text they can display.
            XmlNode node = _doc.SelectSingleNode("/lang/project[@id='" + ProjectName(project) + "']/dialogs/dialog[@id='" + form.GetType().Name + "']/msg[@id='" + id + "']");

            if(node != null)
                return node.InnerText.Replace("\\n", "\n").Replace("\\r", "\r");

            return "Brak wpisu w pliku języka. Form: " + form.GetType().Name + ", id: " + id;
        }

        public string GetMsg(Form form, string id)
        {
            return GetMsg(Project.Aktualizator, form, id);
        }

        public string GetMsg(Project project, Control control, string id)
        {
            XmlNode node = _doc.SelectSingleNode("/lang/project[@id='" + ProjectName(project) + "']/controls/control[@id='" + control.GetType().Name + "']/msg[@id='" + id + "']");

            if (node != null)
                return node.InnerText.Replace("\\n", "\n").Replace("\\r", "\r");

            return "Brak wpisu w pliku języka. Control: " + control.GetType().Name + ", id: " + id;
        }

        public string GetMsg(Control control, string id)
        {
            return GetMsg(Project.Aktualizator, control, id);
        }

        /// <summary>
        /// Dialog and Control use the same paths as the other overloads; Class adds a namespace
        /// level. Example: type Aktualizator.Foo with Typ.Class looks under namespace id
        /// "Aktualizator" and class id "Foo".
        /// </summary>
        public string GetMsg(Project project, Type type, Typ typ, string id)
        {
            XmlNode node = null;
            switch (typ)
            {
                case Typ.Dialog:
                    node = _doc.SelectSingleNode("/lang/project[@id='" + ProjectName(project) + "']/dialogs/dialog[@id='" + type.Name + "']/msg[@id='" + id + "']");
                    break;
                case Typ.Control:
                    node = _doc.SelectSingleNode("/lang/project[@id='" + ProjectName(project) + "']/controls/control[@id='" + type.Name + "']/msg[@id='" + id + "']");
                    break;
                case Typ.Class:
                    node = _doc.SelectSingleNode("/lang/project[@id='" + ProjectName(project) + "']/classes/namespace[@id='" + type.Namespace + "']/class[@id='" + type.Name + "']/msg[@id='" + id + "']");
                    break;
            }

            if (node != null)
                return node.InnerText.Replace("\\n", "\n").Replace("\\r", "\r");

            // The typ value is printed by its enum name, e.g. "Class".
            return "Brak wpisu w pliku języka. Type: " + type.FullName + ", typ: " + typ + ", id: " + id;
        }

        public string GetMsg(Type type, Typ typ, string id)
        {
            return GetMsg(Project.Aktualizator, type, typ, id);
        }
  }
}
