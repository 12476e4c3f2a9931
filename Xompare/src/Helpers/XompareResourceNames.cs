/*
 * Names the bitmap resources the compare control loads as value-kind icons.
 */
namespace Xompare.Helpers
{
    public static class XompareResourceNames
    {
        public const string CAttributeImageName = "XAttributeImage.bmp";
        public const string CElementImageName = "XElementImage.bmp";
    }
}
