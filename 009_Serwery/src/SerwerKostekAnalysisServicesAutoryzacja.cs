/*
 * Holds the OLAP authorization mode with an optional user name and password, used by
 * SerwerKostekAnalysisServices to decide on impersonation and to build connection strings.
 * Serialization writes the credentials only for taInnyUzytkownik, with the password passed through
 * Lib.Conv.ZakodujHaslo and restored with OdkodujHaslo. Porownaj treats two instances as equal
 * when mode, user and password all match.
 */
using System.Xml;

namespace Serwery
{
  public class SerwerKostekAnalysisServicesAutoryzacja : Lib.Serializer.IXmlSerializable
  {
    private TypAutoryzacjiOLAP _typAutoryzacji;
    
    private string _autoryzacjaUzytkownikOlap;
    
    private string _autoryzacjaHasloOlap;
    
    public TypAutoryzacjiOLAP TypAutoryzacji
    {
      get
      {
        return this._typAutoryzacji;
      }
      set
      {
        this._typAutoryzacji = value;
      }
    }

    public string AutoryzacjaUzytkownikOLAP
    {
      get
      {
        return this._autoryzacjaUzytkownikOlap;
      }
      set
      {
        this._autoryzacjaUzytkownikOlap = value;
      }
    }

    public string AutoryzacjaHasloOLAP
    {
      get
      {
        return this._autoryzacjaHasloOlap;
      }
      set
      {
        this._autoryzacjaHasloOlap = value;
      }
    }

    public SerwerKostekAnalysisServicesAutoryzacja(TypAutoryzacjiOLAP typAutoryzacji, string autoryzacjaUzytkownikOlap, string autoryzacjaHasloOlap)
    {
      this._typAutoryzacji = typAutoryzacji;
      this._autoryzacjaUzytkownikOlap = autoryzacjaUzytkownikOlap;
      this._autoryzacjaHasloOlap = autoryzacjaHasloOlap;
    }

    public void Serialize(Lib.Serializer.XmlSerializer doc, XmlNode node)
    {
      doc.CreateNode(node, "typAutoryzacji", this._typAutoryzacji);
      // For every other type the credentials are not stored, so prompted credentials last only for
      // the session.
      if (this._typAutoryzacji != TypAutoryzacjiOLAP.taInnyUzytkownik)
        return;
      doc.CreateNode(node, "autoryzacjaUzytkownikOLAP", this._autoryzacjaUzytkownikOlap);
      doc.CreateNode(node, "autoryzacjaHasloOLAP", Lib.Conv.ZakodujHaslo(this._autoryzacjaHasloOlap));
    }

    public static SerwerKostekAnalysisServicesAutoryzacja Deserialize(object parentObject, Lib.Serializer.XmlSerializer doc, XmlNode node)
    {
      if (doc == null || node == null)
        return null;
      // The type is stored by enum name; a value that is not a member name makes Enum.Parse throw.
      var typAutoryzacji = (TypAutoryzacjiOLAP) System.Enum.Parse(typeof(TypAutoryzacjiOLAP), doc.GetAsString(node, "typAutoryzacji"));
      var autorOLAP = (typAutoryzacji == TypAutoryzacjiOLAP.taInnyUzytkownik ? doc.GetAsString(node, "autoryzacjaUzytkownikOLAP") : null);
      var haslOLAP = (typAutoryzacji == TypAutoryzacjiOLAP.taInnyUzytkownik ? Lib.Conv.OdkodujHaslo(doc.GetAsString(node, "autoryzacjaHasloOLAP")) : null);
      SerwerKostekAnalysisServicesAutoryzacja autor = new SerwerKostekAnalysisServicesAutoryzacja(typAutoryzacji, autorOLAP, haslOLAP);
      return autor;
    }

    /// <summary>
    /// The argument must not be null; strings use ordinal equality, so two null users or passwords
    /// match.
    /// </summary>
    public bool Porownaj(SerwerKostekAnalysisServicesAutoryzacja autoryzacja)
    {
      bool typOk = this._typAutoryzacji == autoryzacja.TypAutoryzacji; 
      bool autUserOk = this._autoryzacjaUzytkownikOlap == autoryzacja.AutoryzacjaUzytkownikOLAP;
      bool autPwdOk = this._autoryzacjaHasloOlap == autoryzacja.AutoryzacjaHasloOLAP;
      return typOk && autUserOk && autPwdOk; 
    }
  }
}
