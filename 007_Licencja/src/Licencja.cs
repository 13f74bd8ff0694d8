using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace Licencja
{
    [Serializable]
    public class LicenseKey
    {
        public bool Poprawny { get; set; }
        public Rodzaj RodzajLicencji { get; set; }
        public int? DlugoscLicencji { get; set; }

        public bool Trial
        {
            get
            {
                return (DlugoscLicencji != null && DlugoscLicencji > 0);
            }
        }

        public LicenseKey(string key)
        {
            Poprawny = false;
            RodzajLicencji = Rodzaj.XAP;
            DlugoscLicencji = 0;

            Regex regex = new Regex("([A-Z0-9]{4})-([A-Z0-9]{4})-([A-Z0-9]{4})-([A-Z0-9]{4})");
            Match match = regex.Match(key);
            if (match.Success)
            {
                string prefix = match.Groups[1].Value;
                string zest = match.Groups[2].Value;
                string suffix = match.Groups[3].Value;
                string check = match.Groups[4].Value;

                int rodzajLic = this.MD5(prefix).ToUpper().IndexOf(zest, StringComparison.Ordinal) - 8;
                int dlugoscLic = this.MD5(zest).ToUpper().IndexOf(suffix, StringComparison.Ordinal);
                if (rodzajLic >= 0 && rodzajLic <= 3 && (dlugoscLic == 4 || dlugoscLic == 8 || dlugoscLic == 12 || dlugoscLic == 16 || dlugoscLic == 20 || dlugoscLic == 5 || dlugoscLic == 9 || dlugoscLic == 13 || dlugoscLic == 17 || dlugoscLic == 21 || dlugoscLic == 22) && check == this.MD5(suffix).Substring(8, 4).ToUpper())
                {
                    switch (dlugoscLic)
                    {
                        case 8:
                            DlugoscLicencji = 60;
                            break;
                        case 12:
                            DlugoscLicencji = 90;
                            break;
                        case 16:
                            DlugoscLicencji = 180;
                            break;
                        case 20:
                            DlugoscLicencji = 360;
                            break;
                        case 5:
                            DlugoscLicencji = 1;
                            break;
                        case 9:
                            DlugoscLicencji = 3;
                            break;
                        case 13:
                            DlugoscLicencji = 7;
                            break;
                        case 17:
                            DlugoscLicencji = 14;
                            break;
                        case 21:
                            DlugoscLicencji = 21;
                            break;
                        case 22:
                            DlugoscLicencji = 30;
                            break;
                        default:
                            DlugoscLicencji = null;
                            break;
                    }
                    RodzajLicencji = (Rodzaj)rodzajLic;
                    Poprawny = true;
                }
            }
        }


        private string MD5(string input)
        {
            MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();
            byte[] bs = System.Text.Encoding.UTF8.GetBytes(input);
            bs = x.ComputeHash(bs);
            StringBuilder s = new StringBuilder();
            foreach (byte b in bs) s.Append(b.ToString("x2").ToLower());
            return s.ToString();
        }

    }

    [Serializable]
    public class Licencja
    {
        private static readonly Lib.IManagerJezykow Lang = Lib.MenadzerJezykow.ForClass(Lib.MenadzerJezykow.Project.IxdavelArchitekt, typeof(Licencja));     

        private bool _programZarejestrowany;
        private Rodzaj _rodzajLicencji;
        private string _nazwaLicencji;
        private string _wlascicielLicencji;
        private string _kluczRejestracyjny;
        private DateTime _licencjaDoDnia;
        private readonly List<Uprawnienia> _listaUprawnien;

        public bool FeatureArchitektModeli { get { return _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureAsystentImportu { get { return _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureZapiszDane { get { return (_rodzajLicencji == Rodzaj.XAP) || _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeaturePobierzDane { get { return (_rodzajLicencji == Rodzaj.XAP) || _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureAktualizujKostkiLokalne { get { return (_rodzajLicencji == Rodzaj.XAP) || _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureAktualizujKostkiAS { get { return (_rodzajLicencji == Rodzaj.XAP) || _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureWstawRaportTabeliPrzestawnej { get { return (_rodzajLicencji == Rodzaj.XAP) || _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureZamienTabeleNaRaport { get { return (_rodzajLicencji == Rodzaj.XAP) || _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureZamienTabeleNaRaportZMIARA { get { return _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureZamienTabeleNaPlan { get { return _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeaturePublikuj { get { return _rodzajLicencji == Rodzaj.XAP || _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }

        public bool FeatureUtworzNowySerweryDanychMsAccess { get { return _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureUtworzNowySerweryDanychMsSQL { get { return _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureDodajPrzegladajSerweryDanychMsAccess { get { return _rodzajLicencji == Rodzaj.XAP || _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureDodajPrzegladajSerweryDanychMsSQL { get { return _rodzajLicencji == Rodzaj.XAP || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }

        public bool FeatureSerweryKostekLocalCube { get { return (_rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE) && !Excel2013AndAbove; } }
        public bool FeatureSerweryKostekAnalysisServices { get { return _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureZrodlaDanychMsAccess { get { return _rodzajLicencji == Rodzaj.XAP || _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureZrodlaDanychMsSQL { get { return _rodzajLicencji == Rodzaj.XAP || _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureZrodlaKostekLocalCube { get { return (_rodzajLicencji == Rodzaj.XAP ||_rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE) && !Excel2013AndAbove; } }
        public bool FeatureZrodlaKostekAnalysisServices { get { return _rodzajLicencji == Rodzaj.XAP || _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureZrodlaModel { get { return _rodzajLicencji == Rodzaj.XAP ||_rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }

        public bool FeatureFunkcjaZMIARA { get { return _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureKonsollidacja { get { return _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureWyczyscBufor { get { return _rodzajLicencji == Rodzaj.XAP || _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureWyczyscBuforExcela { get { return _rodzajLicencji == Rodzaj.XAP || _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }
        public bool FeatureWyczyscBuforSchematowKostek { get { return _rodzajLicencji == Rodzaj.XASB || _rodzajLicencji == Rodzaj.XAB || _rodzajLicencji == Rodzaj.XAE; } }


        public bool ProgramZarejestrowany
        {
            get{ return _programZarejestrowany; }
            set{ _programZarejestrowany = value; }
        }
        public Rodzaj RodzajLicencji
        {
            get { return _rodzajLicencji; }
            set { _rodzajLicencji = value; }
        }
        public string NazwaLicencji
        {
            get { return _nazwaLicencji; }
            set { _nazwaLicencji = value; }
        }
        public string WlascicielLicencji
        {
            get { return _wlascicielLicencji; }
            set { _wlascicielLicencji = value; }
        }
        public string KluczRejestracyjny
        {
            get { return _kluczRejestracyjny; }
            set
            {
                _kluczRejestracyjny = value;
            }
        }

        public string HashKluczaRejestracyjnego
        {
            get
            {
                return _kluczRejestracyjny != null && _kluczRejestracyjny.Length > 10 ? _kluczRejestracyjny.Substring(10) : null;
            }
        }

        public DateTime LicencjaDoDnia
        {
            get { return _licencjaDoDnia; }
            set { _licencjaDoDnia = value; }
        }
        public List<Uprawnienia> ListaUprawnien
        {
            get { return _listaUprawnien; }
        }

        public bool Excel2013AndAbove { get; set; }

        public int IloscDniLicencji
        {
            get
            {
                var lk = KluczRejestracyjny.Split('-');
                if (lk.Length == 4)
                {
                    switch(MD5(lk[1]).ToUpper().IndexOf(lk[2]))
                    {
                        case 4:
                            return int.MaxValue;
                        case 8:
                            return 60;
                        case 12:
                            return 90;
                        case 16:
                            return 180;
                        case 20:
                            return 360;
                        case 5:
                            return 1;
                        case 9:
                            return 3;
                        case 13:
                            return 7;
                        case 17:
                            return 14;
                        case 21:
                            return 21;
                        case 22:
                            return 30;
                    }
                    
                }
                return 60;
            }
        }

        public Licencja()
        {
            _programZarejestrowany = false;
            _rodzajLicencji = Rodzaj.XASB;
            _nazwaLicencji = "Ixdavel Architekt Trial";
            _wlascicielLicencji = "";
            _kluczRejestracyjny = "";
            _licencjaDoDnia = DateTime.MinValue;
            _listaUprawnien = new List<Uprawnienia>();
        }

        public Licencja(bool  programZarejestrowany, Rodzaj rodzajLicencji, string nazwaLicencji, string wlascicielLicencji, string kluczRejestracyjny, DateTime licencjaDoDnia)
        {
            _programZarejestrowany = programZarejestrowany;
            _rodzajLicencji = rodzajLicencji;
            _nazwaLicencji = nazwaLicencji;
            _wlascicielLicencji = wlascicielLicencji;
            _kluczRejestracyjny = kluczRejestracyjny;
            _licencjaDoDnia = licencjaDoDnia;
            _listaUprawnien = new List<Uprawnienia>();
        }

        public string HashKomputera()
        {
            return null;
        }
        public bool NowyKluczRejestracyjny(string key)
        {
            // sprawdzanie poprawności
            LicenseKey LK = new LicenseKey(key);
            if (LK.Poprawny)
            {
                ProgramZarejestrowany = true;
                LicencjaDoDnia = ((LK.DlugoscLicencji != null && LK.DlugoscLicencji > 0) ? DateTime.Now.AddDays(LK.DlugoscLicencji.Value) : DateTime.MinValue);
                WlascicielLicencji = Lang.GetMsg("UzytkownikIxdavelArchitekt") + (LicencjaDoDnia == DateTime.MinValue ? "" : " Trial");
                ListaUprawnien.Clear();
                KluczRejestracyjny = key;
                RodzajLicencji = LK.RodzajLicencji;
                switch (RodzajLicencji)
                {
                    case Rodzaj.XAP:
                        NazwaLicencji = Lang.GetMsg("RodzajLicencjiXAP");
                        break;
                    case Rodzaj.XASB:
                        NazwaLicencji = Lang.GetMsg("RodzajLicencjiXASB");
                        break;
                    case Rodzaj.XAB:
                        NazwaLicencji = Lang.GetMsg("RodzajLicencjiXAB");
                        break;
                    case Rodzaj.XAE:
                        NazwaLicencji = Lang.GetMsg("RodzajLicencjiXAE");
                        break;
                }
                return true;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(Lang.GetMsg("NieprawidlowyKluczRejestracyjny"));
                return false;
            }
        }


        public static string MD5(string input)
        {
            MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();
            byte[] bs = System.Text.Encoding.UTF8.GetBytes(input);
            bs = x.ComputeHash(bs);
            StringBuilder s = new StringBuilder();
            foreach (byte b in bs) s.Append(b.ToString("x2").ToLower());
            return s.ToString();
        }

        public string Serialize()
        {
            // tablica klucza
            byte[] klucz = new byte[]{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

            // changing byte to hex
            char[] chars = new char[]{ '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };

            Lib.Serializer.XmlSerializer xs = new Lib.Serializer.XmlSerializer();
            Serialize(xs, null);

            string result = "";
            char[] chs = xs.OuterXml.ToCharArray();
            for (int i = 0; i < chs.Length; i++)
            {
                byte b = (byte)((byte)chs[i] ^ klucz[(i / 20)]);
                result += chars[b/16];
                result += chars[b%16];
            }
            return result;
        }

        public void Serialize(Lib.Serializer.XmlSerializer doc, XmlNode node)
        {
            XmlNode nd = doc.CreateNode(node, "licencja");
            doc.CreateNode(nd, "programZarejestrowany", _programZarejestrowany);
            doc.CreateNode(nd, "rodzajLicencji", (int)_rodzajLicencji);
            doc.CreateNode(nd, "nazwaLicencji", _nazwaLicencji);
            doc.CreateNode(nd, "wlascicielLicencji", _wlascicielLicencji);
            doc.CreateNode(nd, "kluczRejestracyjny", _kluczRejestracyjny);
            doc.CreateNode(nd, "licencjaDoDnia", _licencjaDoDnia.ToString("yyyy-MM-dd"));
            doc.CreateNode(nd, "listaUprawnien", _listaUprawnien);
        }

        public static Licencja Deserialize(string content)
        {
            // tablica klucza
            byte[] klucz = new byte[]{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

            Dictionary<char, int> values = new Dictionary<char, int>();
            values.Add('0', 0);
            values.Add('1', 1);
            values.Add('2', 2);
            values.Add('3', 3);
            values.Add('4', 4);
            values.Add('5', 5);
            values.Add('6', 6);
            values.Add('7', 7);
            values.Add('8', 8);
            values.Add('9', 9);
            values.Add('A', 10);
            values.Add('B', 11);
            values.Add('C', 12);
            values.Add('D', 13);
            values.Add('E', 14);
            values.Add('F', 15);

            char[] cs = new char[content.Length/2];
            for (int i = 0; i < cs.Length; i++)
            {
                cs[i] = (char)(16*values[content[i*2]] + values[content[i*2+1]]);
                cs[i] = (char)((byte)cs[i] ^ klucz[(i/20)]);
            }
            Lib.Serializer.XmlSerializer doc = new Lib.Serializer.XmlSerializer();
            doc.LoadXml(System.Text.Encoding.ASCII.GetString(System.Text.Encoding.ASCII.GetBytes(cs)).Replace('|', 'ż'));
            XmlNode node = doc.ChildNodes[0];
            return Deserialize(doc, node);
        }

        public static Licencja Deserialize(Lib.Serializer.XmlSerializer doc, XmlNode node)
        {
            Licencja licencja = new Licencja(
                    doc.GetAsBool(node, "programZarejestrowany"),
                    (Rodzaj)doc.GetAsInt(node, "rodzajLicencji"),
                    doc.GetAsString(node, "nazwaLicencji"),
                    doc.GetAsString(node, "wlascicielLicencji"),
                    doc.GetAsString(node, "kluczRejestracyjny"),
                    Convert.ToDateTime(doc.GetAsString(node, "licencjaDoDnia")));

            foreach (XmlNode nd in doc.GetChild(node, "listaUprawnien").ChildNodes)
                licencja.ListaUprawnien.Add((Uprawnienia)doc.GetAsInt(nd, "item"));
            return licencja;
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            result.AppendLine("Dane licencji:");
            result.AppendLine(" ProgramZarejestrowany = " + _programZarejestrowany);
            result.AppendLine(" RodzajLicencji = " + _rodzajLicencji);
            result.AppendLine(" NazwaLicencji = " + _nazwaLicencji);
            result.AppendLine(" WlascicielLicencji = " + _wlascicielLicencji);
            result.AppendLine(" KluczRejestracyjny = " + _kluczRejestracyjny);
            result.AppendLine(" LicencjaDoDnia = " + _licencjaDoDnia.ToShortDateString());
            result.AppendLine();
            return result.ToString();
        }
    }

    public enum Rodzaj
    {
        XAP,
        XASB,
        XAB,
        XAE
    }

    public enum Uprawnienia
    {
        uUprawnienie1 = 1,
        uUprawnienie2 = 2,
        uUprawnienie3 = 3
    }
}
