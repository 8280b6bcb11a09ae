// Stand-in for the lesson server smart.lorlatia.net and for Bokecc's spark.bokecc.com, which can't be reached
// from here. The program reaches it as its http proxy (http_proxy=http://127.0.0.1:8233). It serves from the
// files beside it: lessons/<classid>.txt (teacher|||title|||lessonid|||url, a lesson a line), rooms/<roomid>.json
// and the lesson videos in media/.
namespace LessonServer
{
  using System;
  using System.IO;
  using System.Linq;
  using System.Net;
  using System.Security.Cryptography;
  using System.Text;

  internal static class Program
  {
    private static void Main(string[] args)
    {
      HttpListener listener = new HttpListener();
      listener.Prefixes.Add("http://+:" + (args.Length > 0 ? args[0] : "8233") + "/");
      listener.Start();
      while (true)
      {
        HttpListenerContext context = listener.GetContext();
        try
        {
          Answer(context);
        }
        catch (Exception exception)
        {
          Console.WriteLine(exception.Message);
        }
        context.Response.Close();
      }
    }

    private static void Answer(HttpListenerContext context)
    {
      string root = AppDomain.CurrentDomain.BaseDirectory;
      string path = context.Request.Url.AbsolutePath;
      System.Collections.Specialized.NameValueCollection query = context.Request.QueryString;
      byte[] body = new byte[0];
      if (path == "/live/study/ss/getpm_ss.json")
      {
        // fun=lessons/<classid>/json.json; a class with no data answers an empty body.
        string file = Path.Combine(root, "lessons", Path.GetFileName(Path.GetDirectoryName(query["fun"])) + ".txt");
        if (File.Exists(file))
        {
          body = Encoding.UTF8.GetBytes(string.Join("&", File.ReadAllLines(file).Where(line => line != "").Select(Record)));
        }
      }
      else if (path == "/api/sparklist")
      {
        string file = Path.Combine(root, "rooms", Path.GetFileName(query["roomid"]) + ".json");
        body = Encoding.UTF8.GetBytes("callback(" + (File.Exists(file) ? File.ReadAllText(file).Trim() : "{\"data\":[]}") + ")");
      }
      else if (path.StartsWith("/media/") && File.Exists(Path.Combine(root, "media", Path.GetFileName(path))))
      {
        body = File.ReadAllBytes(Path.Combine(root, "media", Path.GetFileName(path)));
      }
      else
      {
        context.Response.StatusCode = 404;
      }
      context.Response.ContentLength64 = body.Length;
      context.Response.OutputStream.Write(body, 0, body.Length);
    }

    // The url is encrypted alone, then the whole record, the way the program decrypts them.
    private static string Record(string line)
    {
      int url = line.LastIndexOf("|||") + 3;
      return Encrypt(line.Substring(0, url) + Encrypt(line.Substring(url)));
    }

    private static string Encrypt(string text)
    {
      byte[] iv = Encoding.UTF8.GetBytes("mirevio");
      Array.Resize(ref iv, 8);
      using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
      using (ICryptoTransform encryptor = des.CreateEncryptor(Encoding.UTF8.GetBytes("2MFOPTX3"), iv))
      {
        byte[] data = Encoding.UTF8.GetBytes(text);
        return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
      }
    }
  }
}
