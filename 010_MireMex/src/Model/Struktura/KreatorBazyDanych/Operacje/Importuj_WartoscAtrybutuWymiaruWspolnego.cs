/*
 * Carries one value to import into a shared attribute, given as a path of SkladnikHierarchii items
 * plus a sort number. It reports no structural change and mirrors WartoscAtrybutuWymiaru_Dodaj
 * field for field.
 */
using System.Collections.Generic;

namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class Importuj_WartoscAtrybutuWymiaruWspolnego : IOperacja
   {
      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      private readonly List<SkladnikHierarchii> _listaSkladnikowHierarchii;
      public List<SkladnikHierarchii> ListaSkladnikowHierarchii { get { return _listaSkladnikowHierarchii; } }

      private readonly int _sort;
      public int Sort { get { return _sort; } }

      public Importuj_WartoscAtrybutuWymiaruWspolnego( List<SkladnikHierarchii> listaSkladnikowHierarchii, int sort )
      {
         _listaSkladnikowHierarchii = listaSkladnikowHierarchii;
         _sort = sort;
      }

      /// <summary>
      /// Without a sort value, Sort becomes int.MinValue, which ToString prints as sort =
      /// -2147483648.
      /// </summary>
      public Importuj_WartoscAtrybutuWymiaruWspolnego( List<SkladnikHierarchii> listaSkladnikowHierarchii )
         : this( listaSkladnikowHierarchii, int.MinValue )
      {
      }

      public override string ToString()
      {
         string opis = "";

         // Joins name = value pairs with a comma after the first, so items Rok/2020 and Kwartal/Q1
         // give "Rok = 2020, Kwartal = Q1"; an empty list leaves the text empty.
         foreach (SkladnikHierarchii skladnikHierarchii in _listaSkladnikowHierarchii)
         {
            opis += (opis == "" ? "" : ", ") + skladnikHierarchii.NazwaAtrybutuWymiaru + " = " + skladnikHierarchii.WartoscAtrybutuWymiaru;
         }

         return string.Format( "Importuj_WartoscAtrybutuWymiaruWspolnego({0}, sort = {1})", opis, _sort );
      }
   }
}
