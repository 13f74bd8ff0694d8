/*
 * Holds the list of Wymiar objects whose indexes are to be dropped. It reports no structural
 * change, and its log text omits the list entirely, printing only Indeksy_Usun().
 */
using System.Collections.Generic;

namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class Indeksy_Usun : IOperacja
   {
      private readonly List<Wymiar> _listaWymiarow;
      public List<Wymiar> ListaWymiarow { get { return _listaWymiarow; } }

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      #endregion

      public Indeksy_Usun(List<Wymiar> listaWymiarow)
      {
         _listaWymiarow = listaWymiarow;
      }

      public override string ToString()
      {
         return string.Format("Indeksy_Usun()");
      }
   }
}
