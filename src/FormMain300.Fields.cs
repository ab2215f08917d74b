/*
 * Holds the form's per-instance state (boolean flags, strings, counters and a component container)
 * and releases that container when the form is disposed.
 */
namespace D03
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class FormMain300 : Form
    {
        /// <summary>
        /// Stays null until a container is assigned, which is why Dispose checks it before
        /// releasing.
        /// </summary>
        private IContainer components = null;
        private bool m_bT1P2_Down;
        private bool m_bT1P3_Down;
        private bool m_bT1P4_Down;
        private bool m_bT2P1_Down;
        private bool m_bT2P2_Down;
        private bool m_bT2P3_Down;
        private bool m_bT2P4_Down;
        private bool m_bT3P1_Down;
        private bool m_bT3P2_Down;
        private bool m_bT3P3_Down;
        private bool m_bT3P4_Down;
        private bool m_bT4P1_Down;
        private bool m_bT4P3_Down;
        private bool m_bT4P4_Down;
        private string m_strAddP1;
        private string m_strAddP3;
        private string m_strAddP4;
        private string m_strAddT1;
        private string m_strAddT2;
        private string m_strAddT3;
        private int m_nNumOutTime;
        private int m_nNumSamError;
        private bool ClosingTh;

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not when disposing is
            // false.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // Runs in both cases so the base Form releases its own resources.
            base.Dispose(disposing);
        }
    }
}
