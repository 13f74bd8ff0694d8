/*
 * Request to remove the dimension value located by a path of SkladnikHierarchii items. The list is
 * its only data and is held by reference, and the operation reports no structural change.
 */
using System.Collections.Generic;

namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class WartoscAtrybutuWymiaru_Usun : IOperacja
   {
      private readonly List<SkladnikHierarchii> _listaSkladnikowHierarchii;

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      public List<SkladnikHierarchii> ListaSkladnikowHierarchii { get { return _listaSkladnikowHierarchii; } }
      #endregion

      public WartoscAtrybutuWymiaru_Usun(List<SkladnikHierarchii> listaSkladnikowHierarchii)
      {
         _listaSkladnikowHierarchii = listaSkladnikowHierarchii;
      }

      public override string ToString()
      {
         string opis = "";

         // A comma goes before every pair except the first, because opis is empty only before the
         // first pair is added.
         foreach (SkladnikHierarchii skladnikHierarchii in _listaSkladnikowHierarchii)
         {
            opis += (opis == "" ? "" : ", ") + skladnikHierarchii.NazwaAtrybutuWymiaru + " = " + skladnikHierarchii.WartoscAtrybutuWymiaru;
         }

         return string.Format("WartoscAtrybutuWymiaru_Usun({0})", opis);
      }
   }
}
