/*
 * Edits four output settings kept in Globals: channel, layer, and vertical and horizontal adjust.
 * Loading copies the Globals values into the spin boxes. OK copies them back as ints and closes
 * with OK, while Cancel leaves Globals untouched. The adjust boxes run from -9999 to 9999, and the
 * others keep the default 0 to 100 until load narrows the channel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Soccer
{
    public class FormPrefs : Form
    {
        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private NumericUpDown upDownChannel;
        private NumericUpDown upDownLayer;
        private NumericUpDown upDownVAdjust;
        private NumericUpDown upDownHAdjust;
        private Button buttonOK;
        private Button buttonCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.upDownChannel = new System.Windows.Forms.NumericUpDown();
            this.upDownLayer = new System.Windows.Forms.NumericUpDown();
            this.upDownVAdjust = new System.Windows.Forms.NumericUpDown();
            this.upDownHAdjust = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.upDownChannel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownLayer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownVAdjust)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownHAdjust)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Text = "Channel";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 44);
            this.label2.Name = "label2";
            this.label2.Text = "Layer";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 72);
            this.label3.Name = "label3";
            this.label3.Text = "Vertical Adjust";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 100);
            this.label4.Name = "label4";
            this.label4.Text = "Horizontal Adjust";
            // 
            // upDownChannel
            // 
            this.upDownChannel.Location = new System.Drawing.Point(120, 14);
            this.upDownChannel.Name = "upDownChannel";
            this.upDownChannel.Size = new System.Drawing.Size(80, 20);
            this.upDownChannel.TabIndex = 0;
            // 
            // upDownLayer
            // 
            this.upDownLayer.Location = new System.Drawing.Point(120, 42);
            this.upDownLayer.Name = "upDownLayer";
            this.upDownLayer.Size = new System.Drawing.Size(80, 20);
            this.upDownLayer.TabIndex = 1;
            // 
            // upDownVAdjust
            // 
            this.upDownVAdjust.Location = new System.Drawing.Point(120, 70);
            this.upDownVAdjust.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.upDownVAdjust.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.upDownVAdjust.Name = "upDownVAdjust";
            this.upDownVAdjust.Size = new System.Drawing.Size(80, 20);
            this.upDownVAdjust.TabIndex = 2;
            // 
            // upDownHAdjust
            // 
            this.upDownHAdjust.Location = new System.Drawing.Point(120, 98);
            this.upDownHAdjust.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.upDownHAdjust.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.upDownHAdjust.Name = "upDownHAdjust";
            this.upDownHAdjust.Size = new System.Drawing.Size(80, 20);
            this.upDownHAdjust.TabIndex = 3;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(44, 136);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(125, 136);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            // 
            // FormPrefs
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(214, 172);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.upDownChannel);
            this.Controls.Add(this.upDownLayer);
            this.Controls.Add(this.upDownVAdjust);
            this.Controls.Add(this.upDownHAdjust);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPrefs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preferences";
            this.Load += new System.EventHandler(this.FormPrefs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.upDownChannel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownLayer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownVAdjust)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownHAdjust)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FormPrefs()
        {
            InitializeComponent();
        }

        private void FormPrefs_Load(object sender, EventArgs e)
        {
            // The channel is one of the engine's outputs.
            upDownChannel.Maximum = Globals.xpr.outputFrameBufferCount - 1;
            // Clamping stops a saved channel above the new maximum from throwing, e.g. with 4
            // outputs the maximum is 3, so a stored 5 shows as 3.
            upDownChannel.Value = Math.Min(Globals.Channel, upDownChannel.Maximum);
            upDownLayer.Value = Globals.Layer;
            upDownVAdjust.Value = Globals.VAdjust;
            upDownHAdjust.Value = Globals.HAdjust;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Globals takes the values only here; FormMain then writes settings.ini.
            Globals.Channel = (int)upDownChannel.Value;
            Globals.Layer = (int)upDownLayer.Value;
            Globals.VAdjust = (int)upDownVAdjust.Value;
            Globals.HAdjust = (int)upDownHAdjust.Value;
            // Under ShowDialog this closes the form.
            DialogResult = DialogResult.OK;
        }
    }
}
