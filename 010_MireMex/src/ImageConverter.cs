using System.Drawing;

namespace MireMex.WService
{
    /// <summary>
    /// Turns a bitmap into the OLE picture (IPictureDisp) that the ribbon's getImage callbacks
    /// hand back to Office, as the connector does for its menu icons.
    /// </summary>
    public static class ImageConverter
    {
        public static object ImageToIpicture(Image image)
        {
            return ExcelConnector.ExcelConnector.IkonaMenu.Obraz(image);
        }
    }
}
