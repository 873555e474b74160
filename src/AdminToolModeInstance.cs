/*
 * Holds the process-wide tool mode in one instance, created eagerly. Init derives the mode from
 * the command-line arguments and the Shift key. Until Init runs, ToolMode returns the enum's
 * default value.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SFAdministrationTool
{
    public class AdminToolModeInstance
    {
        public static string ARG_ADMINTOOLMODE_DOMAINADMIN = "AdminToolMode_DomainAdmin";
        public static string ARG_ADMINTOOLMODE_CERTIFICATE = "AdminToolMode_Certificate";

        private static AdminToolModeInstance _instance = new AdminToolModeInstance();
        public AdminToolMode _ToolMode;

        public void Init()
        {
            string[] args = Environment.GetCommandLineArgs();
            // Every argument is tested with Contains, so a later matching argument overrides an
            // earlier one. Arguments that match neither constant leave the mode as it was.
            foreach (string item in args)
            {
                if (item.Contains(ARG_ADMINTOOLMODE_DOMAINADMIN))
                {
                    this._ToolMode = AdminToolMode.DomainAdmin;
                }
                else if (item.Contains(ARG_ADMINTOOLMODE_CERTIFICATE))
                {
                    this._ToolMode = AdminToolMode.Certificate;
                }
            }

            #region "  Developer Mode  By Shift Keydown "
            // This is checked after the arguments, so holding Shift while Init runs overrides any
            // mode given on the command line.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                this._ToolMode = AdminToolMode.Developer;
            }

            #endregion

            TraceLog.GetTrace().Trace(string.Format("AdminToolModeInstance::Init ToolMode:{0}", this._ToolMode));
        }

        public AdminToolMode ToolMode
        {
            get {
                return this._ToolMode;
            }
        }

        private AdminToolModeInstance() 
        {
        }

        public static AdminToolModeInstance GetInstance()
        {
            return _instance;
        }

    }
}
