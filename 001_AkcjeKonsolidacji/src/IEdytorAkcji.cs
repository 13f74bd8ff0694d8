using System.Windows.Forms;

namespace AkcjeKonsolidacji
{
    /// <summary>
    /// Okno edycji jednej akcji skryptu konsolidacji.
    /// </summary>
    public interface IEdytorAkcji
    {
        Akcja Akcja { get; }
        DialogResult Pokaz();
    }
}
