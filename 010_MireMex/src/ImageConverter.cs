using System.Drawing;
using System.Windows.Forms;

namespace MireMex.WService
{
    /// <summary>
    /// Turns a bitmap into the OLE picture (IPictureDisp) that the ribbon's getImage callbacks
    /// hand back to Office. AxHost is derived from only to reach its protected converter.
    /// </summary>
    public class ImageConverter : AxHost
    {
        private ImageConverter() : base("00000000-0000-0000-0000-000000000000") { }

        public static object ImageToIpicture(Image image)
        {
            return GetIPictureDispFromPicture(image);
        }
    }
}
