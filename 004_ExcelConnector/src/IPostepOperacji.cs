/*
 * Declares a contract that pairs an integer Minimum–Maximum range and a current Value with an Opis
 * text, a DoNotClose flag and display calls.
 */
namespace ExcelConnector
{
    public interface IPostepOperacji
    {
        bool DoNotClose { get; set; }
        
        int Minimum { get; set; }
        int Maximum { get; set; }
        int Value { get; set; }
        string Opis { get; set; }
        void Show();
        void Invalidate();
        void Invalidate(bool invalidateChildren);
        void Close();
        void Dispose();
    }
}
