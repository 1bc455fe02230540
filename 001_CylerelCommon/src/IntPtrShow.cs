/*
 * Wraps a raw window handle, given as IntPtr or int, as an IWin32Window so a WinForms form can be
 * shown owned by that window, modeless through Show or modal through ShowDialog.
 */
using System;
using System.Windows.Forms;


namespace Cylerel.Common
{
    //支持作为具有另外一个句柄的Win32的窗口
    public class IntPtrShow : IWin32Window
    {
        private IntPtr m_Handle;

        public IntPtrShow(IntPtr handle)
        {
            this.m_Handle = handle;
        }

        public IntPtrShow(int handle)
        {
            this.m_Handle = new IntPtr(handle);
        }

        public IntPtr Handle
        {
            get { return m_Handle; }
        }

        public void Show(Form frm)
        {
            frm.Show(this);
        }

        public DialogResult ShowDialog(Form frm)
        {
            return frm.ShowDialog(this);
        }
    }
}
