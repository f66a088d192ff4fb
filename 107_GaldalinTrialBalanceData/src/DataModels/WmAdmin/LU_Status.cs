/*
 * Holds a status code with its name and description; the code is a 16-bit signed value, and the
 * two strings stay null until they are assigned.
 */
using System;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_Status
    {
		private Int16 _status;
		private System.String _name;
        private System.String _description;

        public Int16 Status
        {
            get { return _status; }
			set {_status = value;}
        }

        public System.String Name
        {
            get { return _name; }
			set {_name = value;}
        }

        public System.String Description
        {
            get { return _description; }
            set { _description = value; }
        }

    }
}
