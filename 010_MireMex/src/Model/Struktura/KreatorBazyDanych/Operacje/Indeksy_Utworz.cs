/*
 * Holds the list of Wymiar objects for which indexes are to be created. The list is kept by
 * reference, the operation reports no structural change, and ToString ignores the list.
 */
using System.Collections.Generic;

namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class Indeksy_Utworz : IOperacja
   {
      private readonly List<Wymiar> _listaWymiarow;
      public List<Wymiar> ListaWymiarow { get { return _listaWymiarow; } }

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      #endregion

      public Indeksy_Utworz(List<Wymiar> listaWymiarow)
      {
         _listaWymiarow = listaWymiarow;
      }

      public override string ToString()
      {
         return string.Format("Indeksy_Utworz()");
      }
   }
}
