/*
 * Immutable record of a request to add a shared dimension attribute, identified only by its name.
 * It always reports a structural change, and ToString gives a readable log form of the request.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class AtrybutWymiaruWspolnego_Dodaj : IOperacja
   {
      private readonly string _nazwa;

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return true; } }
      public string TAG { get { return this.GetType().Name; } }

      public string Nazwa { get { return _nazwa; } }

      #endregion

      public AtrybutWymiaruWspolnego_Dodaj( string nazwa )
      {
         _nazwa = nazwa;
      }

      public override string ToString()
      {
         return string.Format( "AtrybutWymiaruWspolnego_Dodaj(nazwa={0})", _nazwa );
      }
   }
}
