/*
 * Read-only contract exposing a bool ModyfikujeStrukture flag and a TAG string.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
    public interface IOperacja
    {
        bool ModyfikujeStrukture { get; }
        string TAG { get; }
    }
}
