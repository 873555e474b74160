/*
 * Pairs an error code with its message. A fresh instance holds code 0, which equals
 * AdminToolException.ERROR_SUCCESS, and an empty message.
 */
using System;

namespace SFAdministrationTool.Data
{
    public class SFError
    {
        public string Message
        {
            get
            {
                return this._Message; 
            }
            set
            {
                this._Message = value; 
            }
        }

        public int ErrorNo
        {
            get
            {
                return this._ErrorNo;
            }
            set
            {
                this._ErrorNo = value;
            }
        }

        protected string _Message=String.Empty;
        protected int _ErrorNo;
    }
}
