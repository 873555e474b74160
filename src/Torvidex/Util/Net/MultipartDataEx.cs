/*
 * Abstract base for one binary multipart part: subclasses write its header and body to a stream
 * and report its content type.
 */
using System.Text;
using System.IO;

namespace Torvidex.Util.Net
{
    //
    // バイナリフォーマットのマルチパートデータ構造を定義
    // 拡張する場合は、継承して拡張
    //
    public abstract class MultipartDataEx
    {
        // Streamにバイナリフォーマットでデータ(header,body)を書き出す
        public abstract int Write(Stream s, Encoding enc);
        public abstract string GetContentType();
    }
}
