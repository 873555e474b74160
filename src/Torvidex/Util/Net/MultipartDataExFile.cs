/*
 * Writes one multipart/form-data part whose body is a file on disk. The part consists of optional
 * Content-Disposition and Content-Type header lines, a blank line, the file's bytes copied in
 * BufSize chunks, and a closing CRLF. The constructors fill the settings that Write reads, and
 * Write reopens FilePath on every call.
 */
using System;
using System.Text;
using System.IO;

namespace Torvidex.Util.Net
{
    /// <summary>
    /// multipart/form-data 作成クラス（ファイル指定）
    /// </summary>
    public class MultipartDataExFile : MultipartDataEx
    {
        ///<summary><para>MultipartDataExFile クラスの新しい <br />
        /// インスタンスを </para><para>初期化します。 </para></summary>
        /// <param name="filePath">ファイルパス</param>
        public MultipartDataExFile(string filePath)
        {
            // Sets the chunk size for Write's copy loop to 1 MiB (1048576 bytes).
            this.BufSize = 1048576;
            this.FilePath = filePath;
            this.ContentType = "application/octet-stream";
            // Without an explicit disposition, the part always uses field name "module" and file
            // name "versionup".
            this.ContentDisposition = "form-data; name=\"module\"; filename=\"versionup\"";
        }
        ///<summary><para>MultipartDataExFile クラスの新しい <br />
        /// インスタンスを </para><para>初期化します。 </para></summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="contentDisposition">ContentDisposition</param>
        public MultipartDataExFile(string filePath, string contentDisposition)
        {
            this.BufSize = 1048576;
            this.FilePath = filePath;
            this.ContentType = "application/octet-stream";
            this.ContentDisposition = contentDisposition;
        }
        ///<summary>デストラクタ</summary>
        ~MultipartDataExFile()
        {
        }

        /// <summary>
        /// Returns the total number of bytes written to s, counting header bytes as encoded by enc.
        /// </summary>
        public override int Write(Stream s, Encoding enc)
        {
            long len = 0;
            // A null or empty value omits this header line entirely.
            if (!string.IsNullOrEmpty(this.ContentDisposition))
            {
                string hd = "Content-Disposition: " + this.ContentDisposition + "\r\n";
                byte[] hdb = enc.GetBytes(hd);
                s.Write(hdb, 0, hdb.Length);
                len += hdb.Length;
            }
            if (!string.IsNullOrEmpty(this.ContentType))
            {
                string hd1 = "Content-Type: " + this.ContentType + "\r\n";
                byte[] hdb1 = enc.GetBytes(hd1);
                s.Write(hdb1, 0, hdb1.Length);
                len += hdb1.Length;
            }
            // This blank line ends the part headers, and the file data starts right after it.
            byte[] hdb2 = enc.GetBytes("\r\n");
            s.Write(hdb2, 0, hdb2.Length);
            len += hdb2.Length;
            // The file is opened only after the headers are written, so a missing file throws
            // after s already holds them.
            using (FileStream fs = new FileStream(this.FilePath, FileMode.Open, FileAccess.Read))
            {
                long bl;
                bl = fs.Length;
                // For a 2,621,440-byte file, successive reads can return 1048576, 1048576 and
                // 524288 bytes, taking bl to zero.
                while (bl > 0)
                {
                    byte[] bd = new byte[BufSize];
                    int sl = fs.Read(bd, 0, BufSize);
                    bl -= sl;
                    s.Write(bd, 0, sl);
                    len += sl;
                }
            }
            // The CRLF after the file data is included in the returned count.
            byte[] hdb3 = enc.GetBytes("\r\n");
            s.Write(hdb3, 0, hdb3.Length);
            len += hdb3.Length;
            // The long total is narrowed to int on return.
            return (int)len;
        }

        public override string GetContentType()
        {
            return this.ContentType;
        }

        ///<summary><para>プロパティ ContentType を取得します。 </para></summary>
        public string ContentType
        {
            get;
            set;
        }
        ///<summary><para>プロパティ ContentDisposition を取得します。 </para></summary>
        public string ContentDisposition
        {
            get;
            set;
        }

        ///<summary><para>プロパティ FilePath を取得します。 </para></summary>
        public string FilePath
        {
            get;
            // FilePath can only be set by the constructors or by subclasses.
            protected set;
        }
        ///<summary><para>プロパティ BufSize を取得します。 </para></summary>
        public int BufSize
        {
            get;
            set;
        }
    }
}
