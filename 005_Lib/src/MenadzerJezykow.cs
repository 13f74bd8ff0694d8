/*
 * Localizes Windows Forms dialogs, controls and message strings from XML language documents
 * embedded as resources. A lazily created singleton picks the language on first access. It uses
 * the Jezyk node of the user's configuration file if that file exists, and the installed UI
 * culture otherwise. SetLang loads the matching document into shared state that every later lookup
 * reads. ApplyForForm and ApplyForControl find entries by project file name and component Name,
 * then write Text or a named property. GetMsg builds an XPath from the project, type name and id
 * and returns the text, or a fallback string when no entry matches.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using Lib;
using Microsoft.Win32;

using Lib.Serializer;

namespace Lib
{
    public class MenadzerJezykow
    {
        /// <summary>
        /// Polish is the fallback wherever a language cannot be determined.
        /// </summary>
        public enum Lang
        {
            pl, de, en
        }

        /// <summary>
        /// The aliases share numeric values with earlier members, so ProgramBazowy, ProjektLib and
        /// MapViewer all equal Serwery. ProjectName therefore maps them to the same file name, and
        /// a switch cannot give an alias its own case.
        /// </summary>
        public enum Project
        {
            MireMex, Aktualizator, AktualizatorStarter, AktualizatorStarterLight, CubeProcessor, Registry, Serwery, Tools, ExcelConnector, Lib, Licencja,
            IxdavelArchitekt = MireMex, IxdavelRejestracja = Registry, Launcher_licencja = Licencja, ProgramBazowy = Serwery, ProjektLib = Serwery, MapViewer = Serwery
        }

        /// <summary>
        /// Message and Messages equal Class, so passing either to GetMsg selects the
        /// classes/namespace path.
        /// </summary>
        public enum Typ
        {
            Dialog, Control, Class, Message = Class, Messages = Class
        }

        /// <summary>
        /// Holds the currently loaded language document. SetLang replaces it, and all Apply and
        /// GetMsg calls read it.
        /// </summary>
        private XmlDocument _doc;
        private static MenadzerJezykow _instance;

        public static MenadzerJezykow Instance
        {
            // Creating the instance runs the constructor, which selects the language and loads the
            // document before any lookup can run.
            get { return _instance ?? (_instance = new MenadzerJezykow()); }
        }

        public static Lang InstallLanguage
        {
            get
            {
                try
                {
                    // A missing key, a missing value, unrecognized text or any exception thrown
                    // here all fall through to Polish.
                    var key = RegistryHelper.OpenLMSoftware(@"Microsoft\Office\Excel\Addins\IxdavelMireMex", false);

                    if (key != null)
                    {
                        var o = key.GetValue("InstallLanguage", null, RegistryValueOptions.None);
                        if (o != null)
                        {
                            // The comparison is trimmed and case-insensitive, so a value of " EN "
                            // yields English.
                            switch (o.ToString().ToLower().Trim())
                            {
                                case "pl":
                                    return Lang.pl;
                                case "en":
                                    return Lang.en;
                                case "de":
                                    return Lang.de;
                            }
                        }
                    }
                }
                catch
                {

                }

                return Lang.pl;
            }
        }

        private MenadzerJezykow()
        {

            if (!System.IO.File.Exists(Sciezki.UserData + "Ixdavel\\Configuration.xml"))
            {

                // For example, a German system gives "de", which becomes "DE" and selects German.
                // A French system gives "FR", which falls to default and selects Polish.
                switch (CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToUpper())
                {
                    case "DE":
                        SetLang(Lang.de);
                        break;
                    case "US":
                    case "EN":
                        SetLang(Lang.en);
                        break;
                    default:
                        SetLang(Lang.pl);
                        break;
                }
            }
            else
            {
                var xml = new XmlSerializer();
                try
                {
                    // If the file exists but cannot be loaded, xml becomes null and the language
                    // stays Polish.
                    xml.Load(Sciezki.UserData + "Ixdavel\\Configuration.xml");
                }
                catch
                {
                    xml = null;
                }

                var lang = Lang.pl;
                if (xml != null)
                {
                    var node = xml.SelectSingleNode("/KonfiguracjaIxdavelArchitekt/Consts/Jezyk");
                    if (node != null)
                    {
                        // The text is lowercased but not trimmed, so "En" selects English while "
                        // en" with a leading space falls to Polish. A missing node also leaves
                        // Polish.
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
            // Each call builds a fresh document. Forms and controls already localized keep their
            // old text until ApplyForForm or ApplyForControl runs again.
            _doc = new XmlDocument();

            switch (lang)
            {
                case Lang.pl:
                    _doc.LoadXml(Lib.Properties.Resources.lang_pl);
                    break;
                case Lang.de:
                    _doc.LoadXml(Lib.Properties.Resources.lang_de);
                    break;
                case Lang.en:
                    _doc.LoadXml(Lib.Properties.Resources.lang_en);
                    break;
            }
        }

        /// <summary>
        /// The returned name must match the id attribute of a project element in the language
        /// document.
        /// </summary>
        private string ProjectName(Project project)
        {
            switch (project)
            {
                case Project.Aktualizator:
                    return "Aktualizator.dll";
                case Project.AktualizatorStarter:
                    return "AktualizatorStarter.exe";
                case Project.AktualizatorStarterLight:
                    return "AktualizatorStarterLight.exe";
                case Project.CubeProcessor:
                    return "CubeProcessor.exe";
                case Project.Registry:
                    return "Registry.exe";
                case Project.Serwery:
                    return "Serwery.dll";
                case Project.Tools:
                    return "Tools.exe";
                case Project.ExcelConnector:
                    return "ExcelConnector.dll";
                case Project.Lib:
                    return "Lib.dll";
                case Project.Licencja:
                    return "Licencja.dll";
                default:
                    // MireMex and any value without its own case map to this name.
                    return "MireMex.dll";
            }
        }

        public void ApplyForForm(Project project, Form form)
        {
            // The dialog is keyed by form.Name, the design-time name. GetMsg keys dialogs by the
            // form's type name instead. A missing title leaves the form's caption unchanged.
            var title = _doc.SelectSingleNode("/lang/project[@id='" + ProjectName(project) + "']/dialogs/dialog[@id='" + form.Name + "']/title");
            if (title != null)
                form.Text = title.InnerText;

            var controls = _doc.SelectNodes("/lang/project[@id='" + ProjectName(project) + "']/dialogs/dialog[@id='" + form.Name + "']/ctrl");
            if (controls == null)
                return;

            // Each ctrl entry is applied on its own, so a later entry with the same id overwrites
            // an earlier one.
            for (var i = 0; i < controls.Count; i++)
            {
                if (controls[i].Attributes == null)
                    continue;

                // Find searches all nested child controls, so a control inside a panel or tab page
                // still matches. Every match is updated, and no match means the entry does
                // nothing.
                var c = form.Controls.Find(controls[i].Attributes["id"].Value, true);
                if (controls[i].Attributes["property"] != null)
                {
                    foreach (var ctrl in c)
                    {
                        // The property is found by name through reflection. If the control type
                        // has no such public property, that control is skipped. The value written
                        // is a string.
                        var info = ctrl.GetType().GetProperty(controls[i].Attributes["property"].Value);
                        if (info != null)
                            info.SetValue(ctrl, controls[i].InnerText.Replace("\\n", "\n").Replace("\\r", "\r").Replace("\r\n", Environment.NewLine), null);
                    }
                }
                else
                {
                    foreach (var ctrl in c)
                    {
                        // Escape sequences in the XML become real line breaks. For example, the
                        // stored text a\r\nb becomes a, carriage return, line feed, b, and that
                        // pair is then replaced with Environment.NewLine.
                        ctrl.Text = controls[i].InnerText.Replace("\\n", "\n").Replace("\\r", "\r").Replace("\r\n", Environment.NewLine);
                    }
                }
            }
        }
        /// <summary>
        /// Overloads without a project argument always use MireMex.
        /// </summary>
        public void ApplyForForm(Form form)
        {
            ApplyForForm(Project.MireMex, form);
        }

        public void ApplyForControl(Project project, Control control)
        {
            // Controls are looked up under controls/control by control.Name, and only descendants
            // of that control are searched. Unlike ApplyForForm, there is no title entry.
            var controls = _doc.SelectNodes("/lang/project[@id='" + ProjectName(project) + "']/controls/control[@id='" + control.Name + "']/ctrl");
            if (controls == null)
                return;

            for (var i = 0; i < controls.Count; i++)
            {
                if (controls[i].Attributes == null)
                    continue;

                var c = control.Controls.Find(controls[i].Attributes["id"].Value, true);
                if (controls[i].Attributes["property"] != null)
                {
                    foreach (var ctrl in c)
                    {
                        var info = ctrl.GetType().GetProperty(controls[i].Attributes["property"].Value);
                        if (info != null)
                            info.SetValue(ctrl, controls[i].InnerText.Replace("\\n", "\n").Replace("\\r", "\r").Replace("\r\n", Environment.NewLine), null);
                    }
                }
                else
                {
                    foreach (var ctrl in c)
                    {
                        ctrl.Text = controls[i].InnerText.Replace("\\n", "\n").Replace("\\r", "\r").Replace("\r\n", Environment.NewLine);
                    }
                }
            }
        }
        /// <summary>
        /// Like the other overloads without a project, this one uses MireMex.
        /// </summary>
        public void ApplyForControl(Control control)
        {
            ApplyForControl(Project.MireMex, control);
        }

        public string GetMsg(Project project, Form form, string id)
        {
            // The dialog is keyed by the form's runtime type name. A subclass of a form therefore
            // needs its own entry.
            string xpath = "/lang/project[@id='" + ProjectName(project) + "']/dialogs/dialog[@id='" + form.GetType().Name + "']/msg[@id='" + id + "']";
            XmlNode node = _doc.SelectSingleNode(xpath);
            // A missing entry returns a Polish notice that includes the XPath instead of null.
            // Callers always get a string, and the text shows exactly which path needs adding.
            return node != null ?
                node.InnerText.Replace("\\n", "\n").Replace("\\r", "\r").Replace("\r\n", Environment.NewLine) :
                "Brak wpisu w pliku języka. XPath: " + xpath;
        }
        public string GetMsg(Form form, string id)
        {
            return GetMsg(Project.MireMex, form, id);
        }

        public string GetMsg(Project project, Control control, string id)
        {
            // The control is keyed by its runtime type name, not its Name property as in
            // ApplyForControl.
            string xpath = "/lang/project[@id='" + ProjectName(project) + "']/controls/control[@id='" + control.GetType().Name + "']/msg[@id='" + id + "']";
            XmlNode node = _doc.SelectSingleNode(xpath);
            return node != null ?
                node.InnerText.Replace("\\n", "\n").Replace("\\r", "\r").Replace("\r\n", Environment.NewLine) :
                "Brak wpisu w pliku języka. XPath: " + xpath;
        }
        public string GetMsg(Control control, string id)
        {
            return GetMsg(Project.MireMex, control, id);
        }

        public string GetMsg(Project project, Type type, Typ typ, string id)
        {
            var xpath = "";
            // Typ has only three distinct values, so one of these cases always sets xpath.
            switch (typ)
            {
                case Typ.Dialog:
                    xpath = "/lang/project[@id='" + ProjectName(project) + "']/dialogs/dialog[@id='" + type.Name + "']/msg[@id='" + id + "']";
                    break;
                case Typ.Control:
                    xpath = "/lang/project[@id='" + ProjectName(project) + "']/controls/control[@id='" + type.Name + "']/msg[@id='" + id + "']";
                    break;
                case Typ.Class:
                    // Class messages are nested under both the namespace and the simple name of
                    // the type. For example, a type Lib.Foo resolves to namespace Lib, then class
                    // Foo.
                    xpath = "/lang/project[@id='" + ProjectName(project) + "']/classes/namespace[@id='" + type.Namespace + "']/class[@id='" + type.Name + "']/msg[@id='" + id + "']";
                    break;
            }
            XmlNode node = _doc.SelectSingleNode(xpath);
            return node != null ? 
                node.InnerText.Replace("\\n", "\n").Replace("\\r", "\r").Replace("\r\n", Environment.NewLine) : 
                "Brak wpisu w pliku języka. XPath: " + xpath;
        }
        public string GetMsg(Type type, Typ typ, string id)
        {
            return GetMsg(Project.MireMex, type, typ, id);
        }

        /// <summary>
        /// Each factory returns a new object bound to the given type. Overloads without a project
        /// pass only the type to the constructor.
        /// </summary>
        public static IManagerJezykow ForClass(Type type)
        {
            return new MenadzerJezykowForClass(type);
        }
        public static IManagerJezykow ForClass(Project project, Type type)
        {
            return new MenadzerJezykowForClass(project, type);
        }

        public static IManagerJezykow ForDialog(Type type)
        {
            return new MenadzerJezykowForDialog(type);
        }
        public static IManagerJezykow ForDialog(Project project, Type type)
        {
            return new MenadzerJezykowForDialog(project, type);
        }

        public static IManagerJezykow ForControl(Type type)
        {
            return new MenadzerJezykowForControl(type);
        }
        public static IManagerJezykow ForControl(Project project, Type type)
        {
            return new MenadzerJezykowForControl(project, type);
        }
    }
}
