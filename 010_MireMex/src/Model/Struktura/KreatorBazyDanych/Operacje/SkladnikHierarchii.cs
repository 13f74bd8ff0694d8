/*
 * Describes one level of a dimension value path as an attribute name, a value and a value type. It
 * can turn either a tree node or a chain of WartoscAtrybutuWymiaru objects into a root-first list
 * of such levels, and these lists are what the value operations in this namespace carry.
 */
using System.Collections.Generic;
using Aga.Controls.Tree;
using MireMex.Model.Struktura.Wymiary;

namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class SkladnikHierarchii
   {
      private readonly string _nazwaAtrybutuWymiaru;
      /// <summary>
      /// Only the value is mutable while the name and type stay fixed, so a change here is seen by
      /// every operation holding this object.
      /// </summary>
      private string _wartoscAtrybutuWymiaru;
      private readonly TypWartosci _typWartosciAtrybutuWymiaru;

      public string TAG { get { return this.GetType().Name; } }

      public string NazwaAtrybutuWymiaru { get { return _nazwaAtrybutuWymiaru; } }
      public string WartoscAtrybutuWymiaru { get { return _wartoscAtrybutuWymiaru; } set { _wartoscAtrybutuWymiaru = value; } }
      public TypWartosci TypWartosciAtrybutuWymiaru { get { return _typWartosciAtrybutuWymiaru; } }

      public SkladnikHierarchii(string nazwaAtrybutuWymiaru, string wartoscAtrybutuWymiaru, TypWartosci typWartosciAtrybutuWymiaru)
      {
         _nazwaAtrybutuWymiaru = nazwaAtrybutuWymiaru;
         WartoscAtrybutuWymiaru = wartoscAtrybutuWymiaru;
         _typWartosciAtrybutuWymiaru = typWartosciAtrybutuWymiaru;
      }

      public SkladnikHierarchii(WartoscAtrybutuWymiaru wartoscAtrybutuWymiaru )
      {
         _nazwaAtrybutuWymiaru = wartoscAtrybutuWymiaru.NazwaSQLAtrybutWymiaru;
         WartoscAtrybutuWymiaru = wartoscAtrybutuWymiaru.Wartosc;
         _typWartosciAtrybutuWymiaru = wartoscAtrybutuWymiaru.TypWartosci;
      }

      public static List<SkladnikHierarchii> PrzeksztalcWymiarNodeNaListeSkladnikowHierarchii(Node node )
      {
         List<SkladnikHierarchii> lista = new List<SkladnikHierarchii>();

         // Walks from the given node up through Parent and inserts each ObiektWymiaruNode at the
         // front. For root > A > B called on B, the result is [A, B]. Other node types are
         // skipped, and a null node gives an empty list.
         for (Node n = node; n != null; n = n.Parent)
         {
            if (n is ObiektWymiaruNode)
               lista.Insert( 0, new SkladnikHierarchii( ((ObiektWymiaruNode)n).WartoscAtrybutuWymiaru ) );
         }

         return lista;
      }

      public static List<SkladnikHierarchii> PrzeksztalcWartoscAtrybutuWymiaruNaListeSkladnikowHierarchii(WartoscAtrybutuWymiaru waw)
      {
         List<SkladnikHierarchii> lista = new List<SkladnikHierarchii>();

         // Follows the parent chain and includes every level, so a value with two ancestors yields
         // three items, with the top ancestor first.
         for (WartoscAtrybutuWymiaru w = waw; w != null; w = w.WartoscAtrybutuWymiaruNadrzedna)
         {
            lista.Insert(0, new SkladnikHierarchii(w));
         }

         return lista;
      }
   }
}
