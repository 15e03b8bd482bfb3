namespace Model
{
    /// <summary>
    /// 平台会员（总部会员接口返回）
    /// </summary>
    public class CoreCmsUser
    {
        public int id { get; set; }
        public string mobile { get; set; }
        public string nickName { get; set; }
        public decimal point { get; set; }
        public int grade { get; set; }
    }
}
