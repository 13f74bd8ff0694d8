/*
 * A ComboBox subclass whose constructor only passes itself to MenadzerJezykow's ApplyForControl.
 */
namespace MireMex.Kontrolki
{
    class szDropDownTreeView:System.Windows.Forms.ComboBox
    {
        public szDropDownTreeView()
        {
            Lib.MenadzerJezykow.Instance.ApplyForControl(this);
        }
    }
}
