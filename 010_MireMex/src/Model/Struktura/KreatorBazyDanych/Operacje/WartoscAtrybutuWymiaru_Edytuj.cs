/*
 * Request to give a dimension value, located by its SkladnikHierarchii path, a new value. The path
 * still holds the old value, and the operation reports no structural change.
 */
using System.Collections.Generic;

namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class WartoscAtrybutuWymiaru_Edytuj : IOperacja
   {
      private readonly List<SkladnikHierarchii> _listaSkladnikowHierarchii;
      private readonly string _nowaWartosc;

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      public List<SkladnikHierarchii> ListaSkladnikowHierarchii { get { return _listaSkladnikowHierarchii; } }
      public string NowaWartosc { get { return _nowaWartosc; } }

      #endregion

      public WartoscAtrybutuWymiaru_Edytuj(List<SkladnikHierarchii> listaSkladnikowHierarchii, string nowaWartosc)
      {
         _listaSkladnikowHierarchii = listaSkladnikowHierarchii;
         _nowaWartosc = nowaWartosc;
      }

      public override string ToString()
      {
         string opis = "";

         foreach (SkladnikHierarchii skladnikHierarchii in _listaSkladnikowHierarchii)
         {
            opis += (opis == "" ? "" : ", ") + skladnikHierarchii.NazwaAtrybutuWymiaru + " = " + skladnikHierarchii.WartoscAtrybutuWymiaru;
         }

         // The path pairs and the new value are separated by a semicolon, for example "Rok = 2020,
         // Kwartal = Q1; Q2".
         return string.Format("WartoscAtrybutuWymiaru_Edytuj({0}; {1})", opis, _nowaWartosc);
      }
   }
}
