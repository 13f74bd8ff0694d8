/*
 * Wraps an existing AtrybutWymiaru object for import as a shared attribute. It reports no
 * structural change, and its log text shows only the attribute's name.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class Importuj_AtrybutWymiaruWspolny : IOperacja
   {
      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      private readonly AtrybutWymiaru _atrybutWymiaru;
      public AtrybutWymiaru AtrybutWymiaru { get { return _atrybutWymiaru; } }

      #endregion

      public Importuj_AtrybutWymiaruWspolny( AtrybutWymiaru atrybutWymiaru )
      {
         _atrybutWymiaru = atrybutWymiaru;
      }

      public override string ToString()
      {
         // This dereferences the wrapped attribute, so the constructor must have received a
         // non-null argument.
         return string.Format( "Importuj_AtrybutWymiaruWspolny(nazwa={0})", _atrybutWymiaru.Nazwa );
      }
   }


}
