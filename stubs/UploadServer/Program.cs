// Stand-in for the image web application's ImageWebApp/UploadService.asmx, which is not part of
// this project. Answers the SOAP 1.1 call myUploadSmallFile on 127.0.0.1: writes pInputByte into the
// file strRemoteFullName in its folder and answers an empty result, or the error's message when the
// file can't be written.   Usage: mono UploadServer.exe <port> <folder>
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

class UploadServer
{
    const string Namespace = "http://microsoft.com/webservices/";

    static void Main(string[] args)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", args[0]));
        listener.Start();
        Console.WriteLine("Listening on 127.0.0.1:{0}, storing into {1}", args[0], args[1]);
        while (true)
        {
            var context = listener.GetContext();
            string result = "";
            try
            {
                var request = new XmlDocument();
                request.Load(context.Request.InputStream);
                var names = new XmlNamespaceManager(request.NameTable);
                names.AddNamespace("w", Namespace);
                string fileName = request.SelectSingleNode("//w:myUploadSmallFile/w:strRemoteFullName", names).InnerText;
                byte[] data = Convert.FromBase64String(request.SelectSingleNode("//w:myUploadSmallFile/w:pInputByte", names).InnerText);
                File.WriteAllBytes(Path.Combine(args[1], fileName), data);
                Console.WriteLine("Stored {0} ({1} bytes)", fileName, data.Length);
            }
            catch (Exception ex)
            {
                result = ex.Message;
                Console.WriteLine("Error: {0}", result);
            }
            byte[] answer = Encoding.UTF8.GetBytes(string.Format(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<myUploadSmallFileResponse xmlns=\"{0}\"><myUploadSmallFileResult>{1}</myUploadSmallFileResult></myUploadSmallFileResponse></soap:Body></soap:Envelope>",
                Namespace, SecurityElement.Escape(result)));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }
}
