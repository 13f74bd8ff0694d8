namespace MireMex.Model.Struktura.Wymiary
{
    /// <summary>
    /// Edycja wymiaru wspólnego w modelu: nazwa i typ wartości należą do definicji wymiaru wspólnego i nie są zmieniane.
    /// </summary>
    public class EdytujWymiarWspolny : EdytujWymiar
    {
        public EdytujWymiarWspolny(Wymiar _wymiar)
            : base(_wymiar)
        {
            Name = "EdytujWymiarWspolny";
            Controls["tbNazwaWymiaru"].Enabled = Controls["cbTypWartosci"].Enabled = false;
        }
    }
}
