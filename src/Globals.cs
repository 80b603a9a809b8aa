/*
 * Holds the program's shared static state. This covers folder paths under the startup directory,
 * the selected teams, the output channel, layer and position offsets, and references to the main
 * form and the XPr instance. ReadPreferences and WritePreferences keep the teams and output
 * settings in settings.ini. That file lives under the common application path. XPr reads these
 * statics when it puts the score bug on air.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BLSoft;

namespace Soccer
{

    public class Globals
    {
        /// <summary>
        /// The settings file sits in the common application folder, not beside the executable like
        /// the graphics and league folders.
        /// </summary>
        private static string iniFilePath = BLSoft.Utilities.BaseCommonAppPath() + @"\settings.ini";
        public static List<string> LstClientIDs = new List<string>();

        public static string LeaguesDir = Application.StartupPath + @"\Leagues";
        public static string GraphicsDir = Application.StartupPath + @"\Graphics";
        public static string SponsorsDir = GraphicsDir + @"\images\sponsor";
        /// <summary>
        /// This sentinel sponsor value means no sponsor. XPr compares the sponsor against it, so a
        /// sponsor image file named "None" would never be loaded.
        /// </summary>
        public static string NoSponsor = "None";
        /// <summary>
        /// Flag videos are looked up by team name under the home and visitor subfolders of this
        /// folder.
        /// </summary>
        public static string FlagsDir = Application.StartupPath + @"\graphics\video";
        public static string HFlagsDir = FlagsDir + @"\home";
        public static string VFlagsDir = FlagsDir + @"\visitor";

        public static int Channel = 0;
        public static int Layer = 0;

        public static string League = "FIFA";
        public static string VTeam = String.Empty;
        public static string HTeam = String.Empty;

        /// <summary>
        /// These offsets are added to the Main group's start position each time XPr.BugOn runs.
        /// </summary>
        public static int VAdjust = 0;
        public static int HAdjust = 0;

        /// <summary>
        /// XPr uses this form to move scene director events onto the UI thread, so it must be set
        /// before the bug is first played on.
        /// </summary>
        public static FormMain formMain = null;
        public static XPr xpr = null;

        public static void ReadPreferences()
        {
            // With no settings file yet, the current field values are written out as the first
            // file and nothing is read.
            if (!System.IO.File.Exists(iniFilePath))
            {
                WritePreferences();
                return;
            }
            
            IniFile iniFile = new IniFile(iniFilePath);

            // Each key is read with the field's current value passed in, so the initial values
            // above take part when a key is absent.
            VTeam = iniFile.ReadValueSaveIfMissing("Soccer", "Visitor Team", VTeam);
            HTeam = iniFile.ReadValueSaveIfMissing("Soccer", "Home Team", HTeam);

            VAdjust = iniFile.ReadValueSaveIfMissing("Output", "Vertical Adjust", VAdjust);
            HAdjust = iniFile.ReadValueSaveIfMissing("Output", "Horizontal Adjust", HAdjust);
            Layer = iniFile.ReadValueSaveIfMissing("Output", "Layer", Layer);
            Channel = iniFile.ReadValueSaveIfMissing("Output", "Channel", Channel);
        }

        /// <summary>
        /// Rewrites all six keys from the current static values.
        /// </summary>
        public static void WritePreferences()
        {
            IniFile iniFile = new IniFile(iniFilePath);
            
            iniFile.WriteValue("Soccer", "Visitor Team", VTeam);
            iniFile.WriteValue("Soccer", "Home Team", HTeam);
            iniFile.WriteValue("Output", "Vertical Adjust", VAdjust);
            iniFile.WriteValue("Output", "Horizontal Adjust", HAdjust);
            iniFile.WriteValue("Output", "Layer", Layer);
            iniFile.WriteValue("Output", "Channel", Channel);
        }

    }

}
