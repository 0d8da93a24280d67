/*
 * Turns DataGridView double buffering on or off by setting the non-public DoubleBuffered instance
 * property through reflection, since Control exposes it only as protected.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Wish.Utility
{
    public class StaticFunc
    {
        public static void GridDoubleBuffered(DataGridView dgv, bool setting)
        {
            Type dgvtype = dgv.GetType();
            PropertyInfo pi = dgvtype.GetProperty("DoubleBuffered",
            BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
    }
}
