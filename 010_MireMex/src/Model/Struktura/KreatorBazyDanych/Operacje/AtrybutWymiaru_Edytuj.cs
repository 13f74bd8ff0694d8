/*
 * Records an edit of an attribute under a named parent: old and new name, old and new value type,
 * the sort flag and a list of subordinate names. Unlike the other attribute operations, it reports
 * a structural change only when the type changes, so a pure rename does not count as structural.
 */
using System;
using System.Collections.Generic;

namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class AtrybutWymiaru_Edytuj : IOperacja
   {
      private readonly string _nazwaNadrzednego;
      /// <summary>
      /// The list is held by reference exactly as passed in, so later changes the caller makes to
      /// it show through NazwyPodrzednych and ToString.
      /// </summary>
      private readonly List<string> _nazwyPodrzednych;
      private readonly string _nazwaPoprzednia;
      private readonly string _nazwaNowa;
      private readonly TypWartosci _typPoprzedni;
      private readonly TypWartosci _typNowy;
      private readonly bool _kolumnaSortowania;

      #region ITransformacje Members

      /// <summary>
      /// Example: a rename with TypPoprzedni equal to TypNowy gives false, while any type change
      /// gives true whatever the names are.
      /// </summary>
      public bool ModyfikujeStrukture { get { return _typPoprzedni != _typNowy; } }
      public string TAG { get { return this.GetType().Name; } }
      public string NazwaNadrzednego { get { return _nazwaNadrzednego; } }
      public List<string> NazwyPodrzednych { get { return _nazwyPodrzednych; } }

      public string NazwaPoprzednia { get { return _nazwaPoprzednia; } }
      public string NazwaNowa { get { return _nazwaNowa; } }
      public TypWartosci TypPoprzedni { get { return _typPoprzedni; } }
      public TypWartosci TypNowy { get { return _typNowy; } }
      public bool KolumnaSortowania { get { return _kolumnaSortowania; } }

      #endregion

      public AtrybutWymiaru_Edytuj(string nazwaNadrzednego, List<string> nazwyPodrzednych, string nazwaPoprzednia, string nazwaNowa, TypWartosci typPoprzedni, TypWartosci typNowy, bool kolumnaSortowania)
      {
         _nazwaNadrzednego = nazwaNadrzednego;
         _nazwyPodrzednych = nazwyPodrzednych;
         _nazwaPoprzednia = nazwaPoprzednia;
         _nazwaNowa = nazwaNowa;
         _typPoprzedni = typPoprzedni;
         _typNowy = typNowy;
         _kolumnaSortowania = kolumnaSortowania;
      }

      public override string ToString()
      {
         // Only the count of subordinate names is printed, not the names themselves, and a null
         // list would throw here.
         return string.Format("AtrybutWymiaru_Edytuj(nazwaNadrzednego={0}, nazwyPodrzednych={1}, nazwaPoprzednia={2}, nazwaNowa={3}, typPoprzedni={4}, typNowy={5}, kolumnaSortowania={6})",
            _nazwaNadrzednego, _nazwyPodrzednych.Count, _nazwaPoprzednia, _nazwaNowa, _typPoprzedni, _typNowy, _kolumnaSortowania);
      }
   }
}
