/*
 * Request to add a dimension value located by its path of SkladnikHierarchii items, with an
 * optional sort number. It reports no structural change and keeps the list by reference.
 */
using System.Collections.Generic;

namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class WartoscAtrybutuWymiaru_Dodaj : IOperacja
   {
      private readonly List<SkladnikHierarchii> _listaSkladnikowHierarchii;
      private readonly int _sort;

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      public List<SkladnikHierarchii> ListaSkladnikowHierarchii { get { return _listaSkladnikowHierarchii; } }
      public int Sort { get { return _sort; } }

      #endregion

      public WartoscAtrybutuWymiaru_Dodaj(List<SkladnikHierarchii> listaSkladnikowHierarchii, int sort)
      {
         _listaSkladnikowHierarchii = listaSkladnikowHierarchii;
         _sort = sort;
      }

      /// <summary>
      /// Omitting the sort value stores int.MinValue, which is logged as sort = -2147483648.
      /// </summary>
      public WartoscAtrybutuWymiaru_Dodaj(List<SkladnikHierarchii> listaSkladnikowHierarchii)
         : this( listaSkladnikowHierarchii, int.MinValue )
      {
      }

      public override string ToString()
      {
         string opis = "";

         // Builds comma-separated name = value pairs such as "Rok = 2020, Kwartal = Q1"; with an
         // empty list and sort 5, the log reads WartoscAtrybutuWymiaru_Dodaj(, sort = 5).
         foreach (SkladnikHierarchii skladnikHierarchii in _listaSkladnikowHierarchii)
         {
            opis += (opis == "" ? "" : ", ") + skladnikHierarchii.NazwaAtrybutuWymiaru + " = " + skladnikHierarchii.WartoscAtrybutuWymiaru;
         }

         return string.Format("WartoscAtrybutuWymiaru_Dodaj({0}, sort = {1})", opis, _sort);
      }
   }
}
