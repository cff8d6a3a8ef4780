// Stand-in for Microsoft.Office.Interop.Access (the Access host program through COM, which this
// machine lacks): the members the exporter calls. NewCurrentDatabase creates the database file
// (empty: there is no Jet engine here to lay out its format); the exporter then opens it with
// OleDb/Jet, which Mono does not provide.
using System.IO;

namespace Microsoft.Office.Interop.Access
{
    public enum AcQuitOption { acQuitPrompt = 0, acQuitSaveAll = 1, acQuitSaveNone = 2 }

    public class Application
    {
        string current;

        public void NewCurrentDatabase(string filepath)
        {
            if (File.Exists(filepath)) throw new IOException("The database " + filepath + " already exists.");
            File.Create(filepath).Close();
            current = filepath;
        }

        public void Quit(AcQuitOption Option) { current = null; }
    }

    public class ApplicationClass : Application { }
}
