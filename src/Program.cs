using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace POS
{
    static class Program
    {
        /// <summary>
        /// 读取 POS.ini 的数据库设置，载入参数，登录后进入销售界面
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SysVar.sLocalCon = GetLocalCon();
            SysClass sysClass = new SysClass();
            sysClass.GetSysPara();
            sysClass.SetLedPara();

            frmLogin login = new frmLogin();
            if (login.ShowDialog() != DialogResult.OK) return;
            login.Dispose();

            Application.Run(new frmMainWin());
        }

        /// <summary>
        /// 本地数据库连接串，取自 POS.ini 的 [Database] 节
        /// </summary>
        public static string GetLocalCon()
        {
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
            sb.DataSource = API.IniReadValue("Database", "Server", API.sIniFile);
            sb.InitialCatalog = API.IniReadValue("Database", "Database", API.sIniFile);
            sb.UserID = API.IniReadValue("Database", "User", API.sIniFile);
            sb.Password = API.IniReadValue("Database", "Password", API.sIniFile);
            return sb.ConnectionString;
        }
    }
}
