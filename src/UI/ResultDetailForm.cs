/*
 * Shows a per-item result table after an operation and can save it as an XML file. One constructor
 * takes an SFDataManager and sets _ScanFront to null, so the grid lists its devices; the other
 * takes a single ScanFront and sets _Manager to null, so the grid lists that ScanFront's users.
 * That choice sets the first column's header, the rows, the cell colours and whether the status
 * column is visible. Each constructor creates the designer controls first, then sets headers,
 * title and button text, then fills the grid in InitializeButton. The save handler reads the grid
 * cells back as strings, so the file holds what the user sees.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using SFAdministrationTool.Data;
using SFAdministrationTool.Process;

namespace SFAdministrationTool.UI
{
    public partial class ResultDetailForm : Form
    {
        /// <summary>
        /// Names used in the saved XML: a Results root with one Item element per grid row, whose
        /// cells become the name, result, status, error_no and error_detail attributes.
        /// </summary>
        protected const string XMLROOT = "Results";
        protected const string XMLNODENAME = "Item";
        protected const string XMLNODEATTR_NAME = "name";

        protected const string XMLNODEATTR_RESULT = "result";

        protected const string XMLNODEATTR_STATUS = "status";
        protected const string XMLNODEATTR_NO = "error_no";
        protected const string XMLNODEATTR_DETAIL = "error_detail";

        /// <summary>
        /// Each constructor sets only one of these two sources. InitializeGridView and
        /// InitializeButton test _Manager first, so a form built from a manager lists devices and a
        /// form built from a ScanFront lists users.
        /// </summary>
        private SFDataManager _Manager = null;
        private ScanFront _ScanFront = null;
        /// <summary>
        /// InitializeButton reads it to decide whether inactive devices are listed, and the save
        /// handler reads it to decide whether the status attribute is left empty.
        /// </summary>
        private ProcessInstruction _Instruction = null;

        protected void InitializeGridView()
        {
            if (_Manager != null)
            {
                // In device mode the first column holds each device's HostName, so its header
                // names both the address and the device name. If both sources are null, the
                // designer's placeholder header stays.
                Column_IPAddress.HeaderText = string.Format("{0} / {1}", BelreLio.GetLoc().Loc("IP address"), BelreLio.GetLoc().Loc("Device name~web"));
            }
            else if (_ScanFront != null)
            {
                // In user mode the first column holds each SFUser.Name.
                Column_IPAddress.HeaderText = string.Format("{0}", BelreLio.GetLoc().Loc("User name"));
            }
                Column_Result.HeaderText = string.Format("{0}", BelreLio.GetLoc().Loc("Result"));
            Column_Status.HeaderText = string.Format("{0}", BelreLio.GetLoc().Loc("Status"));
            Column_ErrorNo.HeaderText = string.Format("{0}", BelreLio.GetLoc().Loc("Error No."));
            Column_ErrorDetail.HeaderText = string.Format("{0}", BelreLio.GetLoc().Loc("Error detail"));
        }

        protected void InitializeForm()
        {
            this.Text = BelreLio.GetLoc().Loc("Details~title");
        }

        /// <summary>
        /// True only when ErrorNo equals AdminToolException.ERROR_SUCCESS; every other code,
        /// including ERROR_FROM_SCANFRONT, counts as a failure.
        /// </summary>
        protected bool FailOrSuccess(Int32 ErrorNo)
        {
            bool ret = false;

            if (ErrorNo == AdminToolException.ERROR_SUCCESS)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Gives the Succeeded or Failed text shown in the Result column, which is also the text
        /// written to the result attribute.
        /// </summary>
        protected string FailOrSuccessString(Int32 ErrorNo)
        {
            bool ret = FailOrSuccess(ErrorNo);
            string result = string.Empty;

            if (ret == true)
            {
                result = BelreLio.GetLoc().Loc("Succeeded");
            }
            else
            {
                result = BelreLio.GetLoc().Loc("Failed");
            }

            return result;
        }


            /// <summary>
            /// Sets the two button captions and also fills the grid. i walks every item, but a row
            /// is added only for listed items, so count holds the index of the row just added. The
            /// grid allows no user-added placeholder row, so Rows[count] is that new row. For
            /// example, if only devices 0 and 2 are listed, device 2 becomes row 1.
            /// </summary>
            protected void InitializeButton()
            {
                button_OK.Text = BelreLio.GetLoc().Loc("OK");
                button_SaveXML.Text = BelreLio.GetLoc().Loc("&Save") + "...";
                _Instruction.GetType();

                Int32 count = 0;

                if (_Manager != null)
                {
                    for (Int32 i = 0; i < _Manager.ScanFrontCount; i++)
                    {
                        ScanFront scanFront = _Manager.GetScanFront(i);

                        // Inactive devices are skipped, unless the instruction's Name equals
                        // ItemImport.NAME; then every device of the manager gets a row.
                        if (scanFront.Active || ItemImport.NAME == _Instruction.Name)
                        {
                            string ErrorString = string.Empty;

                            // A failure reported by the device carries its own message in
                            // LastErrorString. Any other code is turned into text by
                            // AdminToolException.ErrorNo2String.
                            if (scanFront.LastError == AdminToolException.ERROR_FROM_SCANFRONT) //Failure about logon
                            {
                                ErrorString = scanFront.LastErrorString;
                            }
                            else
                            {
                                ErrorString = AdminToolException.ErrorNo2String(scanFront.LastError);
                            }

                            // Values go in column order: name, result text, status text, error
                            // number and detail. All five are strings, and the save handler relies
                            // on this when it casts each cell back to string.
                            dataGridView.Rows.Add(scanFront.HostName, FailOrSuccessString(scanFront.LastError),
                                SFAdministrationTool.Data.StatusConverter.GetConverter().ToString(scanFront.Status),
                                scanFront.LastError.ToString(), ErrorString);


                            // The Result cell is aquamarine on success and magenta on any failure.
                            if (scanFront.LastError == AdminToolException.ERROR_SUCCESS)
                            {
                                dataGridView.Rows[count].Cells[Column_Result.Name].Style.BackColor = Color.Aquamarine;
                            }
                            else
                            {
                                dataGridView.Rows[count].Cells[Column_Result.Name].Style.BackColor = Color.Magenta;
                            }

                            // Status cell colours are aqua for a connected device and the two
                            // registration states, the default colour for disconnected or aborted,
                            // and yellow for any other state.
                            if (scanFront.Status == CurrentStatus.Connect || scanFront.Status == CurrentStatus.RegistWaiting || scanFront.Status == CurrentStatus.RegistSuccess)
                            {
                                dataGridView.Rows[count].Cells[Column_Status.Name].Style.BackColor = Color.Aqua;
                            }
                            else if (scanFront.Status != CurrentStatus.DisConnect && scanFront.Status != CurrentStatus.Abort)
                            {
                                dataGridView.Rows[count].Cells[Column_Status.Name].Style.BackColor = Color.Yellow;
                            }

                            count++;
                        }
                    }
                }
                else if(_ScanFront != null)
                {
                    ScanFront sf = _ScanFront;
                    // Only active users get a row. Their Status cell is filled with an empty
                    // string.
                    for (Int32 i = 0; i < _ScanFront.User.Count; i++)
                    {
                        SFUser user = _ScanFront.User[i];
                        
                        if (user.Active)
                        {
                            string ErrorString = string.Empty;

                            if (user.LastError == AdminToolException.ERROR_FROM_SCANFRONT) //Failure about logon
                            {
                                ErrorString = user.LastErrorString;
                            }
                            else
                            {
                                ErrorString = AdminToolException.ErrorNo2String(user.LastError);
                            }

                            dataGridView.Rows.Add(user.Name, FailOrSuccessString(user.LastError), string.Empty,
                                user.LastError.ToString(), ErrorString);


                            if (user.LastError == AdminToolException.ERROR_SUCCESS)
                            {
                                dataGridView.Rows[count].Cells[Column_Result.Name].Style.BackColor = Color.Aquamarine;
                            }
                            else
                            {
                                dataGridView.Rows[count].Cells[Column_Result.Name].Style.BackColor = Color.Magenta;
                            }

                            // A user's status cell is aqua only while it waits for registration.
                            // It keeps the default colour when disconnected or aborted, and is
                            // yellow for any other state. The colour is set even though the column
                            // is hidden below.
                            if (user.Status == CurrentStatus.RegistWaiting)
                            {
                                dataGridView.Rows[count].Cells[Column_Status.Name].Style.BackColor = Color.Aqua;
                            }
                            else if (user.Status != CurrentStatus.DisConnect && user.Status != CurrentStatus.Abort)
                            {
                                dataGridView.Rows[count].Cells[Column_Status.Name].Style.BackColor = Color.Yellow;
                            }

                            count++;
                        }
                    }
                    // Hides the status column in user mode. Its empty cells still exist, and the
                    // save handler reads them.
                    dataGridView.Columns[Column_Status.Name].Visible = false;
                }

            }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="manager"></param>
        public ResultDetailForm(SFDataManager manager, ProcessInstruction instruction)
        {
            // Constructor for device mode. InitializeComponent must run before the other
            // initializers, because they set text on the controls it creates and add rows to its
            // grid.
            _Manager = manager;
            _ScanFront = null;
            _Instruction = instruction;

            InitializeComponent();
            InitializeGridView();

            InitializeForm();
            InitializeButton();

            // Mirrors the form when Utility reports a right-to-left environment. RightToLeftLayout
            // is set as well, so the form's layout is mirrored and not only its text.
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        /// <summary>
        /// Constructor for user mode. It builds the form in the same order as the device-mode
        /// constructor, but fills the grid from the users of the given ScanFront.
        /// </summary>
        public ResultDetailForm(ScanFront scanfront, ProcessInstruction instruction)
        {
            _Manager = null;
            _ScanFront = scanfront;
            _Instruction = instruction;

            InitializeForm();

            InitializeComponent();
            InitializeGridView();

            InitializeForm();
            InitializeButton();

            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        /// <summary>
        /// リターンボタンのが押されたときの処理
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_Return_Click(object sender, EventArgs e)
        {
            // Closes the dialog. The designer gives this button DialogResult Cancel, so a caller
            // using ShowDialog receives Cancel.
            Close();
        }

        /// <summary>
        /// 保存ボタンのが押された時の処理
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_SaveXML_Click(object sender, EventArgs e)
        {
            string fullPath = string.Empty;

            // The user picks the target path. Any result other than OK, such as closing the
            // dialog, saves nothing.
            SaveFileDialog save_dlg = new SaveFileDialog();
            save_dlg.DefaultExt = ".xml";
            save_dlg.Filter = string.Format("Dat files (*{0})|*{0}", save_dlg.DefaultExt);

            System.Windows.Forms.DialogResult r = save_dlg.ShowDialog();

            if (r != System.Windows.Forms.DialogResult.OK) return;

            fullPath = save_dlg.FileName;

            XmlWriterSettings settings = new XmlWriterSettings();
            // With character checking off, the writer does not reject characters that XML does not
            // allow. CloseOutput makes disposing the writer also close the file.
            settings.CheckCharacters = false;
            settings.CloseOutput = true;
            settings.ConformanceLevel = ConformanceLevel.Document;
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;

            var instructionType = _Instruction.GetType();

            // Disposing the writer at the end of the using block flushes and closes the file, also
            // when a write throws.
            using (XmlWriter writer = XmlWriter.Create(fullPath, settings))
            {
                writer.WriteStartDocument();

                writer.WriteStartElement(XMLROOT);

                string ipaddress = string.Empty;
                string status = string.Empty;
                string code = string.Empty;
                string detail = string.Empty;
                string resultval = string.Empty;

                // Writes one Item per grid row, in display order. The values are the cell strings,
                // so result holds the Succeeded or Failed text and not the code.
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    ipaddress = (string)row.Cells[Column_IPAddress.Name].Value;
                    // For the BackUpUsersInstruction and DeleteUsersInstruction types, the status
                    // attribute is written empty whatever the cell holds.
                    if (instructionType == typeof(BackUpUsersInstruction) || instructionType == typeof(DeleteUsersInstruction))
                    {
                        status = string.Empty;
                    }
                    else
                    {
                        status = (string)row.Cells[Column_Status.Name].Value;
                    }
                    code = (string)row.Cells[Column_ErrorNo.Name].Value;
                    resultval = (string)row.Cells[Column_Result.Name].Value;
                    detail = (string)row.Cells[Column_ErrorDetail.Name].Value;

                    writer.WriteStartElement(XMLNODENAME);

                    writer.WriteStartAttribute(XMLNODEATTR_NAME);
                    writer.WriteString(ipaddress);
                    writer.WriteEndAttribute();

                    writer.WriteStartAttribute(XMLNODEATTR_RESULT);

                    writer.WriteString(resultval);
                    writer.WriteEndAttribute();

                    writer.WriteStartAttribute(XMLNODEATTR_STATUS);
                    writer.WriteString(status);
                    writer.WriteEndAttribute();

                    writer.WriteStartAttribute(XMLNODEATTR_NO);
                    writer.WriteString(code);
                    writer.WriteEndAttribute();

                    writer.WriteStartAttribute(XMLNODEATTR_DETAIL);
                    writer.WriteString(detail);
                    writer.WriteEndAttribute();

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
    }
}
