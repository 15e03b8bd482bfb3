using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLib
{
    /// <summary>
    /// BindingSource whose AddNew makes the new item the current one, as the .NET Framework does;
    /// Mono leaves the position where it was, so the EndEdit that follows would commit another row.
    /// </summary>
    public class KsBindingSource : BindingSource
    {
        public KsBindingSource(IContainer container) : base(container)
        {
        }

        public override object AddNew()
        {
            object item = base.AddNew();
            Position = IndexOf(item);
            return item;
        }
    }
}
