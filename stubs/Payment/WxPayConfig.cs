// Stand-in for the WeChat Pay SDK's configuration (WxPayConfig): the merchant settings that
// frmParaSetup passes on when its parameters are saved (A_setWeiXinPara) and that the WeChat Pay
// stand-in (WxPay.frmMicroPay) reads.
namespace WxPay
{
    /// <summary>
    /// 微信支付配置：公众账号ID、商户号、密钥、门店号
    /// </summary>
    public static class WxPayConfig
    {
        public static string APPID = "";
        public static string MCHID = "";
        public static string KEY = "";
        public static string SHOPID = "";
    }
}
