/*
 * Builds a multipart body: parts are kept in the order they are added, and Write emits each one
 * after a "--" boundary line, then ends with a closing boundary line and returns the total byte
 * count. ContentType uses the same Boundary, so Boundary should be set before Write or ContentType
 * is used.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Torvidex.Util.Net
{
  public class Multipart
  {
    public Multipart()
    {
      MultipartDataList = new List<MultipartDataEx>() ;
    }
    ~Multipart()
    {

    }
    public virtual List<MultipartDataEx> MultipartDataList { get; protected set; }

    public virtual string Content { get; set; }

    public virtual string Boundary { get; set; }

    protected virtual string InlineBoundary
    {
      get
      {
        // For example, Boundary "abc" gives "--abc" here and "--abc--" as FooterBoundary.
        return "--" + Boundary;
      }
    }

    protected virtual string FooterBoundary
    {
      get
      {
        return InlineBoundary + "--";
      }
    }

    public virtual string ContentType
    {
      get
      {
        return Content + "; boundary" + "=" + Boundary;
      }
    }

    public virtual int Write(Stream s, System.Text.Encoding enc)
    {
      Int32 written = 0 ;
      foreach(MultipartDataEx data in MultipartDataList )
      {
        byte[] braw = enc.GetBytes(InlineBoundary + "\r\n");
        s.Write(braw, 0, braw.Length);
        written +=  braw.Length ;
        // The count that the part's own Write returns is added, so the total includes its bytes.
        written += data.Write(s, enc) ;
      }
      // If no parts were added, only this closing boundary line is written.
      byte[] fraw = enc.GetBytes(FooterBoundary + "\r\n");
      s.Write(fraw, 0, fraw.Length);
      written +=  fraw.Length ;
      return written ;
    }


    public virtual void Add(MultipartDataEx data)
    {
      MultipartDataList.Add(data);
    }
  }
}
