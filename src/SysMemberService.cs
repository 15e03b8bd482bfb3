/*
 * Member operations run against the headquarters database through RmoWebService: a password check
 * with a dialog prompt, stored-value spending and top-up, and adding points. Spending and top-up
 * both go through A_SaveSpareJe. It saves the updated member row and a new ledger row in one
 * SaveDataEx call, mirrors the balance into the local VIP_UserInfo and records the ledger ID in
 * SysVar.mVIP_SpareJeID. These methods report failure by returning 0.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 总部会员服务：会员密码、储值消费、零钱包充值、积分，都在总部库（RmoWebService）上进行
    /// </summary>
    public class SysMemberService
    {
        /// <summary>
        /// 会员设了密码（总部 VIP_UserInfo.FPassword，密文）时请会员输入密码并核对
        /// </summary>
        public bool CheckMemberPassword(int memberId)
        {
            // A null table means headquarters did not answer, and that case is reported the same
            // way as a missing member.
            DataTable dt = RmoWebService.GetPosDataTableBySql("select FPassword from VIP_UserInfo where VIP_InterID=" + memberId);
            if (dt == null || dt.Rows.Count == 0)
            {
                MessageBox.Show("服务器会员不存在!", "提示");
                return false;
            }
            string sPassword = CommFunc.ConvertDBNullToString(dt.Rows[0]["FPassword"]);
            // An empty stored password means the member has none, so no prompt is shown.
            if (sPassword == "") return true;

            frmInputKey frm = new frmInputKey();
            frm.lbFlag.Text = "请输入会员密码：";
            frm.txtSendKey.PasswordChar = '*';
            bool bEntered = frm.ShowDialog() == DialogResult.OK;
            // The typed text is encrypted and compared with the stored ciphertext. Cancelling the
            // dialog returns false without an error message.
            bool bResult = bEntered && KSSecurity.Security.Encrypt(frm.txtSendKey.Text) == sPassword;
            frm.Dispose();
            if (bEntered && !bResult) MessageBox.Show("密码错误!");
            return bResult;
        }

        /// <summary>
        /// 储值消费：ds 的一行带会员（FMemberID）、金额（FAmount）、消费后余额的密文（FAmountStr）和单号；
        /// 返回总部储值流水 VIP_SpareJe 的 ID，失败返回 0
        /// </summary>
        public int SetMemberConsume(DataSet ds)
        {
            DataRow dr = ds.Tables[0].Rows[0];
            // The amount is negated so spending lowers the balance; the caller supplies the
            // already encrypted new balance.
            return A_SaveSpareJe(CommFunc.ConvertDBNullToInt32(dr["FMemberID"]), -CommFunc.ConvertDBNullToDecimal(dr["FAmount"]),
                CommFunc.ConvertDBNullToString(dr["FAmountStr"]), CommFunc.ConvertDBNullToString(dr["FBillNo"]));
        }

        /// <summary>
        /// 零钱包充值：余额 oldBalance 加上 amount
        /// </summary>
        public int SetMemberSpareJe(int memberId, int type, decimal amount, decimal realAmount, decimal oldBalance, string billNo)
        {
            // The new balance is computed here: 50 plus 20 is encrypted as the text of 70.
            return A_SaveSpareJe(memberId, amount, KSSecurity.Security.Encrypt((oldBalance + amount).ToString()), billNo);
        }

        /// <summary>
        /// 本单积分（FIntegral）记入总部会员积分，失败返回 0
        /// </summary>
        public int SetMemberDeposit(DataSet ds)
        {
            DataRow dr = ds.Tables[0].Rows[0];
            // isnull makes a member with no points start from 0; an empty reply from
            // SetPosExecuteSQL means success.
            string sql = string.Format("update VIP_UserInfo set mSpareFs = isnull(mSpareFs,0) + {0} where VIP_InterID = {1}",
                CommFunc.ConvertDBNullToDecimal(dr["FIntegral"]), CommFunc.ConvertDBNullToInt32(dr["FMemberID"]));
            return RmoWebService.SetPosExecuteSQL(sql) == "" ? 1 : 0;
        }

        /// <summary>
        /// 总部：记一笔储值流水，更新会员余额（明文 mSpareJe 与密文 FAmountStr），本地会员的余额随之更新；返回流水 ID，失败返回 0
        /// </summary>
        private int A_SaveSpareJe(int memberId, decimal amount, string amountStr, string billNo)
        {
            DataTable dtVip = RmoWebService.GetPosDataTableBySql("select * from VIP_UserInfo where VIP_InterID=" + memberId);
            DataTable dtJe = RmoWebService.GetPosDataTableBySql("select * from VIP_SpareJe where 1=0");
            // The next ledger ID is max + 1, read before the save.
            DataTable dtID = RmoWebService.GetPosDataTableBySql("select isnull(max(KInterID),0)+1 as FID from VIP_SpareJe");
            if (dtVip == null || dtJe == null || dtID == null || dtVip.Rows.Count == 0) return 0;

            int id = CommFunc.ConvertDBNullToInt32(dtID.Rows[0][0]);
            // AcceptChanges marks the loaded row unchanged, so the edits below make it a modified
            // row to update rather than a new one.
            dtVip.AcceptChanges();
            dtVip.Rows[0]["FAmountStr"] = amountStr;
            // The plain balance is decrypted from the same ciphertext, so both columns hold the
            // same value.
            dtVip.Rows[0]["mSpareJe"] = KSSecurity.Security.DecryptToDecimal(amountStr);
            DataRow drJe = dtJe.NewRow();
            drJe["KInterID"] = id;
            drJe["FBillNo"] = billNo;
            drJe["mVIPID"] = memberId;
            drJe["mHandlersID"] = SysVar.iUserID;
            drJe["mVIPSpareJe"] = amount;
            drJe["mDate"] = DateTime.Now;
            dtJe.Rows.Add(drJe);

            DataTable dtVipSave = dtVip.Copy();
            DataTable dtJeSave = dtJe.Copy();
            // The table names "1" and "2" are the keys under which ht gives the select each table
            // is saved against.
            dtVipSave.TableName = "1";
            dtJeSave.TableName = "2";
            DataSet dsSave = new DataSet();
            dsSave.Tables.Add(dtVipSave);
            dsSave.Tables.Add(dtJeSave);
            Hashtable ht = new Hashtable();
            ht.Add("1", "select * from VIP_UserInfo");
            ht.Add("2", "select * from VIP_SpareJe");
            // The local balance and SysVar change only after headquarters accepts the save.
            if (RmoWebService.SaveDataEx(dsSave, ht) <= 0) return 0;
            DataHelperLocal.ExecuteSQL("update VIP_UserInfo set mSpareJe = @je, FAmountStr = @str where VIP_InterID = @id",
                new SqlParameter("@je", dtVip.Rows[0]["mSpareJe"]), new SqlParameter("@str", amountStr), new SqlParameter("@id", memberId));
            SysVar.mVIP_SpareJeID = id;
            return id;
        }
    }
}
