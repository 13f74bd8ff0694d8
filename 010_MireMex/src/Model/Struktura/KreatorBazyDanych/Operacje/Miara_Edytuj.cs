/*
 * Immutable record of a measure edit, holding the old and new name and the old and new value type.
 * Unlike AtrybutWymiaru_Edytuj, it never reports a structural change, even when the two types
 * differ.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class Miara_Edytuj : IOperacja
   {
      private readonly string _nazwaPoprzednia;
      private readonly string _nazwaNowa;
      private readonly TypWartosci _typPoprzedni;
      private readonly TypWartosci _typNowy;

      #region ITransformacje Members

      /// <summary>
      /// Constant false regardless of the type pair, so a caller reading this flag alone treats a
      /// type change the same as a rename.
      /// </summary>
      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      public string NazwaPoprzednia { get { return _nazwaPoprzednia; } }
      public string NazwaNowa { get { return _nazwaNowa; } }
      public TypWartosci TypPoprzedni { get { return _typPoprzedni; } }
      public TypWartosci TypNowy { get { return _typNowy; } }

      #endregion

      public Miara_Edytuj(string nazwaPoprzednia, string nazwaNowa, TypWartosci typPoprzedni, TypWartosci typNowy)
      {
         _nazwaPoprzednia = nazwaPoprzednia;
         _nazwaNowa = nazwaNowa;
         _typPoprzedni = typPoprzedni;
         _typNowy = typNowy;
      }

      public override string ToString()
      {
         return string.Format("Miara_Edytuj(nazwaPoprzednia={0}, nazwaNowa={1}, typPoprzedni={2}, typNowy={3})", _nazwaPoprzednia, _nazwaNowa, _typPoprzedni, _typNowy );
      }
   }
}
