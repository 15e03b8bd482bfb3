/*
 * Holds the finance-interface enum whose values are compared with SysVar.financeID.
 */
namespace POS
{
    public class sysEnum
    {
        /// <summary>
        /// 财务接口类型，值为前台参数 FfinanceID（参数设置中财务接口的选项序号）
        /// </summary>
        public enum enumFinance
        {
            None = 0,
            NC5 = 1
        }
    }
}
