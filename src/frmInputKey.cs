namespace POS
{
    /// <summary>
    /// 输入框（券号、密码），与 frmInputTxt 相同
    /// </summary>
    public class frmInputKey : frmInputTxt
    {
    }
}
