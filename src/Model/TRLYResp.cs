namespace Model
{
    /// <summary>
    /// 总部接口的应答
    /// </summary>
    public class TRLYResp
    {
        public int code { get; set; }
        public string msg { get; set; }
        public object data { get; set; }
    }

    /// <summary>
    /// 总部的班次状态
    /// </summary>
    public class CoreCmsPosClass
    {
        public int ncStatus { get; set; }
        public string invoiceNo { get; set; }
    }
}
