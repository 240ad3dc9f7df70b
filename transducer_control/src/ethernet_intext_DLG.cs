/*
 * Modal dialog that asks the user whether to reach the Ethernet interface internally or through
 * the Ethernet box. Each button records a code in selection and sets DialogResult to OK, which
 * closes the dialog. The caller then reads the code with get_selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace transducer_control
{
    public class ethernet_intext_DLG : Form
    {
        public ethernet_intext_DLG()
        {
            // If InitializeComponent or the font setup throws, the finally block disposes the
            // half-built form before the exception propagates.
            var constructed = false;
            try
            {
                InitializeComponent();
                // Overrides the fixed designer font with the system message box font.
                text_lab.Font = SystemFonts.MessageBoxFont;
                internal_but.Font = SystemFonts.MessageBoxFont;
                enet_but.Font = SystemFonts.MessageBoxFont;
                // A selection of 0 means no button was pressed, for example when the dialog is
                // closed from the title bar.
                selection = 0u;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }

        private void ReleaseComponents()
        {
            components?.Dispose();
            GC.KeepAlive(this);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            text_lab = new Label();
            internal_but = new Button();
            enet_but = new Button();
            SuspendLayout();
            text_lab.AutoSize = true;
            text_lab.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            text_lab.Location = new Point(12, 9);
            text_lab.Name = "text_lab";
            text_lab.Size = new Size(483, 15);
            text_lab.TabIndex = 0;
            text_lab.Text = "Ethernet detected internally and via the Ethernet box, please select which one to access.";
            internal_but.Location = new Point(46, 41);
            internal_but.Name = "internal_but";
            internal_but.Size = new Size(204, 23);
            internal_but.TabIndex = 1;
            internal_but.Text = "Internal";
            internal_but.UseVisualStyleBackColor = true;
            internal_but.Click += internal_but_Click;
            enet_but.Location = new Point(256, 41);
            enet_but.Name = "enet_but";
            enet_but.Size = new Size(204, 23);
            enet_but.TabIndex = 2;
            enet_but.Text = "Ethernet Box";
            enet_but.UseVisualStyleBackColor = true;
            enet_but.Click += enet_but_Click;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(507, 76);
            Controls.Add(enet_but);
            Controls.Add(internal_but);
            Controls.Add(text_lab);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ethernet_intext_DLG";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Ethernet Configuration";
            ResumeLayout(false);
            PerformLayout();
        }

        private void internal_but_Click(object sender, EventArgs e)
        {
            selection = 64u;
            DialogResult = DialogResult.OK;
        }

        private void enet_but_Click(object sender, EventArgs e)
        {
            selection = 128u;
            DialogResult = DialogResult.OK;
        }

        #endregion

        public uint get_selection()
        {
            return selection;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Managed components are released only on an explicit Dispose; base.Dispose runs in
            // every case, even if the release throws.
            if (disposing)
                try
                {
                    ReleaseComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            else
                base.Dispose(false);
        }

        private uint selection;
        private Label text_lab;
        private Button internal_but;
        private Button enet_but;
        private Container components;
    }
    
}
