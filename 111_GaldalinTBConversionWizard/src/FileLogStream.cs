using System;
using System.IO;

using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.TB.Conversion.Wizard {
   /// <remarks>
   /// Abstraction of log output stream .(File Log)
   /// </remarks>
   class FileLogStream : ILogStream {

   /// <summary>
   /// m_filename
   /// </summary>
   protected string m_filename;

   /// <summary>
   /// Writer
   /// </summary>
   protected TextWriter Writer;

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.FileLogStream Constructor
   /// </summary>
   /// <param name="_filename">string</param>
     public FileLogStream(string _filename) {
       m_filename = _filename;
       Writer = null;
     }

   /// <summary>
   /// ILogStream.Open
   /// </summary>
   /// <returns>bool</returns>
     public virtual bool Open() {
       bool is_open = true;

       if (Writer == null) {
         try {
           // The true argument appends, so each session adds to an existing log instead of
           // overwriting it.
           Writer = new StreamWriter(m_filename, true);  // append
         }
         catch (Exception ex) {
           is_open = false;

           GaldalinTrace.WriteException(ex);
         }
       }
       else {
         // Opening an already open stream reports failure, so callers must pair every successful
         // Open with Close.
         is_open = false;
       }


       return is_open;
     }
    
    /// <summary>
    /// ILogStream.Close
    /// </summary>
    /// <returns></returns>
     public virtual bool Close() {

       bool is_close = true;

       if (Writer != null) {
         // Close flushes buffered text; without it lines written since Open may not reach the
         // file.
         Writer.Close();

         Writer = null;
       }
       else {
         // Returns false when nothing was open, which callers can use to detect a double close.
         is_close = false;
       }

       return is_close;
    }

    /// <summary>
    /// ILogStream.WriteLine
    /// </summary>
    public virtual bool WriteLine(string _line) {
      bool success = true;

      if (Writer != null) {
        Writer.WriteLine(_line);
      }
      else {
        success = false;
      }

      return success;
    }

  }
}
