/*
 * Exposes one instance method that returns the same fixed sentence on every call and keeps no
 * state.
 */
using System.IO.Ports;
using System.Windows.Forms;
using System.Web;
using System.Runtime.Serialization.Formatters.Binary;
using SMS_Library;

namespace SMS_Library
{
    public class clsTest
    {
        public string Hello()
        {
            return "This is a test";
        }
    }
}
