/*
 * Base of every instruction. It stores the target path and exposes the name, extension, dialog
 * filter and description through virtual read-only properties, with the path as the only writable
 * one. Subclasses fill the protected fields in their constructors, which run after this
 * constructor has set the path. Any field a subclass does not set stays an empty string.
 */
namespace SFAdministrationTool.Process
{
    /// <summary>
    /// プロセス処理のクライアントに要求する命令
    /// </summary>
    public class ProcessInstruction
    {
        protected string _ProcessPath = string.Empty;
        protected string _ProcessDescription = string.Empty;
        protected string _ProcessExt = string.Empty;
        protected string _Name = string.Empty;
        protected string _IOFilter = string.Empty;

        public ProcessInstruction(string path)
        {
            // Goes through the virtual setter, so an override of ProcessPath in a subclass runs
            // here, before the subclass constructor body.
            this.ProcessPath = path;
        }

        //*************** Get/Set method of properties...

        /// <summary>
        /// Stream.Writeで使用するIOFilter
        /// </summary>
        public virtual string IOFilter
        {
            get { return _IOFilter; }
        }

        /// <summary>
        /// プロセス名(UI用)
        /// </summary>
        public virtual string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// 処理対象のファイル名（フルパス）
        /// 例）5.5の一括バックアップなら、バックアップファイルの保存先ディレクトリを指定
        /// 　　5.1の一括ベリアップなら、ベリファイルの場所を指定
        /// 　　5.1のユーザ移行なら、ユーザ移行ファイルの保存先ディレクトリを指定
        /// </summary>
        public virtual string ProcessPath
        {
            get { return _ProcessPath; }
            set { _ProcessPath = value; }
        }

        /// <summary>
        /// 処理の説明（UI用）
        /// </summary>
        public virtual string ProcessDescription
        {
            get { return _ProcessDescription; }
        }

        /// <summary>
        /// Stream.Writeで使用する拡張子
        /// </summary>
        public virtual string ProcessExt
        {
            get { return _ProcessExt; }
        }
    }
}
