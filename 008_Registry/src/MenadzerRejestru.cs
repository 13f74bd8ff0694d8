/*
 * Records, in the binary value Hash3 under the VXBEAL key of local-machine software, a list of
 * registration keys already activated on this computer, and refuses one that is on the list. The
 * list is a BinaryFormatter-serialized List<string>. CzyKluczBylUzywany reads it, checks the
 * current licence's registration key against it, then appends that key and writes the list back.
 * When a key is found again, ZapiszWartoscRejestru blanks the AppKey string under the add-in's
 * Aktualizator subkey.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;
using Lib;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Licencja;

namespace Registry
{
    class MenadzerRejestru
    {
        static IManagerJezykow Lang = MenadzerJezykow.ForClass(MenadzerJezykow.Project.Registry, typeof(MenadzerRejestru));

        /// <summary>
        /// metoda za³atwia ci¹g podstawiania kolejnych kluczy w celu pilnowania dop³ywów i sprawdza, czy klucz ju¿ by³ wykorzystany
        /// </summary>
        /// <returns>czy u¿yty klucz jest nieprawid³owy - czy mo¿na jeszcze u¿yæ</returns>
        public static bool CzyKluczBylUzywany(string klucz)
        {
            // A missing VXBEAL key or a missing Hash3 value is reported as "used" (true), so the
            // caller stops activation instead of recording anything.
            RegistryKey vxbealKey = RegistryHelper.OpenLMSoftware(@"VXBEAL", true);
            if (vxbealKey == null)
            {
                MessageBox.Show(Lang.GetMsg("BladDostepuPodczasAktywacji"));
                return true;
            }
            List<string> lista = new List<string>();

            object o = vxbealKey.GetValue("Hash3");
            if (o == null)
            {
                MessageBox.Show(Lang.GetMsg("BladDostepuPodczasAktywacji"));
                vxbealKey.Close();
                return true;
            }

            // The stored value is compared as text with an MD5 of the computer name between two
            // fixed markers. Only when they differ is it deserialized as the list; when they
            // match, the list starts empty and Hash3 is overwritten with a one-item list.
            string hash3 = Licencja.Licencja.MD5("MD5HASH" + SystemInformation.ComputerName + "MD5HASH");
            if (o.ToString() != hash3)
            {
                using (MemoryStream memStream = new MemoryStream((byte[])o))
                {
                    BinaryFormatter binFormatter = new BinaryFormatter();
                    lista = (List<string>)binFormatter.Deserialize(memStream);
                }

                // A repeat shows a message, blanks the add-in's stored AppKey, and returns true
                // before anything is written back.
                if (lista.Contains(MenadzerLicencji.Instance.Licencja.KluczRejestracyjny))
                {
                    MessageBox.Show(Lang.GetMsg("KluczBylJuzWykorzystywany"));
                    vxbealKey.Close();
                    ZapiszWartoscRejestru("Aktualizator", "AppKey", "");
                    return true;
                }
            }

            // Example: stored list {A} and current key B gives {A, B} written to Hash3, and false
            // returned.
            lista.Add(MenadzerLicencji.Instance.Licencja.KluczRejestracyjny);
            using (MemoryStream memStream = new MemoryStream())
            {
                BinaryFormatter binFormatter = new BinaryFormatter();
                binFormatter.Serialize(memStream, lista);

                byte[] binData = memStream.ToArray();

                vxbealKey.SetValue("Hash3", binData, RegistryValueKind.Binary);
            }

            vxbealKey.Close();

            return false;
        }

        /// <summary>
        /// Prywatna metoda w celu skorzystania z klucza aplikacji Menadzera Rejestru
        /// </summary>
        private static void ZapiszWartoscRejestru(string subKey, string key, string value)
        {
            // A non-empty subKey is joined with a backslash, so "Aktualizator" targets
            // IxdavelMireMex\Aktualizator, while an empty one writes to IxdavelMireMex itself. If
            // the key cannot be opened the write is skipped without a message, and errors from
            // SetValue are shown to the user.
            if (subKey != "")
                subKey = @"\" + subKey;
            RegistryKey office = RegistryHelper.OpenLMSoftware(@"Microsoft\Office\Excel\Addins\IxdavelMireMex" + subKey, true);
            if (office == null)
                return;
            try
            {
                office.SetValue(key, value, RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Lang.GetMsg("ZapiszWartoscRejestru", ex));
            }
        }
    }
}
