using System;
using System.Data;

namespace POS
{
    /// <summary>
    /// 总部会员服务：密码、储值消费、零钱包、积分
    /// </summary>
    public class SysMemberService
    {
        public bool CheckMemberPassword(int memberId)
        {
            throw new NotImplementedException("issue 9");
        }

        public int SetMemberConsume(DataSet ds)
        {
            throw new NotImplementedException("issue 9");
        }

        public int SetMemberSpareJe(int memberId, int type, decimal amount, decimal realAmount, decimal oldBalance, string billNo)
        {
            throw new NotImplementedException("issue 9");
        }

        public int SetMemberDeposit(DataSet ds)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
