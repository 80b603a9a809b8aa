/*
 * Edits the current league's team list, a text file of name|value lines whose path comes from
 * Globals. Loading fills a two-column grid from the file. OK commits any open cell edit, rewrites
 * the file from every named row and closes with OK. Cancel closes without writing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Soccer
{
    public class FormLeagueEditor : Form
    {
        private IContainer components = null;
        private DataGridView gridTeams;
        private DataGridViewTextBoxColumn columnName;
        private DataGridViewTextBoxColumn columnValue;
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
            this.gridTeams = new System.Windows.Forms.DataGridView();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridTeams)).BeginInit();
            this.SuspendLayout();
            // 
            // gridTeams
            // 
            this.gridTeams.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnName,
            this.columnValue});
            this.gridTeams.Location = new System.Drawing.Point(12, 12);
            this.gridTeams.Name = "gridTeams";
            this.gridTeams.Size = new System.Drawing.Size(360, 300);
            this.gridTeams.TabIndex = 0;
            // 
            // columnName
            // 
            this.columnName.HeaderText = "Display Name";
            this.columnName.Name = "columnName";
            this.columnName.Width = 180;
            // 
            // columnValue
            // 
            this.columnValue.HeaderText = "Value";
            this.columnValue.Name = "columnValue";
            this.columnValue.Width = 120;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(216, 324);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(297, 324);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // FormLeagueEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(384, 359);
            this.Controls.Add(this.gridTeams);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLeagueEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "League Editor";
            this.Load += new System.EventHandler(this.FormLeagueEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridTeams)).EndInit();
            this.ResumeLayout(false);
        }

        public FormLeagueEditor()
        {
            InitializeComponent();
        }

        private string PathToTeamList
        {
            // Built anew on each read, e.g. LeaguesDir C:\Data and League Premier give
            // C:\Data\Premier.txt.
            get { return string.Format("{0}\\{1}.txt", Globals.LeaguesDir, Globals.League); }
        }

        private void FormLeagueEditor_Load(object sender, EventArgs e)
        {
            Text = string.Format("League Editor - {0}", Globals.League);
            if (File.Exists(PathToTeamList))
            {
                // The rows are the lines that FormMain.ReadTeams reads: "display name|value".
                foreach (string line in File.ReadAllLines(PathToTeamList, Encoding.Default))
                {
                    string[] tokens = line.Split('|');
                    // Lines with no '|' or more than one are skipped, and a later save leaves them
                    // out of the rewritten file.
                    if (tokens.Length == 2)
                    {
                        gridTeams.Rows.Add(tokens[0], tokens[1]);
                    }
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Without this, a cell still being typed in would be saved with its old value.
            gridTeams.EndEdit();
            List<string> lines = new List<string>();
            foreach (DataGridViewRow row in gridTeams.Rows)
            {
                // A row with an empty name, such as the new row, is not written.
                string name = Convert.ToString(row.Cells[0].Value);
                if (name.Length > 0)
                {
                    // An empty value cell gives "name|".
                    lines.Add(string.Format("{0}|{1}", name, row.Cells[1].Value));
                }
            }

            // Same encoding as the read, so the rows round-trip unchanged.
            File.WriteAllLines(PathToTeamList, lines.ToArray(), Encoding.Default);
            DialogResult = DialogResult.OK;
        }
    }
}
