/*
 * Builds a fixed 244×46 window: a lime stand-by panel that fills it and sits in front, added
 * first, over the area labels and a gold strip, plus a 2000 ms fetch timer and a 750 ms rotation
 * timer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CS_ShakeDetectionSystem
{
    partial class ShakeDetectionSystem
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The font's memory goes last, after the controls and the collection that draw with it.
            if (disposing)
            {
                fonts.Dispose();
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(destBuffer);
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShakeDetectionSystem));
            this.panel1 = new System.Windows.Forms.Panel();
            this.stand_by_pnl = new System.Windows.Forms.Panel();
            this.く_lbl_R = new System.Windows.Forms.Label();
            this.ShakeDetection_pnl = new System.Windows.Forms.Panel();
            this.EarthquakeDetection_lbl_R = new System.Windows.Forms.Label();
            this.ShakeDetecion_lbl_R = new System.Windows.Forms.Label();
            this.Detection_tm = new System.Windows.Forms.Timer(this.components);
            this.Change_tm = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(13)))), ((int)(((byte)(13)))));
            this.panel1.Controls.Add(this.stand_by_pnl);
            this.panel1.Controls.Add(this.く_lbl_R);
            this.panel1.Controls.Add(this.ShakeDetection_pnl);
            this.panel1.Controls.Add(this.EarthquakeDetection_lbl_R);
            this.panel1.Controls.Add(this.ShakeDetecion_lbl_R);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(244, 46);
            this.panel1.TabIndex = 0;
            // 
            // stand_by_pnl
            // 
            this.stand_by_pnl.BackColor = System.Drawing.Color.Lime;
            this.stand_by_pnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stand_by_pnl.ForeColor = System.Drawing.Color.Lime;
            this.stand_by_pnl.Location = new System.Drawing.Point(0, 0);
            this.stand_by_pnl.Name = "stand_by_pnl";
            this.stand_by_pnl.Size = new System.Drawing.Size(244, 46);
            this.stand_by_pnl.TabIndex = 4;
            // 
            // く_lbl_R
            // 
            this.く_lbl_R.AutoSize = true;
            this.く_lbl_R.Font = new System.Drawing.Font("Koruri Bold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.く_lbl_R.ForeColor = System.Drawing.Color.Gray;
            this.く_lbl_R.Location = new System.Drawing.Point(226, 20);
            this.く_lbl_R.Name = "く_lbl_R";
            this.く_lbl_R.Size = new System.Drawing.Size(15, 18);
            this.く_lbl_R.TabIndex = 5;
            this.く_lbl_R.Text = ">";
            // 
            // ShakeDetection_pnl
            // 
            this.ShakeDetection_pnl.BackColor = System.Drawing.Color.Gold;
            this.ShakeDetection_pnl.Location = new System.Drawing.Point(0, 42);
            this.ShakeDetection_pnl.Name = "ShakeDetection_pnl";
            this.ShakeDetection_pnl.Size = new System.Drawing.Size(246, 5);
            this.ShakeDetection_pnl.TabIndex = 1;
            // 
            // EarthquakeDetection_lbl_R
            // 
            this.EarthquakeDetection_lbl_R.AutoSize = true;
            this.EarthquakeDetection_lbl_R.Font = new System.Drawing.Font("Koruri Bold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EarthquakeDetection_lbl_R.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(55)))), ((int)(((byte)(55)))));
            this.EarthquakeDetection_lbl_R.Location = new System.Drawing.Point(3, 16);
            this.EarthquakeDetection_lbl_R.Name = "EarthquakeDetection_lbl_R";
            this.EarthquakeDetection_lbl_R.Size = new System.Drawing.Size(74, 22);
            this.EarthquakeDetection_lbl_R.TabIndex = 3;
            this.EarthquakeDetection_lbl_R.Text = "地震検知";
            // 
            // ShakeDetecion_lbl_R
            // 
            this.ShakeDetecion_lbl_R.Font = new System.Drawing.Font("Koruri Bold", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ShakeDetecion_lbl_R.ForeColor = System.Drawing.Color.White;
            this.ShakeDetecion_lbl_R.Location = new System.Drawing.Point(70, -2);
            this.ShakeDetecion_lbl_R.Name = "ShakeDetecion_lbl_R";
            this.ShakeDetecion_lbl_R.Size = new System.Drawing.Size(171, 46);
            this.ShakeDetecion_lbl_R.TabIndex = 2;
            this.ShakeDetecion_lbl_R.Text = "対象地域外";
            this.ShakeDetecion_lbl_R.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Detection_tm
            // 
            this.Detection_tm.Enabled = true;
            this.Detection_tm.Interval = 2000;
            this.Detection_tm.Tick += new System.EventHandler(this.Detection_tm_Tick);
            // 
            // Change_tm
            // 
            this.Change_tm.Enabled = true;
            this.Change_tm.Interval = 750;
            this.Change_tm.Tick += new System.EventHandler(this.Change_tm_Tick);
            // 
            // ShakeDetectionSystem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(244, 46);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShakeDetectionSystem";
            this.Text = "ShakeDetectionSystem";
            this.Load += new System.EventHandler(this.ShakeDetectionSystem_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
