/*
 * Records transducer readings to a comma-separated text file at a chosen rate, as an MDI child
 * form, on a background thread. Load sets up the rate track bar from the transducer's maximum
 * rate. Start checks the file name, asks before overwriting and launches datacap_th; Stop sets
 * runstop and joins that thread. The UI and capture threads share started, rec_cnt and thstatus
 * under runmut. A timer polls them to show the record count and, once the thread clears started on
 * its own, resets the controls and reports any error.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

namespace transducer_control
{
  /// <summary>
  /// How the capture thread ended: IDLE while running or stopped, runerr when the transducer
  /// did not answer, IO_err on a file error, baderr on anything else.
  /// </summary>
  public enum HS_TH_Status
  {
    IDLE, runerr, IO_err, baderr
  }

  public partial class hs_capture_frm : Form
  {
    #region DATA
    /// <summary>
    /// Whether each record gets a speed column; set on Start, before the thread runs.
    /// </summary>
    bool cap_speed;
    /// <summary>
    /// True from Start until the capture thread finishes; the button and the timer branch on it.
    /// </summary>
    bool started;
    // Taken from file_tb on the UI thread, so the capture thread reads no control
    String cap_file;
    /// <summary>
    /// Written by the capture thread under runmut and read by the timer once started is false.
    /// </summary>
    HS_TH_Status thstatus;
    uint rec_cnt;
    tran_base.ST_TRANSDUCER stran;
    // Thread control
    ManualResetEvent runstop;
    /// <summary>
    /// Guards started, rec_cnt and thstatus between the UI thread and the capture thread.
    /// </summary>
    Mutex runmut;
    Thread runth;
    #endregion
    #region CONTROLS
    private System.Windows.Forms.Label mode_lab;
    private System.Windows.Forms.TextBox mode_tb;
    private System.Windows.Forms.TextBox rps_tb;
    private System.Windows.Forms.Label rps_lab;
    private System.Windows.Forms.GroupBox capctrl_gb;
    /// <summary>
    /// Picks the capture rate in Hz; its minimum is 1 and Load sets its maximum.
    /// </summary>
    private System.Windows.Forms.TrackBar cap_tbar;
    private System.Windows.Forms.TextBox reccnt_tb;
    private System.Windows.Forms.Label reccnt_lab;
    private System.Windows.Forms.Button capctrl_but;
    private System.Windows.Forms.TextBox cap_tb;
    private System.Windows.Forms.Timer reccnt_tmr;
    private System.Windows.Forms.Button browse_but;
    private System.Windows.Forms.Label file_lab;
    private System.Windows.Forms.TextBox file_tb;
    private System.Windows.Forms.SaveFileDialog save_dlg;
    private System.Windows.Forms.Label caprate_lab;
    private System.ComponentModel.IContainer components;
    #endregion
    public hs_capture_frm(Form MyParent)
    {
      // Establish the forms properties
      InitializeComponent();
      started = false;
      stran = new tran_base.ST_TRANSDUCER();
      // Must run before Load, which dereferences V3INTERNALS.
      stran.GET_V3Internals();
      runmut = new Mutex(false);
      // Thread Control
      runstop = new ManualResetEvent(false);
      // Handle Parenting
      MdiParent = MyParent;
      Show();
    }
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // The capture thread is stopped before the controls are disposed; base.Dispose runs in
      // finally even if that throws.
      if (disposing)
      {
        try
        {
          this.ReleaseComponents();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }

    private void ReleaseComponents()
    {
      // Kill the thread if required
      stopthread();
      Form_Loader.frmclosed(1048576u);
      if (this.components != null)
      {
        this.components.Dispose();
      }
      GC.KeepAlive(this);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.mode_lab = new System.Windows.Forms.Label();
      this.mode_tb = new System.Windows.Forms.TextBox();
      this.rps_tb = new System.Windows.Forms.TextBox();
      this.rps_lab = new System.Windows.Forms.Label();
      this.capctrl_gb = new System.Windows.Forms.GroupBox();
      this.caprate_lab = new System.Windows.Forms.Label();
      this.browse_but = new System.Windows.Forms.Button();
      this.file_lab = new System.Windows.Forms.Label();
      this.file_tb = new System.Windows.Forms.TextBox();
      this.cap_tb = new System.Windows.Forms.TextBox();
      this.cap_tbar = new System.Windows.Forms.TrackBar();
      this.reccnt_tb = new System.Windows.Forms.TextBox();
      this.reccnt_lab = new System.Windows.Forms.Label();
      this.capctrl_but = new System.Windows.Forms.Button();
      this.reccnt_tmr = new System.Windows.Forms.Timer(this.components);
      this.save_dlg = new System.Windows.Forms.SaveFileDialog();
      this.capctrl_gb.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cap_tbar)).BeginInit();
      this.SuspendLayout();
      // 
      // mode_lab
      // 
      this.mode_lab.AutoSize = true;
      this.mode_lab.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.mode_lab.Location = new System.Drawing.Point(12, 15);
      this.mode_lab.Name = "mode_lab";
      this.mode_lab.Size = new System.Drawing.Size(48, 18);
      this.mode_lab.TabIndex = 0;
      this.mode_lab.Text = "Mode";
      // 
      // mode_tb
      // 
      this.mode_tb.BackColor = System.Drawing.SystemColors.Window;
      this.mode_tb.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.mode_tb.Location = new System.Drawing.Point(190, 12);
      this.mode_tb.Name = "mode_tb";
      this.mode_tb.ReadOnly = true;
      this.mode_tb.Size = new System.Drawing.Size(155, 26);
      this.mode_tb.TabIndex = 1;
      this.mode_tb.TabStop = false;
      this.mode_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // rps_tb
      // 
      this.rps_tb.BackColor = System.Drawing.SystemColors.Window;
      this.rps_tb.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.rps_tb.Location = new System.Drawing.Point(190, 44);
      this.rps_tb.Name = "rps_tb";
      this.rps_tb.ReadOnly = true;
      this.rps_tb.Size = new System.Drawing.Size(155, 26);
      this.rps_tb.TabIndex = 3;
      this.rps_tb.TabStop = false;
      this.rps_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // rps_lab
      // 
      this.rps_lab.AutoSize = true;
      this.rps_lab.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.rps_lab.Location = new System.Drawing.Point(12, 47);
      this.rps_lab.Name = "rps_lab";
      this.rps_lab.Size = new System.Drawing.Size(166, 18);
      this.rps_lab.TabIndex = 2;
      this.rps_lab.Text = "Capture Rate Max (Hz)";
      // 
      // capctrl_gb
      // 
      this.capctrl_gb.Controls.Add(this.caprate_lab);
      this.capctrl_gb.Controls.Add(this.browse_but);
      this.capctrl_gb.Controls.Add(this.file_lab);
      this.capctrl_gb.Controls.Add(this.file_tb);
      this.capctrl_gb.Controls.Add(this.cap_tb);
      this.capctrl_gb.Controls.Add(this.cap_tbar);
      this.capctrl_gb.Font = new System.Drawing.Font("Arial", 12F);
      this.capctrl_gb.Location = new System.Drawing.Point(15, 89);
      this.capctrl_gb.Name = "capctrl_gb";
      this.capctrl_gb.Size = new System.Drawing.Size(494, 240);
      this.capctrl_gb.TabIndex = 4;
      this.capctrl_gb.TabStop = false;
      this.capctrl_gb.Text = "Capture Control";
      // 
      // caprate_lab
      // 
      this.caprate_lab.AutoSize = true;
      this.caprate_lab.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.caprate_lab.Location = new System.Drawing.Point(6, 41);
      this.caprate_lab.Name = "caprate_lab";
      this.caprate_lab.Size = new System.Drawing.Size(133, 18);
      this.caprate_lab.TabIndex = 10;
      this.caprate_lab.Text = "Capture Rate (Hz)";
      // 
      // browse_but
      // 
      this.browse_but.Location = new System.Drawing.Point(398, 203);
      this.browse_but.Name = "browse_but";
      this.browse_but.Size = new System.Drawing.Size(86, 26);
      this.browse_but.TabIndex = 9;
      this.browse_but.Text = "Browse";
      this.browse_but.UseVisualStyleBackColor = true;
      this.browse_but.Click += new System.EventHandler(this.browse_but_Click);
      // 
      // file_lab
      // 
      this.file_lab.AutoSize = true;
      this.file_lab.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.file_lab.Location = new System.Drawing.Point(6, 115);
      this.file_lab.Name = "file_lab";
      this.file_lab.Size = new System.Drawing.Size(80, 18);
      this.file_lab.TabIndex = 8;
      this.file_lab.Text = "File Name";
      // 
      // file_tb
      // 
      this.file_tb.BackColor = System.Drawing.SystemColors.Window;
      this.file_tb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.file_tb.Location = new System.Drawing.Point(9, 140);
      this.file_tb.Multiline = true;
      this.file_tb.Name = "file_tb";
      this.file_tb.ReadOnly = true;
      this.file_tb.Size = new System.Drawing.Size(475, 57);
      this.file_tb.TabIndex = 7;
      this.file_tb.TabStop = false;
      // 
      // cap_tb
      // 
      this.cap_tb.BackColor = System.Drawing.SystemColors.Window;
      this.cap_tb.Location = new System.Drawing.Point(398, 67);
      this.cap_tb.Name = "cap_tb";
      this.cap_tb.ReadOnly = true;
      this.cap_tb.Size = new System.Drawing.Size(86, 26);
      this.cap_tb.TabIndex = 1;
      this.cap_tb.TabStop = false;
      this.cap_tb.Text = "1";
      this.cap_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // cap_tbar
      // 
      this.cap_tbar.Location = new System.Drawing.Point(6, 67);
      this.cap_tbar.Minimum = 1;
      this.cap_tbar.Name = "cap_tbar";
      this.cap_tbar.Size = new System.Drawing.Size(386, 45);
      this.cap_tbar.TabIndex = 0;
      this.cap_tbar.Value = 1;
      this.cap_tbar.Scroll += new System.EventHandler(this.cap_tbar_Scroll);
      // 
      // reccnt_tb
      // 
      this.reccnt_tb.BackColor = System.Drawing.SystemColors.Window;
      this.reccnt_tb.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.reccnt_tb.Location = new System.Drawing.Point(122, 366);
      this.reccnt_tb.Name = "reccnt_tb";
      this.reccnt_tb.ReadOnly = true;
      this.reccnt_tb.Size = new System.Drawing.Size(387, 26);
      this.reccnt_tb.TabIndex = 6;
      this.reccnt_tb.TabStop = false;
      this.reccnt_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // reccnt_lab
      // 
      this.reccnt_lab.AutoSize = true;
      this.reccnt_lab.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.reccnt_lab.Location = new System.Drawing.Point(12, 369);
      this.reccnt_lab.Name = "reccnt_lab";
      this.reccnt_lab.Size = new System.Drawing.Size(104, 18);
      this.reccnt_lab.TabIndex = 5;
      this.reccnt_lab.Text = "Record Count";
      // 
      // capctrl_but
      // 
      this.capctrl_but.Font = new System.Drawing.Font("Arial", 12F);
      this.capctrl_but.Location = new System.Drawing.Point(15, 334);
      this.capctrl_but.Name = "capctrl_but";
      this.capctrl_but.Size = new System.Drawing.Size(494, 26);
      this.capctrl_but.TabIndex = 2;
      this.capctrl_but.Text = "Start";
      this.capctrl_but.UseVisualStyleBackColor = true;
      this.capctrl_but.Click += new System.EventHandler(this.capctrl_but_Click);
      // 
      // reccnt_tmr
      // 
      this.reccnt_tmr.Tick += new System.EventHandler(this.reccnt_tmr_Tick);
      // 
      // save_dlg
      // 
      this.save_dlg.Filter = "Comma-separated values|*.csv|SigScope|*.sigscope|Text File|*.txt";
      // 
      // hs_capture_frm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(525, 405);
      this.Controls.Add(this.capctrl_gb);
      this.Controls.Add(this.rps_tb);
      this.Controls.Add(this.rps_lab);
      this.Controls.Add(this.reccnt_tb);
      this.Controls.Add(this.mode_tb);
      this.Controls.Add(this.reccnt_lab);
      this.Controls.Add(this.mode_lab);
      this.Controls.Add(this.capctrl_but);
      this.MaximizeBox = false;
      this.Name = "hs_capture_frm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Data Capture";
      this.Load += new System.EventHandler(this.hs_capture_frm_Load);
      this.capctrl_gb.ResumeLayout(false);
      this.capctrl_gb.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cap_tbar)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private unsafe void hs_capture_frm_Load(object sender, EventArgs e)
    {
      // With a maximum rate of 200 the track bar runs 1 to 200.
      uint maxrate = stran.V3INTERNALS->main.max_rate;
      if (stran.is_speed())
        this.mode_tb.Text = "Torque and Speed";
      else
        this.mode_tb.Text = "Torque";
      this.rps_tb.Text = maxrate.ToString();
      this.cap_tbar.Maximum = (int)maxrate;
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Writes a record at rate records a second until Stop sets runstop or an error ends it: the
    /// device time in ms, the torque and, when the transducer has speed, the fast speed. The
    /// start and end times come from dump_date.
    /// </summary>
    private unsafe void datacap_th(object rate)
    {
      uint reccnt = 0;
      HS_TH_Status status = HS_TH_Status.IDLE;
      int period_wait = 0;
      System.IO.StreamWriter strwr = null;
      try
      {
        strwr = new System.IO.StreamWriter(cap_file, false);
        dump_date(ref strwr, "Start");
        strwr.WriteLine("Time (ms),Torque (" + stran.GET_Torque_Unit() + ")" + (cap_speed ? ",Speed (rpm)" : ""));
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        // The first pass waits 0 ms, so the first record is taken at once; a set runstop ends the
        // wait and the loop straight away.
        while (!runstop.WaitOne(period_wait))
        {
          if (stran.GET_ST_DATA_BLOCK() != 0)
          {
            status = HS_TH_Status.runerr;
            break;
          }
          DB* db = stran.DAT_B;
          // The invariant culture keeps the decimal separator a point, so the torque doesn't split
          // into two CSV fields.
          String rec = db->timestamp.ToString() + "," + db->torque.ToString(System.Globalization.CultureInfo.InvariantCulture);
          if (cap_speed)
            rec += "," + db->speed_fast.ToString();
          strwr.WriteLine(rec);
          reccnt++;
          // Never waits for the mutex: Stop holds it while it joins this thread
          th_status_report(reccnt, HS_TH_Status.IDLE, false);
          // The next record is due reccnt periods after the start
          period_wait = (int)Math.Max(0, (long)reccnt * 1000 / (int)rate - clock.ElapsedMilliseconds);
        }
        // Reached after Stop or a device error, not after an exception.
        dump_date(ref strwr, "End");
      }
      catch (IOException)
      {
        status = HS_TH_Status.IO_err;
      }
      catch (Exception)
      {
        status = HS_TH_Status.baderr;
      }
      finally
      {
        // Close flushes buffered records, so a file error here replaces the earlier status.
        try
        {
          if (strwr != null)
            strwr.Close();
        }
        catch (IOException)
        {
          status = HS_TH_Status.IO_err;
        }
      }
      // The last report takes the mutex unless Stop, which holds it while joining, is under way.
      // Clearing started lets the timer report the status and a new capture start.
      if (WaitHandle.WaitAny(new WaitHandle[] { runmut, runstop }) == 0)
      {
        rec_cnt = reccnt;
        thstatus = status;
        started = false;
        runmut.ReleaseMutex();
      }
      else
        started = false;
    }

    private void stopthread()
    {
      // Join blocks the calling thread until datacap_th returns; the button calls this holding
      // runmut, ReleaseComponents calls it without.
      if (started)
      {
        runstop.Set();
        runth.Join();
      }
    }

    private void resettostop()
    {
      this.capctrl_but.Text = "Start";
      capctrl_gb.Enabled = true;
      reccnt_tmr.Enabled = false;
    }

    private void capctrl_but_Click(object sender, EventArgs e)
    {
      // cap_speed below comes from this local instance, which hides the stran field.
      tran_base.ST_TRANSDUCER stran = new tran_base.ST_TRANSDUCER();
      // If the timer or thread holds runmut for over 10 ms, the click does nothing.
      if (runmut.WaitOne(10))
      {
        if (!started)
        {
          if (this.cap_tbar.Value > 0)
          {
            // An empty file name leaves the form idle with no message.
            if (this.file_tb.Text != "")
            {
              // Cleared before the thread starts, so an earlier Stop doesn't end the new capture
              // and the timer can tell an error end from a stop.
              runstop.Reset();
              if (!File.Exists(this.file_tb.Text) ||
                  MessageBox.Show("File Exists, Overwrite?", "Overwrite", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
              {
                this.capctrl_but.Text = "Stop";
                capctrl_gb.Enabled = false;
                thstatus = HS_TH_Status.IDLE;
                cap_speed = stran.is_speed();
                started = true;
                cap_file = this.file_tb.Text;
                runth = new Thread(new ParameterizedThreadStart(datacap_th));
                // The track bar value goes in boxed as an int and datacap_th casts it back.
                runth.Start(this.cap_tbar.Value);
                reccnt_tmr.Enabled = true;
              }
            }
          }
        }
        else
        {
          // runmut stays held while joining, so the thread can't take it.
          this.stopthread();
          this.resettostop();
        }
        runmut.ReleaseMutex();
      }
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Each call either sets both shared values together or, if runmut is busy, neither.
    /// </summary>
    private void th_status_report(uint reccnt, HS_TH_Status status, [MarshalAs(UnmanagedType.U1)] bool wait)
    {
      // Wait till we get the mutex
      int waitoptns = -1;
      // Change it to 0 wait if desired
      if (!wait)
        waitoptns = ~waitoptns;
      // If we get the mutex set the values
      if (runmut.WaitOne(waitoptns))
      {
        rec_cnt = reccnt;
        thstatus = status;
        runmut.ReleaseMutex();
      }
      GC.KeepAlive(this);
    }

    private void dump_date(ref System.IO.StreamWriter strwr, String prefix)
    {
      // Get the date/time and write the header
      // Date and time become separate CSV fields, with milliseconds on the time.
      string format = "yyyy-MM-dd,HH:mm:ss.fff";
      // Gives a line such as "Start Date/Time,<date>,<time>".
      strwr.WriteLine(prefix + " Date/Time," + DateTime.Now.ToString(format));
      GC.KeepAlive(this);
    }

    private void show_me_the_error(String txt)
    {
      MessageBox.Show(txt, "Capture Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      GC.KeepAlive(this);
    }

    private void reccnt_tmr_Tick(object sender, EventArgs e)
    {
      // NOTE: This timer MUST always take priority over the capture thread
      if (runmut.WaitOne(10))
      {
        if (started)
        {
          // Just update the record count if capturing
          this.reccnt_tb.Text = rec_cnt.ToString();
        }
        else
        {
          // The thread cleared started itself, so the capture ended and the controls go back to
          // Start.
          this.resettostop();
          // runstop unset means the thread stopped without being asked, which only happens on a
          // device or file error.
          if (!runstop.WaitOne(0))
          {
            switch (thstatus)
            {
              case HS_TH_Status.runerr:
                { 
                  this.show_me_the_error("Capture mode returned an error");
                }
                break;
              case HS_TH_Status.IO_err:
                { 
                  this.show_me_the_error("A file error occured, check the file isn't open or write locked");
                }
                break;
              case HS_TH_Status.baderr:
                { 
                  this.show_me_the_error("An unknown error occured");
                }
                break;
            }
          }
        }
        runmut.ReleaseMutex();
      }
      GC.KeepAlive(this);
    }

    private void browse_but_Click(object sender, EventArgs e)
    {
      // The chosen file type doesn't change what is written.
      if (this.save_dlg.ShowDialog() == DialogResult.OK)
      {
        this.file_tb.Text = this.save_dlg.FileName;
      }
    }

    private void cap_tbar_Scroll(object sender, EventArgs e)
    {
      cap_tb.Text = cap_tbar.Value.ToString();
    }
  }
}
