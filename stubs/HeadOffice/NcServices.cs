// Stand-ins for the NC middleware (GALVOVIK) and the head office's shift API (TRLY), servers that
// can't be had here; they answer from the head-office replacement.
using System;

namespace POS
{
    public class GALVOVIKResp
    {
        public int code { get; set; }
        public string msg { get; set; }
        public object data { get; set; }
    }

    public static class GALVOVIKService
    {
        public static GALVOVIKResp PushNccOrder(object order)
        {
            throw new NotImplementedException("issue 8");
        }
    }

    public static class TRLYService
    {
        public static Model.TRLYResp GetPosClass(string classBillNo)
        {
            throw new NotImplementedException("issue 8");
        }
    }
}
