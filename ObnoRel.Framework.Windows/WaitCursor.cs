using System;
using System.Windows.Forms;

namespace ObnoRel.Framework.Windows
{
    /// <summary>
    /// Shows the wait cursor until disposed, then puts back the cursor that was there before.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private readonly Cursor previous;

        public WaitCursor()
        {
            previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = previous;
        }
    }
}
