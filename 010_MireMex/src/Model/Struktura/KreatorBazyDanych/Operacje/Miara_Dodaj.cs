/*
 * Immutable request to add a measure with a name and value type. Unlike attribute additions it
 * reports no structural change, and ToString prints both fields.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class Miara_Dodaj : IOperacja
   {
      private readonly string _nazwa;
      private readonly TypWartosci _typ;

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      public string Nazwa { get { return _nazwa; } }
      public TypWartosci Typ { get { return _typ; } }

      #endregion

      public Miara_Dodaj(string nazwa, TypWartosci typ)
      {
         _nazwa = nazwa;
         _typ = typ;
      }

      public override string ToString()
      {
         // The type prints as its enum member name.
         return string.Format("Miara_Dodaj(nazwa={0}, typ={1})", _nazwa, _typ );
      }
   }
}
