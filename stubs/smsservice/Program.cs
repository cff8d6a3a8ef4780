// Stand-in for the vendor's account/billing web service (Service1.asmx, namespace http://tempuri.org/)
// behind the library's DraveLorSMS.Service1 proxy: users, admin logins, points, send details and reports.
// A plain SOAP 1.1 document/literal responder on HttpListener; state lives in memory. DataTable results are
// written as schema plus diffgram (DataTable's own IXmlSerializable, as ASMX does); each table has a name.
// Admin logins are seeded from a file ("username password" per line); the service cannot create them.
// Usage: dotnet stubs/smsservice/bin/Debug/net10.0/SmsServiceStandIn.dll <admins file> [url prefix]
using System.Data;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

const string Soap = "http://schemas.xmlsoap.org/soap/envelope/", Tns = "http://tempuri.org/";
string[] userCols = { "userId", "userName", "password", "firstName", "lastName", "age", "sex", "profession", "residentialaddress", "city", "state", "country", "mobileNO", "pinCode", "emailAddress", "CompanyName", "CompanyAddress", "companyPhone", "designation", "invitedby", "usermode", "registeredDate", "status" };
var users = Table("Users", userCols);
users.Columns["age"].DataType = typeof(int);
users.Columns["registeredDate"].DataType = typeof(DateTime);
var points = Table("UserPoints", "UserId", "option", "Points", "ValidFrom", "ValidUpTo", "Status");
points.Columns["Points"].DataType = typeof(int);
points.Columns["ValidFrom"].DataType = points.Columns["ValidUpTo"].DataType = typeof(DateTime);
points.Columns["Status"].DataType = typeof(bool);
var sends = Table("UserSendDetails", "UserId", "UserName", "PhoneNo", "Message", "Status", "SendDate");
sends.Columns["SendDate"].DataType = typeof(DateTime);
var admins = Table("Admin", "username", "password");
foreach (var line in File.ReadAllLines(args[0]))
    if (line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries) is { Length: 2 } a) admins.Rows.Add(a[0], a[1]);

var listener = new HttpListener();
listener.Prefixes.Add(args.Length > 1 ? args[1] : "http://127.0.0.1:18080/");
listener.Start();
Console.WriteLine("smsservice stand-in on " + string.Join(" ", listener.Prefixes));
while (true)
{
    var ctx = listener.GetContext();
    DataTable result = null;
    string op = "", fault = null;
    try
    {
        var call = XDocument.Load(ctx.Request.InputStream).Root.Element(XName.Get("Body", Soap)).Elements().First();
        op = call.Name.LocalName;
        string S(string n) => (string)call.Element(XName.Get(n, Tns));
        DateTime D(string n) => XmlConvert.ToDateTime(S(n), XmlDateTimeSerializationMode.Local);
        switch (op)
        {
            case "InsertNewUser":
                if (Rows(users, r => Eq(r, "userId", S("userId")) || Eq(r, "userName", S("userName"))).Any())
                    throw new ArgumentException("user already registered");
                var row = users.NewRow();
                foreach (var c in userCols) row[c] = c == "age" ? int.Parse(S(c)) : c == "registeredDate" ? D(c) : (object)S(c) ?? DBNull.Value;
                users.Rows.Add(row);
                break;
            case "checkLoginDetails": result = Where(users, r => Eq(r, "userName", S("userName")) && Eq(r, "password", S("Password"))); break;
            case "getUser": result = Where(users, r => Eq(r, "userName", S("UserName")) && Eq(r, "usermode", S("userMode"))); break;
            case "getUserInfo": result = Where(users, r => Eq(r, "userName", S("userName"))); break;
            case "checkphoneNoAndMailid": result = Where(users, r => Eq(r, "mobileNO", S("phoneno")) || Eq(r, "emailAddress", S("emailid"))); break;
            case "getAllUserNameandUserId": result = users.DefaultView.ToTable("Users", false, "userId", "userName"); break;
            case "ChangePassword":
                foreach (DataRow r in Rows(users, r => Eq(r, "emailAddress", S("EmailId")) && Eq(r, "password", S("password")))) r["password"] = S("newpassword");
                result = Where(users, r => Eq(r, "emailAddress", S("EmailId")) && Eq(r, "password", S("newpassword")));
                break;
            case "UpdatePassword":
                var match = (DataRow r) => Eq(r, "userName", S("userName")) && Eq(r, "emailAddress", S("Emailid")) && Eq(r, "userId", S("UserId"));
                foreach (DataRow r in Rows(users, match)) r["status"] = ((char)int.Parse(S("status"))).ToString();
                result = Where(users, match);
                break;
            case "UpdateUserPoints":
                if (!Rows(users, r => Eq(r, "userId", S("UserId"))).Any()) throw new ArgumentException("unknown user " + S("UserId"));
                var p = Rows(points, r => Eq(r, "UserId", S("UserId")) && Eq(r, "option", S("option"))).FirstOrDefault();
                if (p == null) points.Rows.Add(p = points.NewRow());
                p["UserId"] = S("UserId"); p["option"] = S("option");
                p["Points"] = (p["Points"] as int? ?? 0) + int.Parse(S("Points"));
                p["ValidFrom"] = D("ValidFrom"); p["ValidUpTo"] = D("ValidUpTo"); p["Status"] = XmlConvert.ToBoolean(S("Status"));
                break;
            case "getUserPoints": result = Where(points, r => Eq(r, "UserId", S("UserId")) && Eq(r, "option", S("option"))); break;
            case "InsertUserSendDetails":
                var u = Rows(users, r => Eq(r, "userName", S("UserName")) && Eq(r, "password", S("Password"))).FirstOrDefault()
                    ?? throw new ArgumentException("login failed for " + S("UserName"));
                sends.Rows.Add(u["userId"], u["userName"], S("PhoneNo"), S("Message"), ((char)int.Parse(S("Status"))).ToString(), DateTime.Now);
                break;
            case "getAllReport": result = Where(sends, r => true); break;
            case "getUserReport": result = Where(sends, r => Eq(r, "UserId", S("UserId"))); break;
            case "getReportByDateTime":
                result = Where(sends, r => Eq(r, "UserId", S("UserId")) && (DateTime)r["SendDate"] >= D("FromDate") && (DateTime)r["SendDate"] <= D("ToDate"));
                break;
            case "getAdminDetails": result = Where(admins, r => Eq(r, "username", S("username")) && Eq(r, "password", S("password"))); break;
            case "getAdminPassword": result = Where(admins, r => Eq(r, "username", S("username"))); break;
            default: throw new ArgumentException("unknown operation " + op);
        }
    }
    catch (Exception e) { fault = e.Message; }
    var res = ctx.Response;
    res.StatusCode = fault == null ? 200 : 500;
    res.ContentType = "text/xml; charset=utf-8";
    using (var w = XmlWriter.Create(res.OutputStream, new XmlWriterSettings { Encoding = new System.Text.UTF8Encoding(false) }))
    {
        w.WriteStartElement("soap", "Envelope", Soap);
        w.WriteStartElement("soap", "Body", Soap);
        if (fault != null)
        {
            w.WriteStartElement("soap", "Fault", Soap);
            w.WriteElementString("faultcode", "soap:Server");
            w.WriteElementString("faultstring", fault);
            w.WriteElementString("detail", ""); // without it the client raises SoapHeaderException
            w.WriteEndElement();
        }
        else
        {
            w.WriteStartElement(op + "Response", Tns);
            if (result != null)
            {
                w.WriteStartElement(op + "Result", Tns);
                ((IXmlSerializable)result).WriteXml(w);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }
    }
    res.Close();
}

static DataTable Table(string name, params string[] cols)
{
    var t = new DataTable(name);
    foreach (var c in cols) t.Columns.Add(c);
    return t;
}

static bool Eq(DataRow r, string col, string v) => v != null && r[col] as string == v;

static IEnumerable<DataRow> Rows(DataTable t, Func<DataRow, bool> f) => t.Rows.Cast<DataRow>().Where(f).ToList();

static DataTable Where(DataTable t, Func<DataRow, bool> f)
{
    var r = t.Clone();
    foreach (var row in Rows(t, f)) r.ImportRow(row);
    r.AcceptChanges();
    return r;
}
