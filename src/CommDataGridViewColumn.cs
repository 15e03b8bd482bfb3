using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 按类型（text、chk、cbox）生成表格列
    /// </summary>
    public static class CommDataGridViewColumn
    {
        public static DataGridViewColumn setDataGridViewColumn(string type, string name, string headerText, int width, bool resizable, string dataPropertyName, string extra = "")
        {
            DataGridViewColumn column;
            switch (type)
            {
                case "chk":
                    column = new DataGridViewCheckBoxColumn();
                    break;
                case "cbox":
                    column = new DataGridViewComboBoxColumn();
                    break;
                default:
                    column = new DataGridViewTextBoxColumn();
                    break;
            }
            column.Name = name;
            column.HeaderText = headerText;
            column.Width = width;
            column.Resizable = resizable ? DataGridViewTriState.True : DataGridViewTriState.False;
            column.DataPropertyName = dataPropertyName;
            return column;
        }
    }
}
