/*
 * Runs the operator window for a soccer score bug: the team, score, clock, added-time and sponsor
 * controls each push their current value into the shared Globals.xpr object as they change. On
 * load the form reads preferences, creates and initializes Globals.xpr, checks build numbers, then
 * fills the team lists from the league file and the sponsor list from the sponsors directory. On
 * close it closes Globals.xpr and writes preferences. timerClock keeps the match clock by stepping
 * the seconds box forward from a start timestamp, and the seconds and minutes handlers carry over
 * between the two boxes and rebuild the clock text.
 */
using BLSoft;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Soccer
{
    public class FormMain : Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        private Label label2;
        private Label label1;
        private NumericUpDown upDownVScore;
        private ComboBox comboBoxVTeam;
        private GroupBox groupBox2;
        private Label label3;
        private Label label4;
        private NumericUpDown upDownHScore;
        private ComboBox comboBoxHTeam;
        private Timer timerClock;
        private Button buttonAddedTime;
        private NumericUpDown numericUpDownAddedTime;
        private GroupBox groupBox5;
        private Label label8;
        private NumericUpDown upDownMinutes;
        private NumericUpDown upDownSeconds;
        private TextBox textBoxClock;
        private Button button45;
        private Button buttonStartClock;
        private Button button90;
        private Button button0;
        private CheckBox checkBoxExtraTime;
        private Button button105;
        private GroupBox groupBox3;
        private Button buttonBugOn;
        private GroupBox groupBox4;
        private Button btnRefreshSponsors;
        private CheckBox checkBoxSponsorTimer;
        private NumericUpDown upDownSponsorTimeout;
        private ComboBox comboBoxSponsors;
        private Timer timerSponsor;
        private PictureBox blBranding;
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem preferencesMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem actionsToolStripMenuItem;
        private ToolStripMenuItem bugOnMenuItem;
        private ToolStripMenuItem startClockMenuItem;
        private ToolStripMenuItem addedTimeOnMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem showLogsMenuItem;
        private ToolStripMenuItem clearLogsMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem contactMenuItem;
        private ToolStripMenuItem reportBugMenuItem;
        private ToolStripMenuItem aboutMenuItem;
        private ToolStripMenuItem openSponsorsDirectoryToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem openFlagsDirectoryToolStripMenuItem;
        private ToolStripMenuItem leagueEditorToolStripMenuItem;
        /// <summary>
        /// When true, the minutes and seconds ValueChanged handlers return at once, so code can set
        /// both boxes without intermediate carries or clock-text updates.
        /// </summary>
        private bool m_ignoreEvents;
        /// <summary>
        /// Time the clock was last started; timerClock_Tick measures elapsed whole seconds from
        /// here.
        /// </summary>
        private DateTime m_clockStart;
        /// <summary>
        /// Whole seconds since m_clockStart already applied to the seconds box; reset to 0 on each
        /// start.
        /// </summary>
        private int m_prevSecond;

        /// <summary>
        /// Disposes the designer container, which owns both timers, before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires every event handler. It also sets the ranges
        /// the handlers depend on: the seconds box runs from -1 to 60 so both wrap points can be
        /// detected, minutes stop at 999, added time runs 1 to 60, and the sponsor timeout starts
        /// at 3 seconds with a default of 8.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.upDownVScore = new System.Windows.Forms.NumericUpDown();
            this.comboBoxVTeam = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.upDownHScore = new System.Windows.Forms.NumericUpDown();
            this.comboBoxHTeam = new System.Windows.Forms.ComboBox();
            this.timerClock = new System.Windows.Forms.Timer(this.components);
            this.numericUpDownAddedTime = new System.Windows.Forms.NumericUpDown();
            this.buttonAddedTime = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.upDownMinutes = new System.Windows.Forms.NumericUpDown();
            this.upDownSeconds = new System.Windows.Forms.NumericUpDown();
            this.textBoxClock = new System.Windows.Forms.TextBox();
            this.button45 = new System.Windows.Forms.Button();
            this.buttonStartClock = new System.Windows.Forms.Button();
            this.button90 = new System.Windows.Forms.Button();
            this.button0 = new System.Windows.Forms.Button();
            this.checkBoxExtraTime = new System.Windows.Forms.CheckBox();
            this.button105 = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buttonBugOn = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnRefreshSponsors = new System.Windows.Forms.Button();
            this.checkBoxSponsorTimer = new System.Windows.Forms.CheckBox();
            this.upDownSponsorTimeout = new System.Windows.Forms.NumericUpDown();
            this.comboBoxSponsors = new System.Windows.Forms.ComboBox();
            this.timerSponsor = new System.Windows.Forms.Timer(this.components);
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFlagsDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openSponsorsDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bugOnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startClockMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addedTimeOnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showLogsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearLogsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportBugMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.contactMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blBranding = new System.Windows.Forms.PictureBox();
            this.leagueEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownVScore)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownHScore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAddedTime)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownSeconds)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownSponsorTimeout)).BeginInit();
            this.menuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.blBranding)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.upDownVScore);
            this.groupBox1.Controls.Add(this.comboBoxVTeam);
            this.groupBox1.Location = new System.Drawing.Point(307, 30);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(289, 81);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Visitor";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(213, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "Score";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(15, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "Team";
            // 
            // upDownVScore
            // 
            this.upDownVScore.BackColor = System.Drawing.Color.Black;
            this.upDownVScore.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownVScore.ForeColor = System.Drawing.Color.GreenYellow;
            this.upDownVScore.Location = new System.Drawing.Point(216, 34);
            this.upDownVScore.Name = "upDownVScore";
            this.upDownVScore.Size = new System.Drawing.Size(55, 29);
            this.upDownVScore.TabIndex = 1;
            this.upDownVScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.upDownVScore.ValueChanged += new System.EventHandler(this.upDownVScore_ValueChanged);
            // 
            // comboBoxVTeam
            // 
            this.comboBoxVTeam.BackColor = System.Drawing.Color.Black;
            this.comboBoxVTeam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVTeam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxVTeam.ForeColor = System.Drawing.Color.GreenYellow;
            this.comboBoxVTeam.FormattingEnabled = true;
            this.comboBoxVTeam.Location = new System.Drawing.Point(18, 39);
            this.comboBoxVTeam.MaxDropDownItems = 32;
            this.comboBoxVTeam.Name = "comboBoxVTeam";
            this.comboBoxVTeam.Size = new System.Drawing.Size(182, 24);
            this.comboBoxVTeam.Sorted = true;
            this.comboBoxVTeam.TabIndex = 0;
            this.comboBoxVTeam.SelectedIndexChanged += new System.EventHandler(this.comboBoxVTeam_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.upDownHScore);
            this.groupBox2.Controls.Add(this.comboBoxHTeam);
            this.groupBox2.Location = new System.Drawing.Point(12, 30);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(289, 81);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Home";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(213, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "Score";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(15, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 16);
            this.label4.TabIndex = 5;
            this.label4.Text = "Team";
            // 
            // upDownHScore
            // 
            this.upDownHScore.BackColor = System.Drawing.Color.Black;
            this.upDownHScore.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownHScore.ForeColor = System.Drawing.Color.GreenYellow;
            this.upDownHScore.Location = new System.Drawing.Point(216, 34);
            this.upDownHScore.Name = "upDownHScore";
            this.upDownHScore.Size = new System.Drawing.Size(55, 29);
            this.upDownHScore.TabIndex = 1;
            this.upDownHScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.upDownHScore.ValueChanged += new System.EventHandler(this.upDownHScore_ValueChanged);
            // 
            // comboBoxHTeam
            // 
            this.comboBoxHTeam.BackColor = System.Drawing.Color.Black;
            this.comboBoxHTeam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHTeam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxHTeam.ForeColor = System.Drawing.Color.GreenYellow;
            this.comboBoxHTeam.FormattingEnabled = true;
            this.comboBoxHTeam.Location = new System.Drawing.Point(18, 39);
            this.comboBoxHTeam.MaxDropDownItems = 32;
            this.comboBoxHTeam.Name = "comboBoxHTeam";
            this.comboBoxHTeam.Size = new System.Drawing.Size(182, 24);
            this.comboBoxHTeam.Sorted = true;
            this.comboBoxHTeam.TabIndex = 0;
            this.comboBoxHTeam.SelectedIndexChanged += new System.EventHandler(this.comboBoxHTeam_SelectedIndexChanged);
            // 
            // timerClock
            // 
            this.timerClock.Tick += new System.EventHandler(this.timerClock_Tick);
            // 
            // numericUpDownAddedTime
            // 
            this.numericUpDownAddedTime.BackColor = System.Drawing.Color.Black;
            this.numericUpDownAddedTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownAddedTime.ForeColor = System.Drawing.Color.GreenYellow;
            this.numericUpDownAddedTime.Location = new System.Drawing.Point(18, 35);
            this.numericUpDownAddedTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericUpDownAddedTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownAddedTime.Name = "numericUpDownAddedTime";
            this.numericUpDownAddedTime.Size = new System.Drawing.Size(54, 22);
            this.numericUpDownAddedTime.TabIndex = 0;
            this.numericUpDownAddedTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDownAddedTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownAddedTime.ValueChanged += new System.EventHandler(this.numericUpDownAddedTime_ValueChanged);
            // 
            // buttonAddedTime
            // 
            this.buttonAddedTime.BackColor = System.Drawing.Color.LightGreen;
            this.buttonAddedTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAddedTime.ForeColor = System.Drawing.Color.Black;
            this.buttonAddedTime.Location = new System.Drawing.Point(88, 21);
            this.buttonAddedTime.Name = "buttonAddedTime";
            this.buttonAddedTime.Size = new System.Drawing.Size(188, 42);
            this.buttonAddedTime.TabIndex = 1;
            this.buttonAddedTime.TabStop = false;
            this.buttonAddedTime.Text = "Added Time On";
            this.buttonAddedTime.UseVisualStyleBackColor = false;
            this.buttonAddedTime.Click += new System.EventHandler(this.buttonAddedTime_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.buttonAddedTime);
            this.groupBox5.Controls.Add(this.numericUpDownAddedTime);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Location = new System.Drawing.Point(307, 118);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(290, 76);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Added Time";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(17, 21);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 13);
            this.label8.TabIndex = 39;
            this.label8.Text = "Minutes";
            // 
            // upDownMinutes
            // 
            this.upDownMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownMinutes.Location = new System.Drawing.Point(18, 20);
            this.upDownMinutes.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.upDownMinutes.Name = "upDownMinutes";
            this.upDownMinutes.Size = new System.Drawing.Size(31, 24);
            this.upDownMinutes.TabIndex = 0;
            this.upDownMinutes.TabStop = false;
            this.upDownMinutes.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.upDownMinutes.ValueChanged += new System.EventHandler(this.upDownMinutes_ValueChanged);
            // 
            // upDownSeconds
            // 
            this.upDownSeconds.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownSeconds.Location = new System.Drawing.Point(120, 20);
            this.upDownSeconds.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.upDownSeconds.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.upDownSeconds.Name = "upDownSeconds";
            this.upDownSeconds.Size = new System.Drawing.Size(31, 24);
            this.upDownSeconds.TabIndex = 1;
            this.upDownSeconds.TabStop = false;
            this.upDownSeconds.ValueChanged += new System.EventHandler(this.upDownSeconds_ValueChanged);
            // 
            // textBoxClock
            // 
            this.textBoxClock.BackColor = System.Drawing.Color.Black;
            this.textBoxClock.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxClock.ForeColor = System.Drawing.Color.GreenYellow;
            this.textBoxClock.Location = new System.Drawing.Point(34, 19);
            this.textBoxClock.Name = "textBoxClock";
            this.textBoxClock.ReadOnly = true;
            this.textBoxClock.Size = new System.Drawing.Size(101, 26);
            this.textBoxClock.TabIndex = 2;
            this.textBoxClock.TabStop = false;
            this.textBoxClock.Text = "0:00";
            this.textBoxClock.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxClock.TextChanged += new System.EventHandler(this.textBoxClock_TextChanged);
            // 
            // button45
            // 
            this.button45.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button45.Location = new System.Drawing.Point(86, 53);
            this.button45.Name = "button45";
            this.button45.Size = new System.Drawing.Size(45, 24);
            this.button45.TabIndex = 5;
            this.button45.TabStop = false;
            this.button45.Text = "45";
            this.button45.UseVisualStyleBackColor = true;
            this.button45.Click += new System.EventHandler(this.button45_Click);
            // 
            // buttonStartClock
            // 
            this.buttonStartClock.BackColor = System.Drawing.Color.LightGreen;
            this.buttonStartClock.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStartClock.ForeColor = System.Drawing.Color.Black;
            this.buttonStartClock.Location = new System.Drawing.Point(18, 84);
            this.buttonStartClock.Name = "buttonStartClock";
            this.buttonStartClock.Size = new System.Drawing.Size(253, 42);
            this.buttonStartClock.TabIndex = 6;
            this.buttonStartClock.TabStop = false;
            this.buttonStartClock.Text = "Start Clock";
            this.buttonStartClock.UseVisualStyleBackColor = false;
            this.buttonStartClock.Click += new System.EventHandler(this.buttonStartClock_Click);
            // 
            // button90
            // 
            this.button90.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button90.Location = new System.Drawing.Point(155, 53);
            this.button90.Name = "button90";
            this.button90.Size = new System.Drawing.Size(45, 24);
            this.button90.TabIndex = 4;
            this.button90.TabStop = false;
            this.button90.Text = "90";
            this.button90.UseVisualStyleBackColor = true;
            this.button90.Click += new System.EventHandler(this.button90_Click);
            // 
            // button0
            // 
            this.button0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button0.Location = new System.Drawing.Point(18, 53);
            this.button0.Name = "button0";
            this.button0.Size = new System.Drawing.Size(45, 24);
            this.button0.TabIndex = 3;
            this.button0.TabStop = false;
            this.button0.Text = "0";
            this.button0.UseVisualStyleBackColor = true;
            this.button0.Click += new System.EventHandler(this.button0_Click);
            // 
            // checkBoxExtraTime
            // 
            this.checkBoxExtraTime.AutoSize = true;
            this.checkBoxExtraTime.Location = new System.Drawing.Point(181, 25);
            this.checkBoxExtraTime.Name = "checkBoxExtraTime";
            this.checkBoxExtraTime.Size = new System.Drawing.Size(76, 17);
            this.checkBoxExtraTime.TabIndex = 0;
            this.checkBoxExtraTime.Text = "Extra Time";
            this.checkBoxExtraTime.UseVisualStyleBackColor = true;
            this.checkBoxExtraTime.CheckedChanged += new System.EventHandler(this.checkBoxExtraTime_CheckedChanged);
            // 
            // button105
            // 
            this.button105.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button105.Location = new System.Drawing.Point(224, 53);
            this.button105.Name = "button105";
            this.button105.Size = new System.Drawing.Size(45, 24);
            this.button105.TabIndex = 28;
            this.button105.TabStop = false;
            this.button105.Text = "105";
            this.button105.UseVisualStyleBackColor = true;
            this.button105.Click += new System.EventHandler(this.button105_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.button105);
            this.groupBox3.Controls.Add(this.checkBoxExtraTime);
            this.groupBox3.Controls.Add(this.button0);
            this.groupBox3.Controls.Add(this.button90);
            this.groupBox3.Controls.Add(this.buttonStartClock);
            this.groupBox3.Controls.Add(this.button45);
            this.groupBox3.Controls.Add(this.textBoxClock);
            this.groupBox3.Controls.Add(this.upDownSeconds);
            this.groupBox3.Controls.Add(this.upDownMinutes);
            this.groupBox3.Location = new System.Drawing.Point(12, 118);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(289, 139);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Clock";
            // 
            // buttonBugOn
            // 
            this.buttonBugOn.BackColor = System.Drawing.Color.LightGreen;
            this.buttonBugOn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonBugOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBugOn.ForeColor = System.Drawing.Color.Black;
            this.buttonBugOn.Location = new System.Drawing.Point(30, 265);
            this.buttonBugOn.Name = "buttonBugOn";
            this.buttonBugOn.Size = new System.Drawing.Size(251, 42);
            this.buttonBugOn.TabIndex = 5;
            this.buttonBugOn.TabStop = false;
            this.buttonBugOn.Text = "Bug On (F1)";
            this.buttonBugOn.UseVisualStyleBackColor = false;
            this.buttonBugOn.Click += new System.EventHandler(this.buttonBugOn_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.btnRefreshSponsors);
            this.groupBox4.Controls.Add(this.checkBoxSponsorTimer);
            this.groupBox4.Controls.Add(this.upDownSponsorTimeout);
            this.groupBox4.Controls.Add(this.comboBoxSponsors);
            this.groupBox4.Location = new System.Drawing.Point(308, 202);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(289, 105);
            this.groupBox4.TabIndex = 8;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Sponsors";
            // 
            // btnRefreshSponsors
            // 
            this.btnRefreshSponsors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefreshSponsors.Location = new System.Drawing.Point(186, 35);
            this.btnRefreshSponsors.Name = "btnRefreshSponsors";
            this.btnRefreshSponsors.Size = new System.Drawing.Size(89, 24);
            this.btnRefreshSponsors.TabIndex = 3;
            this.btnRefreshSponsors.TabStop = false;
            this.btnRefreshSponsors.Text = "Refresh List";
            this.btnRefreshSponsors.UseVisualStyleBackColor = true;
            this.btnRefreshSponsors.Visible = false;
            this.btnRefreshSponsors.Click += new System.EventHandler(this.btnRefreshSponsors_Click);
            // 
            // checkBoxSponsorTimer
            // 
            this.checkBoxSponsorTimer.AutoSize = true;
            this.checkBoxSponsorTimer.Location = new System.Drawing.Point(18, 29);
            this.checkBoxSponsorTimer.Name = "checkBoxSponsorTimer";
            this.checkBoxSponsorTimer.Size = new System.Drawing.Size(101, 17);
            this.checkBoxSponsorTimer.TabIndex = 0;
            this.checkBoxSponsorTimer.Text = "Timer (seconds)";
            this.checkBoxSponsorTimer.UseVisualStyleBackColor = true;
            this.checkBoxSponsorTimer.CheckedChanged += new System.EventHandler(this.checkBoxSponsorTimer_CheckedChanged);
            // 
            // upDownSponsorTimeout
            // 
            this.upDownSponsorTimeout.BackColor = System.Drawing.Color.Black;
            this.upDownSponsorTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upDownSponsorTimeout.ForeColor = System.Drawing.Color.GreenYellow;
            this.upDownSponsorTimeout.Location = new System.Drawing.Point(118, 26);
            this.upDownSponsorTimeout.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.upDownSponsorTimeout.Name = "upDownSponsorTimeout";
            this.upDownSponsorTimeout.Size = new System.Drawing.Size(40, 22);
            this.upDownSponsorTimeout.TabIndex = 1;
            this.upDownSponsorTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.upDownSponsorTimeout.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.upDownSponsorTimeout.ValueChanged += new System.EventHandler(this.upDownSponsorTimeout_ValueChanged);
            // 
            // comboBoxSponsors
            // 
            this.comboBoxSponsors.BackColor = System.Drawing.Color.Black;
            this.comboBoxSponsors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSponsors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxSponsors.ForeColor = System.Drawing.Color.GreenYellow;
            this.comboBoxSponsors.FormattingEnabled = true;
            this.comboBoxSponsors.ItemHeight = 16;
            this.comboBoxSponsors.Location = new System.Drawing.Point(18, 65);
            this.comboBoxSponsors.MaxDropDownItems = 32;
            this.comboBoxSponsors.Name = "comboBoxSponsors";
            this.comboBoxSponsors.Size = new System.Drawing.Size(256, 24);
            this.comboBoxSponsors.TabIndex = 2;
            this.comboBoxSponsors.SelectedIndexChanged += new System.EventHandler(this.comboBoxSponsors_SelectedIndexChanged);
            // 
            // timerSponsor
            // 
            this.timerSponsor.Tick += new System.EventHandler(this.timerSponsor_Tick);
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.Color.LightBlue;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.actionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(606, 24);
            this.menuStrip.TabIndex = 10;
            this.menuStrip.Text = "menuStrip1";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFlagsDirectoryToolStripMenuItem,
            this.openSponsorsDirectoryToolStripMenuItem,
            this.leagueEditorToolStripMenuItem,
            this.preferencesMenuItem,
            this.toolStripSeparator1,
            this.exitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileMenuItem.Text = "File";
            // 
            // openFlagsDirectoryToolStripMenuItem
            // 
            this.openFlagsDirectoryToolStripMenuItem.Name = "openFlagsDirectoryToolStripMenuItem";
            this.openFlagsDirectoryToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.openFlagsDirectoryToolStripMenuItem.Text = "Open Flags Directory...";
            this.openFlagsDirectoryToolStripMenuItem.Click += new System.EventHandler(this.openFlagsDirectoryToolStripMenuItem_Click);
            // 
            // openSponsorsDirectoryToolStripMenuItem
            // 
            this.openSponsorsDirectoryToolStripMenuItem.Name = "openSponsorsDirectoryToolStripMenuItem";
            this.openSponsorsDirectoryToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.openSponsorsDirectoryToolStripMenuItem.Text = "Open Sponsors Directory...";
            this.openSponsorsDirectoryToolStripMenuItem.Click += new System.EventHandler(this.openSponsorsDirectoryToolStripMenuItem_Click);
            // 
            // preferencesMenuItem
            // 
            this.preferencesMenuItem.Name = "preferencesMenuItem";
            this.preferencesMenuItem.Size = new System.Drawing.Size(214, 22);
            this.preferencesMenuItem.Text = "Preferences...";
            this.preferencesMenuItem.Click += new System.EventHandler(this.preferencesMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(211, 6);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Size = new System.Drawing.Size(214, 22);
            this.exitMenuItem.Text = "Exit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // actionsToolStripMenuItem
            // 
            this.actionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bugOnMenuItem,
            this.startClockMenuItem,
            this.addedTimeOnMenuItem});
            this.actionsToolStripMenuItem.Name = "actionsToolStripMenuItem";
            this.actionsToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.actionsToolStripMenuItem.Text = "Actions";
            // 
            // bugOnMenuItem
            // 
            this.bugOnMenuItem.Name = "bugOnMenuItem";
            this.bugOnMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.bugOnMenuItem.Size = new System.Drawing.Size(158, 22);
            this.bugOnMenuItem.Text = "Bug On";
            this.bugOnMenuItem.Click += new System.EventHandler(this.bugOnMenuItem_Click);
            // 
            // startClockMenuItem
            // 
            this.startClockMenuItem.Name = "startClockMenuItem";
            this.startClockMenuItem.Size = new System.Drawing.Size(158, 22);
            this.startClockMenuItem.Text = "Start Clock";
            this.startClockMenuItem.Click += new System.EventHandler(this.startClockMenuItem_Click);
            // 
            // addedTimeOnMenuItem
            // 
            this.addedTimeOnMenuItem.Name = "addedTimeOnMenuItem";
            this.addedTimeOnMenuItem.Size = new System.Drawing.Size(158, 22);
            this.addedTimeOnMenuItem.Text = "Added Time On";
            this.addedTimeOnMenuItem.Click += new System.EventHandler(this.addedTimeOnMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showLogsMenuItem,
            this.clearLogsMenuItem,
            this.reportBugMenuItem,
            this.toolStripSeparator2,
            this.contactMenuItem,
            this.toolStripSeparator3,
            this.aboutMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // showLogsMenuItem
            // 
            this.showLogsMenuItem.Name = "showLogsMenuItem";
            this.showLogsMenuItem.Size = new System.Drawing.Size(204, 22);
            this.showLogsMenuItem.Text = "Show Current Logs...";
            this.showLogsMenuItem.Click += new System.EventHandler(this.showLogsMenuItem_Click);
            // 
            // clearLogsMenuItem
            // 
            this.clearLogsMenuItem.Name = "clearLogsMenuItem";
            this.clearLogsMenuItem.Size = new System.Drawing.Size(204, 22);
            this.clearLogsMenuItem.Text = "Clear Current Logs";
            this.clearLogsMenuItem.Click += new System.EventHandler(this.clearLogsMenuItem_Click);
            // 
            // reportBugMenuItem
            // 
            this.reportBugMenuItem.Name = "reportBugMenuItem";
            this.reportBugMenuItem.Size = new System.Drawing.Size(204, 22);
            this.reportBugMenuItem.Text = "Report a bug...";
            this.reportBugMenuItem.Click += new System.EventHandler(this.reportBugMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(201, 6);
            // 
            // contactMenuItem
            // 
            this.contactMenuItem.Name = "contactMenuItem";
            this.contactMenuItem.Size = new System.Drawing.Size(204, 22);
            this.contactMenuItem.Text = "Contact SelveTra...";
            this.contactMenuItem.Click += new System.EventHandler(this.contactMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(201, 6);
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Size = new System.Drawing.Size(204, 22);
            this.aboutMenuItem.Text = "About ";
            this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
            // 
            // blBranding
            // 
            this.blBranding.Image = global::Soccer.Properties.Resources.Soccer_Bug_Branding;
            this.blBranding.Location = new System.Drawing.Point(0, 318);
            this.blBranding.Name = "blBranding";
            this.blBranding.Size = new System.Drawing.Size(606, 50);
            this.blBranding.TabIndex = 9;
            this.blBranding.TabStop = false;
            // 
            // leagueEditorToolStripMenuItem
            // 
            this.leagueEditorToolStripMenuItem.Name = "leagueEditorToolStripMenuItem";
            this.leagueEditorToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.leagueEditorToolStripMenuItem.Text = "League Editor...";
            this.leagueEditorToolStripMenuItem.Click += new System.EventHandler(this.leagueEditorToolStripMenuItem_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(606, 368);
            this.Controls.Add(this.blBranding);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.buttonBugOn);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.menuStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.Text = "TORMETRO Soccer Bug";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownVScore)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownHScore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAddedTime)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownSeconds)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownSponsorTimeout)).EndInit();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.blBranding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Maps each team display name shown in the combo boxes to the value sent to Globals.xpr;
        /// ReadTeams fills it and the team selection handlers read it.
        /// </summary>
        private Dictionary<string, string> m_teamMap = new Dictionary<string, string>();

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            ErrorLog.Log(string.Format("{0} {1} started.", Application.ProductName, Application.ProductVersion));

            Globals.formMain = this;

            aboutMenuItem.Text = string.Format("About {0}...", Application.ProductName);

            // Preferences must be loaded before ReadTeams, which uses Globals.League,
            // Globals.VTeam and Globals.HTeam.
            Globals.ReadPreferences();

            // Globals.xpr has to exist before the team lists are filled, because selecting a team
            // writes to it.
            Globals.xpr = new XPr();

            if (!Globals.xpr.InitXPR())
            {
                // If initialization fails the form closes, and neither teams nor sponsors are
                // loaded.
                Close();
            }
            else
            {
                string errorMessage = string.Empty;
                // A build mismatch only warns the operator; loading continues.
                if (!VerifyBuildNumber(out errorMessage))
                {
                    MessageBox.Show(errorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                ReadTeams();

                ReadSponsors();
            }

            // Assigning 2 raises ValueChanged, which pushes the added-time minutes into
            // Globals.xpr.
            numericUpDownAddedTime.Value = 2;
        }

        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Globals.xpr is closed first, then preferences such as the selected team names are
            // saved.
            Globals.xpr.Close();
            Globals.WritePreferences();
        }

        /// <summary>
        /// Rebuilds the sponsor list with Globals.NoSponsor at index 0, then one entry per file
        /// name, not full path, in the sponsors directory. The list is unsorted, so index 0 always
        /// stays the no-sponsor entry, and timerSponsor_Tick relies on that. If the directory is
        /// missing, only that entry remains.
        /// </summary>
        private void ReadSponsors()
        {
            comboBoxSponsors.Items.Clear();
            comboBoxSponsors.Items.Add(Globals.NoSponsor);
            // Selecting index 0 raises SelectedIndexChanged, which resets the sponsor in
            // Globals.xpr.
            comboBoxSponsors.SelectedIndex = 0;

            if (Directory.Exists(Globals.SponsorsDir))
            {
                foreach (string filename in Directory.GetFiles(Globals.SponsorsDir))
                {
                    FileInfo fi = new FileInfo(filename);

                    //Thumbs.db is an OS file and can be silently ignored if it shows up in the list
                    if (fi.Name.Equals("Thumbs.db"))
                        continue;

                    comboBoxSponsors.Items.Add(fi.Name);
                }
            }
        }

        /// <summary>
        /// Reloads both team combo boxes and m_teamMap from
        /// "&lt;LeaguesDir&gt;\&lt;League&gt;.txt", then restores the saved selections. Any
        /// exception is logged and leaves whatever was loaded up to that point.
        /// </summary>
        private void ReadTeams()
        {
            try
            {
                m_teamMap.Clear();
                comboBoxVTeam.Items.Clear();
                comboBoxHTeam.Items.Clear();

                string pathToTeamList = string.Format("{0}\\{1}.txt", Globals.LeaguesDir, Globals.League);
                if (File.Exists(pathToTeamList))
                {
                    string[] lines = File.ReadAllLines(pathToTeamList, Encoding.Default);
                    foreach (string line in lines)
                    {
                        string[] tokens = line.Split('|');
                        // Each valid line is "display name|value". Lines without exactly one '|'
                        // are skipped, and so is a repeated display name: the first one stands.
                        // Encoding.Default is the system ANSI code page.
                        if (tokens.Length == 2 && !m_teamMap.ContainsKey(tokens[0]))
                        {
                            comboBoxVTeam.Items.Add(tokens[0]);
                            comboBoxHTeam.Items.Add(tokens[0]);
                            m_teamMap.Add(tokens[0], tokens[1]);
                        }
                    }
                }

                // With no saved team, the first entry is chosen; because the combo boxes are
                // sorted, this is the alphabetically first name. Otherwise the saved name is
                // applied through Text.
                if (Globals.VTeam.Length == 0 && comboBoxVTeam.Items.Count > 0)
                {
                    comboBoxVTeam.SelectedIndex = 0;
                }
                else
                {
                    comboBoxVTeam.Text = Globals.VTeam;
                }

                if (Globals.HTeam.Length == 0 && comboBoxHTeam.Items.Count > 0)
                {
                    comboBoxHTeam.SelectedIndex = 0;
                }
                else
                {
                    comboBoxHTeam.Text = Globals.HTeam;
                }

            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex.Message);
            }
        }

        private void contactMenuItem_Click(object sender, EventArgs e)
        {
            Utilities.StartProcessContactUs();
        }

        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            using (FormAbout fa = new FormAbout())
                fa.ShowDialog();
        }

        private void reportBugMenuItem_Click(object sender, EventArgs e)
        {
            Utilities.StartProcessSupport();
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnRefreshSponsors_Click(object sender, EventArgs e)
        {
            ReadSponsors();
        }

        private void showLogsMenuItem_Click(object sender, EventArgs e)
        {
            ErrorLog.ShowCurrentLog();
        }

        private void clearLogsMenuItem_Click(object sender, EventArgs e)
        {
            ErrorLog.ClearCurrentLog();
        }

        /// <summary>
        /// Runs whenever the selection changes, including when ReadTeams sets it; it stores the
        /// display name for preferences and sends the mapped value.
        /// </summary>
        private void comboBoxHTeam_SelectedIndexChanged(object sender, EventArgs e)
        {
            Globals.HTeam = comboBoxHTeam.Text;
            Globals.xpr.hteam = m_teamMap[comboBoxHTeam.Text];
        }

        private void comboBoxVTeam_SelectedIndexChanged(object sender, EventArgs e)
        {
            Globals.VTeam = comboBoxVTeam.Text;
            Globals.xpr.vteam = m_teamMap[comboBoxVTeam.Text];
        }

        private void comboBoxSponsors_SelectedIndexChanged(object sender, EventArgs e)
        {
            Globals.xpr.sponsor = comboBoxSponsors.Text;
            if (checkBoxSponsorTimer.Checked && bugOnMenuItem.Checked)
            {
                // Stop then Start restarts the countdown, so each newly chosen sponsor gets the
                // full interval on air; off air BugOn starts it.
                timerSponsor.Stop();
                timerSponsor.Start();
            }
        }

        /// <summary>
        /// Preferences are written only when the dialog returns OK; the team lists are not reloaded
        /// here.
        /// </summary>
        private void preferencesMenuItem_Click(object sender, EventArgs e)
        {
            FormPrefs fp = new FormPrefs();
            fp.ShowDialog();
            if (fp.DialogResult == DialogResult.OK)
            {
                Globals.WritePreferences();
            }
            fp.Dispose();
        }

        /// <summary>
        /// Handles carries at both ends of the seconds box. At 60 it sets seconds to 0 and adds a
        /// minute; a minute already at 999 throws, and the catch swallows it. At -1 it borrows a
        /// minute and sets seconds to 59; at 0:-1 with the clock running it stops the clock. The
        /// minutes change then raises its own handler, which rebuilds the text, so 4:60 becomes
        /// "5:00".
        /// </summary>
        private void upDownSeconds_ValueChanged(object sender, EventArgs e)
        {
            if (m_ignoreEvents)
                return;

            if (upDownSeconds.Value == 60)
            {
                m_ignoreEvents = true;
                upDownSeconds.Value = 0;
                m_ignoreEvents = false;
                try
                {
                    ++upDownMinutes.Value;
                }
                catch
                {
                }
            }
            else if (upDownSeconds.Value == -1)
            {
                if (upDownMinutes.Value > 0)
                {
                    m_ignoreEvents = true;
                    upDownSeconds.Value = 59;
                    m_ignoreEvents = false;
                    --upDownMinutes.Value;
                }
                else if (startClockMenuItem.Checked)
                {
                    StartClock();
                }
            }
            else
            {
                // The clock text has the form minutes:two-digit seconds, for example 7 and 5 give
                // "7:05".
                textBoxClock.Text = string.Format("{0}:{1:00}", upDownMinutes.Value, upDownSeconds.Value);
            }
        }

        private void numericUpDownAddedTime_ValueChanged(object sender, EventArgs e)
        {
            Globals.xpr.addedTime = (int)numericUpDownAddedTime.Value;
        }

        private void upDownMinutes_ValueChanged(object sender, EventArgs e)
        {
            if (m_ignoreEvents)
                return;

            textBoxClock.Text = string.Format("{0}:{1:00}", upDownMinutes.Value, upDownSeconds.Value);
        }

        /// <summary>
        /// Each preset sets both boxes with handlers suppressed, sets the half flag, and then
        /// writes the text once. The flag is true for 0 and 90 and false for 45 and 105.
        /// </summary>
        private void button0_Click(object sender, EventArgs e)
        {
            m_ignoreEvents = true;
            upDownMinutes.Value = 0;
            upDownSeconds.Value = 0;
            m_ignoreEvents = false;
            Globals.xpr.firstHalf = true;
            textBoxClock.Text = string.Format("{0}:{1:00}", upDownMinutes.Value, upDownSeconds.Value);
        }

        private void button45_Click(object sender, EventArgs e)
        {
            m_ignoreEvents = true;
            upDownMinutes.Value = 45;
            upDownSeconds.Value = 0;
            m_ignoreEvents = false;
            Globals.xpr.firstHalf = false;
            textBoxClock.Text = string.Format("{0}:{1:00}", upDownMinutes.Value, upDownSeconds.Value);
        }

        private void button90_Click(object sender, EventArgs e)
        {
            m_ignoreEvents = true;
            upDownMinutes.Value = 90;
            upDownSeconds.Value = 0;
            m_ignoreEvents = false;
            Globals.xpr.firstHalf = true;
            textBoxClock.Text = string.Format("{0}:{1:00}", upDownMinutes.Value, upDownSeconds.Value);
        }

        private void button105_Click(object sender, EventArgs e)
        {
            m_ignoreEvents = true;
            upDownMinutes.Value = 105;
            upDownSeconds.Value = 0;
            m_ignoreEvents = false;
            Globals.xpr.firstHalf = false;
            textBoxClock.Text = string.Format("{0}:{1:00}", upDownMinutes.Value, upDownSeconds.Value);
        }

        private void startClockMenuItem_Click(object sender, EventArgs e)
        {
            StartClock();
        }

        private void addedTimeOnMenuItem_Click(object sender, EventArgs e)
        {
            AddedTimeOn();
        }

        /// <summary>
        /// Toggles the clock. While it runs, the presets and the extra-time box are disabled. On
        /// start, elapsed-time tracking resets and the half flag is recomputed from the minutes:
        /// without extra time, 30 gives true and 60 gives false; with extra time, 95 gives true.
        /// </summary>
        private void StartClock()
        {
            startClockMenuItem.Checked = !startClockMenuItem.Checked;
            checkBoxExtraTime.Enabled = button0.Enabled = button45.Enabled = button90.Enabled = button105.Enabled = !startClockMenuItem.Checked;

            if (startClockMenuItem.Checked)
            {
                m_prevSecond = 0;
                m_clockStart = DateTime.Now;

                int minutes = (int)upDownMinutes.Value;

                if (checkBoxExtraTime.Checked)
                {
                    Globals.xpr.firstHalf = minutes < 105;
                }
                else
                {
                    Globals.xpr.firstHalf = minutes < 45;
                }

                buttonStartClock.BackColor = Color.LightCoral;
                buttonStartClock.Text = "Stop Clock";
            }
            else
            {
                buttonStartClock.BackColor = Color.LightGreen;
                buttonStartClock.Text = "Start Clock";
            }

            // Globals.xpr is told whether the clock is stopped, and timerClock follows the running
            // state.
            Globals.xpr.clockStopped = !startClockMenuItem.Checked;
            timerClock.Enabled = startClockMenuItem.Checked;
        }

        /// <summary>
        /// Toggles added-time display; the menu item's Checked state is the single source of truth,
        /// and the button only mirrors it.
        /// </summary>
        private void AddedTimeOn()
        {
            addedTimeOnMenuItem.Checked = !addedTimeOnMenuItem.Checked;

            if (addedTimeOnMenuItem.Checked)
            {
                buttonAddedTime.BackColor = Color.LightCoral;
                buttonAddedTime.Text = "Added Time Off";
            }
            else
            {
                buttonAddedTime.BackColor = Color.LightGreen;
                buttonAddedTime.Text = "Added Time On";
            }
            Globals.xpr.addedTimeOn = addedTimeOnMenuItem.Checked;
        }

        private void timerClock_Tick(object sender, EventArgs e)
        {
            TimeSpan span = DateTime.Now - m_clockStart;
            int secondsToMove = (int)span.TotalSeconds;
            if (secondsToMove != m_prevSecond)
            {
                // Each tick advances the seconds box once per whole second elapsed since
                // m_clockStart that has not yet been applied, so a late tick catches up instead of
                // losing time. For example, if a tick lands 2.4 s after start with m_prevSecond 0,
                // the box steps twice and m_prevSecond becomes 2.
                while (secondsToMove != m_prevSecond)
                {
                    --secondsToMove;
                    try
                    {
                        ++upDownSeconds.Value;
                    }
                    catch
                    {
                    }
                }

                // Records the whole seconds already applied, counted from the same m_clockStart, so
                // the next tick moves only the difference.
                m_prevSecond = (int)span.TotalSeconds;
            }
        }

        private void buttonStartClock_Click(object sender, EventArgs e)
        {
            StartClock();
        }

        private void buttonBugOn_Click(object sender, EventArgs e)
        {
            BugOn();
        }

        private void buttonAddedTime_Click(object sender, EventArgs e)
        {
            AddedTimeOn();
        }

        /// <summary>
        /// Toggles the bug. The sponsor timer is stopped first so a pending revert cannot fire
        /// during the switch. While the bug is on, Preferences, League Editor and both team lists
        /// are disabled, and the sponsor timer runs only if its checkbox is set.
        /// </summary>
        private void BugOn()
        {
            timerSponsor.Stop();

            bugOnMenuItem.Checked = !bugOnMenuItem.Checked;

            leagueEditorToolStripMenuItem.Enabled = preferencesMenuItem.Enabled = !bugOnMenuItem.Checked;

            if (bugOnMenuItem.Checked)
            {
                if (checkBoxSponsorTimer.Checked)
                    timerSponsor.Start();

                Globals.xpr.BugOn();

                buttonBugOn.BackColor = Color.LightCoral;
                buttonBugOn.Text = "Bug Off (F1)";
            }
            else
            {
                buttonBugOn.BackColor = Color.LightGreen;
                buttonBugOn.Text = "Bug On (F1)";

                timerSponsor.Stop();

                Globals.xpr.BugOff();
            }

            comboBoxVTeam.Enabled = comboBoxHTeam.Enabled = !bugOnMenuItem.Checked;
        }

        private void bugOnMenuItem_Click(object sender, EventArgs e)
        {
            BugOn();
        }

        /// <summary>
        /// Score boxes hold whole numbers, so the cast to int drops nothing.
        /// </summary>
        private void upDownHScore_ValueChanged(object sender, EventArgs e)
        {
            Globals.xpr.hscore = (int)upDownHScore.Value;
        }

        private void upDownVScore_ValueChanged(object sender, EventArgs e)
        {
            Globals.xpr.vscore = (int)upDownVScore.Value;
        }

        private void upDownSponsorTimeout_ValueChanged(object sender, EventArgs e)
        {
            // The timeout is in seconds and Interval is in milliseconds, so 8 becomes 8000.
            timerSponsor.Interval = (int)upDownSponsorTimeout.Value * 1000;
            if (checkBoxSponsorTimer.Checked && bugOnMenuItem.Checked)
                timerSponsor.Start();
        }

        private void textBoxClock_TextChanged(object sender, EventArgs e)
        {
            // Every clock change, whether from ticks, presets or carries, reaches Globals.xpr
            // through this one handler.
            Globals.xpr.clock = textBoxClock.Text;
        }

        private void checkBoxExtraTime_CheckedChanged(object sender, EventArgs e)
        {
            Globals.xpr.extraTime = checkBoxExtraTime.Checked;
        }

        /// <summary>
        /// Turning the timer on applies the current timeout; the countdown starts only if the bug
        /// is already on.
        /// </summary>
        private void checkBoxSponsorTimer_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxSponsorTimer.Checked)
            {
                timerSponsor.Interval = (int)upDownSponsorTimeout.Value * 1000;
                if (bugOnMenuItem.Checked)
                    timerSponsor.Start();
            }
            else
            {
                timerSponsor.Stop();
            }
        }

        /// <summary>
        /// One-shot: after the interval, the sponsor falls back to the no-sponsor entry at index 0.
        /// </summary>
        private void timerSponsor_Tick(object sender, EventArgs e)
        {
            timerSponsor.Stop();
            comboBoxSponsors.SelectedIndex = 0;
        }

        private bool VerifyBuildNumber(out string errorMessage)
        {
            errorMessage = string.Empty;

            int appBuild = 0;
            string[] numbers = Application.ProductVersion.Split('.');
            int.TryParse(numbers[2], out appBuild);

            int xprBuild = Globals.xpr.Build();

            if (appBuild != xprBuild)
            {
                errorMessage = string.Format("The XPression build version ({0}) does not match the build version of this application ({1}). This can result in bad behaviour or crashes.", xprBuild, appBuild);
                ErrorLog.Log(errorMessage);
                return false;
            }

            return true;
        }

        private void openSponsorsDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the directory in Windows Explorer; the quotes keep paths with spaces intact.
            Process.Start("explorer.exe", string.Format("/open, \"{0}\"", Globals.SponsorsDir));
        }

        private void openFlagsDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("explorer.exe", string.Format("/open, \"{0}\"", Globals.FlagsDir));
        }

        private void leagueEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormLeagueEditor fle = new FormLeagueEditor();
            fle.ShowDialog();
            if (fle.DialogResult == DialogResult.OK)
            {
                // Team lists are reloaded only when the editor returns OK.
                ReadTeams();
            }
            fle.Dispose();
        }
    }
}
