using System.Drawing;
using System.Resources;

namespace POS.Properties
{
    /// <summary>
    /// 程序的图片资源（Properties/Resources.resx）
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("POS.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap Box_bg_on
        {
            get { return (Bitmap)resourceManager.GetObject("Box_bg_on"); }
        }
    }
}
