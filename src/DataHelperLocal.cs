using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace POS
{
    /// <summary>
    /// 本地数据库（SysVar.sLocalCon）访问；每次调用使用自己的连接，可在后台线程中调用
    /// </summary>
    public static class DataHelperLocal
    {
        public static DataTable GetDataTable(string sql, params SqlParameter[] parameters)
        {
            DataSet ds = GetDataSet(sql, parameters);
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        public static DataSet GetDataSet(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(SysVar.sLocalCon))
            using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
            {
                da.SelectCommand.Parameters.AddRange(parameters);
                DataSet ds = new DataSet();
                da.Fill(ds);
                return ds;
            }
        }

        public static int ExecuteSQL(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(SysVar.sLocalCon))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        public static bool CheckData(string sql)
        {
            return GetDataTable(sql).Rows.Count > 0;
        }

        /// <summary>
        /// 报表数据源的 OLE DB 连接串，指向同一个本地库
        /// </summary>
        public static string GetReporConStr()
        {
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(SysVar.sLocalCon);
            return string.Format("Provider=SQLOLEDB.1;Persist Security Info=True;User ID={0};Password={1};Initial Catalog={2};Data Source={3}",
                sb.UserID, sb.Password, sb.InitialCatalog, sb.DataSource);
        }

        /// <summary>
        /// 按表名对应的查询语句保存数据集中的各表，全部在一个事务中完成；成功返回空串，否则返回错误信息
        /// </summary>
        public static string SaveData(DataSet ds, Hashtable tableSql)
        {
            using (SqlConnection conn = new SqlConnection(SysVar.sLocalCon))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (DataTable dt in ds.Tables)
                    {
                        if (!tableSql.ContainsKey(dt.TableName)) continue;
                        using (SqlDataAdapter da = new SqlDataAdapter(tableSql[dt.TableName].ToString(), conn))
                        using (SqlCommandBuilder cb = new SqlCommandBuilder(da))
                        {
                            da.SelectCommand.Transaction = tran;
                            da.Update(dt);
                        }
                    }
                    tran.Commit();
                    return "";
                }
                catch (Exception ex)
                {
                    try { tran.Rollback(); } catch { }
                    return ex.Message;
                }
            }
        }
    }
}
