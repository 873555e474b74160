/*
 * Produces the UTF-8 byte pieces of a multipart/form-data request body: one part per PostParam,
 * the header of a single part named file, and the closing boundary. All pieces share the boundary
 * fixed when the instance is created, so one instance must serve a whole request. Send ContentType
 * as the header, then write MakeParamData, MakeFileStatusData, the file's raw bytes and
 * EndContent, in that order. ContentLength adds the byte lengths of exactly those four pieces and
 * reads the file's size from disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SFAdministrationTool.Web
{
    /// <summary>
    /// webmenu へのアップロードに使う multipart/form-data の各部分を作成する
    /// </summary>
    public class MultiPartData
    {
        protected string _Boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");

        protected Encoding _Encoding = Encoding.UTF8;

        public string ContentType
        {
            get { return "multipart/form-data; boundary=" + _Boundary; }
        }

        /// <summary>
        /// パラメータ、ファイルのヘッダ、ファイル本体、終端を合わせた長さ
        /// </summary>
        public long ContentLength(string filepath, List<PostParam> postparams)
        {
            return MakeParamData(postparams).Length + MakeFileStatusData(filepath).Length
                + new FileInfo(filepath).Length + EndContent().Length;
        }

        public byte[] MakeParamData(List<PostParam> postparams)
        {
            StringBuilder sb = new StringBuilder();
            foreach (PostParam postparam in postparams)
            {
                sb.Append("--" + _Boundary + "\r\n");
                sb.Append("Content-Disposition: form-data; name=\"" + postparam.Name + "\"\r\n\r\n");
                sb.Append(postparam.Value + "\r\n");
            }
            return _Encoding.GetBytes(sb.ToString());
        }

        public byte[] MakeFileStatusData(string filepath)
        {
            string header = "--" + _Boundary + "\r\n"
                + "Content-Disposition: form-data; name=\"file\"; filename=\"" + Path.GetFileName(filepath) + "\"\r\n"
                + "Content-Type: application/octet-stream\r\n\r\n";
            return _Encoding.GetBytes(header);
        }

        public byte[] EndContent()
        {
            // The leading CRLF ends the file's bytes, which carry no line break of their own.
            return _Encoding.GetBytes("\r\n--" + _Boundary + "--\r\n");
        }
    }
}
