/*
 * Downloads the selected kinds of base data from head office and replaces the matching local
 * tables inside one local transaction. The checked items map by index to groups of table names.
 * Every table is fetched first; then each local table is emptied and refilled from its downloaded
 * copy, and the transaction commits only after all tables are written. A progress bar and a label
 * track both passes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 与总部交换数据（F10）：把选中的基础资料从总部下载到本地，各表以总部的数据整表替换（一个事务）
    /// </summary>
    public partial class frmDataExchange : Form
    {
        /// <summary>
        /// 各项资料的表，顺序同 clbData；总部与本地的表同名同列
        /// </summary>
        private static readonly string[][] aTables =
        {
            new[] { "ProductK", "ProductLb", "ProductUnit", "corecmsgoodsdetailgroup" },
            new[] { "SalesPriceAdjust", "t_GoodsPromotion", "t_GoodsGift" },
            new[] { "handlers", "t_PosRights" },
            new[] { "Employee" },
            new[] { "VIP_UserInfo", "VIP_Group", "t_FL_RebateConvert" },
            new[] { "PayTypeInfo" },
            new[] { "Pr_LargessK", "Pr_LargessMx" },
        };

        public frmDataExchange()
        {
            InitializeComponent();
            // All items start checked, so by default every table group is exchanged.
            for (int i = 0; i < clbData.Items.Count; i++) clbData.SetItemChecked(i, true);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Nothing is downloaded or deleted unless SysVar.NetState is true after setRmo.
            RmoWebService.setRmo();
            if (!SysVar.NetState)
            {
                MessageBox.Show("无法连接总部服务器，请检查后台登录地址！", "提示");
                return;
            }
            List<string> tables = new List<string>();
            foreach (int i in clbData.CheckedIndices) tables.AddRange(aTables[i]);
            if (tables.Count == 0) return;
            btnOK.Enabled = false;
            // Each table advances the bar twice, once when downloaded and once when saved; for
            // example, three tables give a maximum of 6.
            pbData.Maximum = tables.Count * 2;
            pbData.Value = 0;
            try
            {
                // All downloads finish before the local connection is opened, so a failed or null
                // download leaves every local table untouched.
                List<DataTable> dtSvrs = new List<DataTable>();
                foreach (string table in tables)
                {
                    A_SetState("正在下载：" + table);
                    DataTable dtSvr = RmoWebService.GetPosDataTableBySql("select * from " + table);
                    if (dtSvr == null) throw new Exception("访问远程服务器出错！");
                    dtSvrs.Add(dtSvr);
                }
                using (SqlConnection conn = new SqlConnection(SysVar.sLocalCon))
                {
                    conn.Open();
                    // If any save throws, Commit is not reached and disposing the connection rolls
                    // the transaction back, so no table is left half-replaced.
                    SqlTransaction tran = conn.BeginTransaction();
                    for (int i = 0; i < tables.Count; i++)
                    {
                        A_SetState("正在保存：" + tables[i]);
                        A_SetTable(conn, tran, tables[i], dtSvrs[i]);
                    }
                    tran.Commit();
                }
            }
            catch (Exception ex)
            {
                // Passing "" clears the label without advancing the bar, and the button is enabled
                // again so the user can retry.
                A_SetState("");
                btnOK.Enabled = true;
                MessageBox.Show("数据交换失败：" + ex.Message, "提示");
                return;
            }
            MessageBox.Show("数据交换完成！", "提示");
            DialogResult = DialogResult.OK;
        }

        private void A_SetState(string text)
        {
            lblState.Text = text;
            // Refresh repaints at once because the exchange runs on the UI thread and would
            // otherwise show nothing until it ends.
            if (text != "") pbData.Value++;
            Refresh();
        }

        /// <summary>
        /// 用总部的数据替换本地表：删除本地全部行，再按同名列插入总部的行（自增列由本地生成）
        /// </summary>
        private static void A_SetTable(SqlConnection conn, SqlTransaction tran, string table, DataTable dtSvr)
        {
            new SqlCommand("delete from " + table, conn, tran).ExecuteNonQuery();
            // The "where 1=0" query loads only the local column schema, which the command builder
            // uses to generate the insert.
            using (SqlDataAdapter da = new SqlDataAdapter("select * from " + table + " where 1=0", conn))
            using (SqlCommandBuilder cb = new SqlCommandBuilder(da))
            {
                // The select must take part in the open transaction, since a command on this
                // connection cannot run outside its pending transaction.
                da.SelectCommand.Transaction = tran;
                DataTable dt = new DataTable();
                da.Fill(dt);
                foreach (DataRow drSvr in dtSvr.Rows)
                {
                    DataRow dr = dt.NewRow();
                    foreach (DataColumn col in dt.Columns)
                    {
                        // Only columns present in both tables are copied; a local column missing
                        // from the server data keeps its default.
                        if (dtSvr.Columns.Contains(col.ColumnName)) dr[col.ColumnName] = drSvr[col.ColumnName];
                    }
                    dt.Rows.Add(dr);
                }
                da.Update(dt);
            }
        }
    }
}
