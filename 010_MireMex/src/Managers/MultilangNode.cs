/*
 * Empty subclass of the Aga tree Node with only a parameterless constructor.
 */
namespace MireMex.Managers
{
    public class MultilangNode : Aga.Controls.Tree.Node
    {
        #region Constructors

        public MultilangNode()
        {

        }
        #endregion
    }
}
