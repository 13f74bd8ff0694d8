/*
 * Two values, przecinek as 0 and kropka as 1, with przecinek as the default.
 */
using System.Xml.Serialization;

namespace MireMex.Model.AsystentImportu.ProjektImportu
{
    public enum ZnakDziesietny
    {
        przecinek, kropka
    }
}
