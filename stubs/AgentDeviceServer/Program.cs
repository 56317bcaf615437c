// Stand-in for the device server, which commands the devices and is not rebuilt here. It answers
// the agent's SOAP calls to /axis/services/AgentDevice on localhost:PORT, HTTP and HTTPS on that
// one port, with the byte layouts the agent parses, built from FOLDER/answers.ini (read anew for
// every call), and appends each call with its parameters to FOLDER/requests.log.
// Usage: AgentDeviceServer PORT FOLDER
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;

if (args.Length != 2 || !int.TryParse(args[0], out int port))
{
    Console.Error.WriteLine("usage: AgentDeviceServer PORT FOLDER");
    return 2;
}
string folder = Path.GetFullPath(args[1]);
Directory.CreateDirectory(folder);
Server server = new Server(folder);
List<TcpListener> listeners = new List<TcpListener>();
foreach (IPAddress address in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback })
{
    try
    {
        TcpListener listener = new TcpListener(address, port);
        listener.Start();
        listeners.Add(listener);
    }
    catch (SocketException) when (address.AddressFamily == AddressFamily.InterNetworkV6)
    {
        // No IPv6 loopback on this machine: IPv4 alone.
    }
}
Console.WriteLine("AgentDeviceServer listening on localhost:" + port + ", folder " + folder);
await Task.WhenAll(listeners.Select(async listener =>
{
    while (true)
    {
        TcpClient client = await listener.AcceptTcpClientAsync();
        _ = Task.Run(() => server.Serve(client));
    }
}));
return 0;

class Server
{
    const string ServiceNamespace = "http://localhost/axis/services/AgentDevice";
    const string ServicePath = "/axis/services/AgentDevice";

    readonly string folder;
    readonly X509Certificate2 trustedCertificate;
    readonly X509Certificate2 selfSignedCertificate;
    readonly object logLock = new object();

    public Server(string folder)
    {
        this.folder = folder;
        string trustedFile = Path.Combine(folder, "localhost.pfx");
        string selfSignedFile = Path.Combine(folder, "selfsigned.pfx");
        if (!File.Exists(trustedFile) || !File.Exists(selfSignedFile) || !File.Exists(Path.Combine(folder, "ca.crt")))
        {
            CreateCertificates(trustedFile, selfSignedFile);
        }
        trustedCertificate = X509CertificateLoader.LoadPkcs12FromFile(trustedFile, null);
        selfSignedCertificate = X509CertificateLoader.LoadPkcs12FromFile(selfSignedFile, null);
    }

    /// <summary>
    /// A CA (ca.crt), a localhost certificate it issues, and a self-signed localhost certificate.
    /// </summary>
    void CreateCertificates(string trustedFile, string selfSignedFile)
    {
        DateTimeOffset now = DateTimeOffset.UtcNow;
        using RSA caKey = RSA.Create(2048);
        // A subject of its own: Mono's trust store names its files after the subject.
        string caName = "CN=AgentDeviceServer Test CA " + Convert.ToHexString(RandomNumberGenerator.GetBytes(4));
        CertificateRequest caRequest = new CertificateRequest(caName, caKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        caRequest.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        caRequest.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
        caRequest.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(caRequest.PublicKey, false));
        using X509Certificate2 ca = caRequest.CreateSelfSigned(now.AddDays(-1), now.AddYears(10));
        File.WriteAllBytes(trustedFile, LocalhostCertificate(ca, now).Export(X509ContentType.Pfx));
        File.WriteAllBytes(selfSignedFile, LocalhostCertificate(null, now).Export(X509ContentType.Pfx));
        File.WriteAllText(Path.Combine(folder, "ca.crt"), ca.ExportCertificatePem() + "\n");
    }

    static X509Certificate2 LocalhostCertificate(X509Certificate2 issuer, DateTimeOffset now)
    {
        using RSA key = RSA.Create(2048);
        CertificateRequest request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
        request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, true));
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
        SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
        names.AddDnsName("localhost");
        request.CertificateExtensions.Add(names.Build());
        if (issuer == null)
        {
            return request.CreateSelfSigned(now.AddDays(-1), now.AddYears(5));
        }
        request.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromCertificate(issuer, true, false));
        byte[] serial = RandomNumberGenerator.GetBytes(8);
        using X509Certificate2 issued = request.Create(issuer, now.AddDays(-1), now.AddYears(5), serial);
        return issued.CopyWithPrivateKey(key);
    }

    public void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                byte[] first = new byte[1];
                if (client.Client.Receive(first, SocketFlags.Peek) == 0)
                {
                    return;
                }
                Stream stream = client.GetStream();
                Answers answers = Answers.Load(folder);
                bool https = first[0] == 0x16;
                if (https)
                {
                    SslStream ssl = new SslStream(stream, false);
                    bool trusted = answers.Get("TLS", "Trusted", "1") != "0";
                    ssl.AuthenticateAsServer(trusted ? trustedCertificate : selfSignedCertificate);
                    stream = ssl;
                }
                while (Handle(stream, https, answers))
                {
                    // A 407 leaves the connection open for the request with the credentials.
                }
                stream.Flush();
            }
            catch (Exception e)
            {
                Console.WriteLine("connection ended: " + e.Message);
            }
        }
    }

    /// <summary>Answers one request; true when the connection stays open for the next one.</summary>
    bool Handle(Stream stream, bool https, Answers answers)
    {
        string text = ReadHead(stream);
        if (text == null)
        {
            return false;
        }
        string[] head = text.Split("\r\n");
        string[] requestLine = head[0].Split(' ');
        Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (string line in head.Skip(1))
        {
            int colon = line.IndexOf(':');
            if (colon > 0)
            {
                headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
        }
        if (headers.TryGetValue("Expect", out string expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
        {
            Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
        }
        byte[] body = new byte[headers.TryGetValue("Content-Length", out string length) ? int.Parse(length) : 0];
        stream.ReadExactly(body);

        string target = requestLine.Length > 1 ? requestLine[1] : "";
        if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
        {
            // Reached as a proxy.
            headers.TryGetValue("Proxy-Authorization", out string sent);
            Log("proxy " + target + " Proxy-Authorization: " + DecodeBasic(sent));
            string user = answers.Get("Proxy", "User", "");
            string expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + answers.Get("Proxy", "Password", "")));
            if (user.Length > 0 && sent != expected)
            {
                Respond(stream, "407 Proxy Authentication Required", "Proxy-Authenticate: Basic realm=\"AgentDeviceServer\"\r\n", "text/plain", "", true);
                return true;
            }
            target = new Uri(target).PathAndQuery;
        }
        if (requestLine[0] != "POST" || target != ServicePath)
        {
            Respond(stream, "404 Not Found", "", "text/plain", "");
            return false;
        }

        XElement call = XDocument.Parse(Encoding.UTF8.GetString(body)).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
        string method = call.Name.LocalName;
        Log((https ? "https " : "http ") + method + " " + string.Join(" | ", call.Elements().Select(p => p.Name.LocalName + "=" + p.Value)));

        byte[] answer;
        switch (method)
        {
            case "checkAgentVersion":
                answer = answers.Version();
                break;
            case "exchangeDataPreActiveHttps":
                answer = answers.Exchange();
                break;
            case "exchangeDataHttpSN":
                answer = answers.Provision();
                break;
            case "UpdateResult":
                answer = null;
                break;
            default:
                Respond(stream, "500 Internal Server Error", "", "text/xml; charset=utf-8", Envelope(
                    "<soapenv:Fault><faultcode>soapenv:Client</faultcode><faultstring>No such operation: " + method + "</faultstring></soapenv:Fault>"));
                return false;
        }
        string result = answer == null ? "" : "<" + method + "Return xsi:type=\"xsd:base64Binary\">" + Convert.ToBase64String(answer) + "</" + method + "Return>";
        Respond(stream, "200 OK", "", "text/xml; charset=utf-8", Envelope(
            "<ns1:" + method + "Response soapenv:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\" xmlns:ns1=\"" + ServiceNamespace + "\">" + result + "</ns1:" + method + "Response>"));
        return false;
    }

    static string Envelope(string body)
    {
        return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
            "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><soapenv:Body>" + body + "</soapenv:Body></soapenv:Envelope>";
    }

    static string DecodeBasic(string header)
    {
        if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
        {
            return header ?? "none";
        }
        string[] credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())).Split(':', 2);
        return "user=" + credentials[0] + " password=" + (credentials.Length > 1 ? credentials[1] : "");
    }

    static string ReadHead(Stream stream)
    {
        List<byte> head = new List<byte>();
        while (head.Count < 4 || head[^4] != '\r' || head[^3] != '\n' || head[^2] != '\r' || head[^1] != '\n')
        {
            int b = stream.ReadByte();
            if (b < 0)
            {
                // Closed between two requests is the client's end of the connection.
                return head.Count == 0 ? null : throw new IOException("connection closed in the request head");
            }
            head.Add((byte)b);
        }
        return Encoding.ASCII.GetString(head.ToArray(), 0, head.Count - 4);
    }

    static void Respond(Stream stream, string status, string extraHeaders, string contentType, string body, bool keepOpen = false)
    {
        byte[] content = Encoding.UTF8.GetBytes(body);
        Write(stream, "HTTP/1.1 " + status + "\r\n" + extraHeaders + "Content-Type: " + contentType + "\r\nContent-Length: " + content.Length + "\r\n" +
            (keepOpen ? "" : "Connection: close\r\n") + "\r\n");
        stream.Write(content);
    }

    static void Write(Stream stream, string text)
    {
        stream.Write(Encoding.ASCII.GetBytes(text));
        stream.Flush();
    }

    void Log(string line)
    {
        lock (logLock)
        {
            File.AppendAllText(Path.Combine(folder, "requests.log"), line + "\n");
        }
    }
}

/// <summary>
/// answers.ini: [Version] Download, Packet; [Exchange] ErrCode, Approved, Refuse, StudentID,
/// CertKind, Expire (YYMMDD), BootCount, Cert; [Provision] ErrCode, Approved, CertKind, Cert;
/// [TLS] Trusted; [Proxy] User, Password. A missing value is 0 or empty.
/// </summary>
class Answers
{
    readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    public static Answers Load(string folder)
    {
        Answers answers = new Answers();
        string file = Path.Combine(folder, "answers.ini");
        string section = "";
        foreach (string raw in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
        {
            string line = raw.Trim();
            int equals = line.IndexOf('=');
            if (line.StartsWith('[') && line.EndsWith(']'))
            {
                section = line.Substring(1, line.Length - 2).Trim();
            }
            else if (equals > 0)
            {
                answers.values[section + "/" + line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
        }
        return answers;
    }

    public string Get(string section, string key, string defaultValue)
    {
        return values.TryGetValue(section + "/" + key, out string value) ? value : defaultValue;
    }

    int Number(string section, string key)
    {
        string text = Get(section, key, "0");
        return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(text.Substring(2), 16) : int.Parse(text);
    }

    /// <summary>
    /// [len][1][packet] with len = packet length + 2, or [2][0].
    /// </summary>
    public byte[] Version()
    {
        if (Number("Version", "Download") != 1)
        {
            return new byte[] { 2, 0 };
        }
        byte[] packet = Encoding.UTF8.GetBytes(Get("Version", "Packet", ""));
        return new byte[] { (byte)(packet.Length + 2), 1 }.Concat(packet).ToArray();
    }

    /// <summary>
    /// [err][approved][refuse][n][StudentID][kind], then unless kind is 0:
    /// [1][YYMMDD][BootCount, 3 bytes big-endian] or [0], and [cert length, 2 bytes little-endian][cert].
    /// </summary>
    public byte[] Exchange()
    {
        byte[] studentId = Encoding.UTF8.GetBytes(Get("Exchange", "StudentID", ""));
        List<byte> answer = new List<byte> { (byte)Number("Exchange", "ErrCode"), (byte)Number("Exchange", "Approved"), (byte)Number("Exchange", "Refuse"), (byte)studentId.Length };
        answer.AddRange(studentId);
        int kind = Number("Exchange", "CertKind");
        answer.Add((byte)kind);
        if (kind != 0)
        {
            string expire = Get("Exchange", "Expire", "");
            if (expire.Length > 0)
            {
                int bootCount = Number("Exchange", "BootCount");
                answer.Add(1);
                answer.AddRange(Encoding.ASCII.GetBytes(expire));
                answer.AddRange(new[] { (byte)(bootCount >> 16), (byte)(bootCount >> 8), (byte)bootCount });
            }
            else
            {
                answer.Add(0);
            }
            AddCert(answer, "Exchange");
        }
        return answer.ToArray();
    }

    /// <summary>
    /// [err][approved][kind], then unless kind is 0 [length, 2 bytes little-endian][bytes].
    /// </summary>
    public byte[] Provision()
    {
        List<byte> answer = new List<byte> { (byte)Number("Provision", "ErrCode"), (byte)Number("Provision", "Approved"), (byte)Number("Provision", "CertKind") };
        if (answer[2] != 0)
        {
            AddCert(answer, "Provision");
        }
        return answer.ToArray();
    }

    void AddCert(List<byte> answer, string section)
    {
        byte[] cert = Encoding.UTF8.GetBytes(Get(section, "Cert", ""));
        answer.Add((byte)cert.Length);
        answer.Add((byte)(cert.Length >> 8));
        answer.AddRange(cert);
    }
}
