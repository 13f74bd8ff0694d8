namespace MireMex.Model.Publikacja
{
    partial class WyborArkuszy
    {
        private System.Windows.Forms.CheckedListBox clbListaArkuszy;
        private System.Windows.Forms.Button btAnuluj;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.LinkLabel llZaznaczWszystkie;
    }
}
