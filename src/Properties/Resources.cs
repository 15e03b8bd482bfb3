using System;
using System.Drawing;

namespace POS.Properties
{
    /// <summary>
    /// 程序的图片资源
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Box_bg_on
        {
            get { throw new NotImplementedException("issue 9"); }
        }
    }
}
