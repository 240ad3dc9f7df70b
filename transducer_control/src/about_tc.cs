/*
 * Shows an about dialog with a picture and the running assembly's version number, and closes with
 * OK when the button is pressed.
 */
namespace transducer_control
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Reflection;

	public class about_tc : Form
	{
		// object variables
		private PictureBox     pictureBox1;
		private Label          version_lab;
		private Button         ok_but;
		private Container components = null;

		public about_tc()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			string s = "v";
			version_lab.Text = String.Concat(s,
                Assembly.GetExecutingAssembly().GetName().Version.ToString());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
                // components is never assigned in InitializeComponent, so this check keeps Dispose
                // from touching a null container.
                if( components != null )
                { components.Dispose(); }
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(about_tc));
			this.pictureBox1 = new PictureBox();
			this.version_lab = new Label();
			this.ok_but = new Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pictureBox1.Image = (System.Drawing.Image)(resources.GetObject("pictureBox1.Image"));
			this.pictureBox1.Location = new System.Drawing.Point(5, 4);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(480, 320);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// version_lab
			// 
			this.version_lab.AutoSize = true;
			this.version_lab.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.version_lab.Location = new System.Drawing.Point(12, 335);
			this.version_lab.Name = "version_lab";
			this.version_lab.Size = new System.Drawing.Size(65, 16);
			this.version_lab.TabIndex = 1;
			this.version_lab.Text = "VERSION";
			// 
			// ok_but
			// 
			this.ok_but.Location = new System.Drawing.Point(406, 330);
			this.ok_but.Name = "ok_but";
			this.ok_but.Size = new System.Drawing.Size(79, 26);
			this.ok_but.TabIndex = 2;
			this.ok_but.Text = "OK";
			this.ok_but.UseVisualStyleBackColor = true;
			this.ok_but.Click += new System.EventHandler(this.ok_but_Click);
			// 
			// about_tc
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(488, 362);
			this.Controls.Add(this.ok_but);
			this.Controls.Add(this.version_lab);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "about_tc";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About Transducer Control 6";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void ok_but_Click(object sender, EventArgs e)
		{
			// With ShowDialog, setting DialogResult closes the form and returns OK to the caller.
			DialogResult = DialogResult.OK;
		}
	}
}
