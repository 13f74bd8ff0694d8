/*
 * Keeps one shared license object in memory. On first access it loads the object from license.xa
 * under the install path, or else from the Ixdavel folder under user data. Save writes the object
 * back, trying the install path first and falling back to the user-data folder, which it creates
 * when needed. Failures show localized message boxes instead of throwing. Encode and Decode are a
 * reversible byte transform over Base64 text.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Licencja
{
    public class MenadzerLicencji
    {
        static private MenadzerLicencji _instance;
        static private readonly Lib.IManagerJezykow Lang = Lib.MenadzerJezykow.ForClass(Lib.MenadzerJezykow.Project.Launcher_licencja, typeof(MenadzerLicencji));

        static public MenadzerLicencji Instance
        {
            // The instance is created on first access, and the constructor's file lookup runs at
            // that moment.
            get { return _instance ?? (_instance = new MenadzerLicencji()); }
        }

        private Licencja _licencja;

        public Licencja Licencja
        {
            get { return _licencja; }
            set { _licencja = value; }
        }

        private MenadzerLicencji()
        {
            _licencja = new Licencja();

            // The install-path file wins when both files exist. When neither exists, the default
            // Licencja created above is kept.
            if (File.Exists(Lib.Sciezki.InstallPath + "license.xa")) Load(Lib.Sciezki.InstallPath + "license.xa");
            else if (File.Exists(Lib.Sciezki.UserData + @"Ixdavel\license.xa")) Load(Lib.Sciezki.UserData + @"Ixdavel\license.xa");
        }

        public void Load(string filePath)
        {
            try
            {
                string xml = File.ReadAllText(filePath);
                // The field is replaced only when both reading and parsing succeed. On any
                // exception the earlier object is kept and the user sees an error box.
                _licencja = Licencja.Deserialize(xml);
            }
            catch
            {
                MessageBox.Show(Lang.GetMsg("WystapilBlad"), Lang.GetMsg("Blad"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void Save()
        {
            bool ok = true;

            if (Directory.Exists(Lib.Sciezki.InstallPath))
            {
                try
                {
                    File.WriteAllText(Lib.Sciezki.InstallPath + "license.xa", _licencja.Serialize());
                }
                catch
                {
                    ok = false;
                }
            }

            // A failed install-path write falls through to the user-data copy.
            if (ok) return;

            if (!Directory.Exists(Lib.Sciezki.UserData + @"Ixdavel\"))
            {
                try
                {
                    Directory.CreateDirectory(Lib.Sciezki.UserData + @"Ixdavel\");
                }
                catch
                {
                    MessageBox.Show(Lang.GetMsg("WystapilBladKatalog", Lib.Sciezki.UserData), Lang.GetMsg("Blad"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            try
            {
                File.WriteAllText(Lib.Sciezki.UserData + @"Ixdavel\license.xa", _licencja.Serialize());
            }
            catch
            {
                MessageBox.Show(Lang.GetMsg("WystapilBladPlik", Lib.Sciezki.UserData), Lang.GetMsg("Blad"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        static public string Encode(string str)
        {
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(str);
            // XOR with one fixed byte is its own inverse, so Decode undoes this step. Base64 keeps
            // the result printable.
            for (int i = 0; i < byteArray.Length; i++) { byteArray[i] = (byte)(byteArray[i] ^ 76); }
            return Convert.ToBase64String(byteArray);
        }

        static public string Decode(string str)
        {
            // Throws FormatException when the text is not valid Base64.
            byte[] charArray = Convert.FromBase64String(str);
            for (int i = 0; i < charArray.Length; i++) { charArray[i] = (byte)((byte)charArray[i] ^ 76); }
            return System.Text.Encoding.UTF8.GetString(charArray);
        }
    }
}
