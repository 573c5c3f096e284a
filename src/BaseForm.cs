/*
 * Gives each derived window its own ToolTip, created with the form and disposed along with it.
 */
using System.Windows.Forms;

namespace jaldemex
{
    public class BaseForm : Form
    {
        private ToolTip _toolTip;

        public BaseForm()
        {
            this._toolTip = new ToolTip();
        }
        internal ToolTip ToolTip => this._toolTip;
        protected override void Dispose(bool disposing)
        {
            // The tooltip is released only when disposing is true, which means an explicit Dispose
            // rather than finalization.
            base.Dispose(disposing);
            if (disposing)
            {
                this._toolTip.Dispose();
            }
        }
    }
}
