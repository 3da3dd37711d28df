// Stand-in for the carrier's upload server, which can't be had here: only what the handheld
// program asks of it, on 127.0.0.1.
//   POST (AppConfig.UploadFile): multipart/form-data with one part named "file"; its bytes are
//        saved under its filename in the uploads folder and the answer is "OK".
//   GET  (AppConfig.DownloadFile from Form_Set): the named file from the served folder, or 404.
// Usage: mono UploadServer.exe PORT FILES_FOLDER UPLOADS_FOLDER
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace UploadServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string files = args[1], uploads = args[2];
            Directory.CreateDirectory(uploads);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("UploadServer: listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, files, uploads);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("UploadServer: " + ex.Message);
                }
                context.Response.Close();
            }
        }

        static void Answer(HttpListenerContext context, string files, string uploads)
        {
            HttpListenerRequest request = context.Request;
            if (request.HttpMethod == "GET")
            {
                string path = Path.Combine(files, Path.GetFileName(request.Url.AbsolutePath));
                Console.WriteLine("UploadServer: GET " + request.Url.AbsolutePath);
                if (!File.Exists(path))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                byte[] bytes = File.ReadAllBytes(path);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                return;
            }
            string filename;
            byte[] data;
            MemoryStream body = new MemoryStream();
            request.InputStream.CopyTo(body);
            if (request.HttpMethod == "POST" && ReadFilePart(request.ContentType, body.ToArray(), out filename, out data))
            {
                File.WriteAllBytes(Path.Combine(uploads, filename), data);
                Console.WriteLine("UploadServer: saved " + filename + ", " + data.Length + " bytes");
                Reply(context, 200, "OK");
            }
            else
            {
                Reply(context, 400, "ERROR");
            }
        }

        static void Reply(HttpListenerContext context, int status, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Finds the part named "file" between two boundary delimiters. Lines may end in CRLF or
        /// LF; the line end before the next delimiter belongs to the delimiter.
        /// </summary>
        static bool ReadFilePart(string contentType, byte[] body, out string filename, out byte[] data)
        {
            filename = null;
            data = null;
            Match boundary = Regex.Match(contentType ?? "", "boundary=\"?([^\";]+)");
            if (!boundary.Success || !contentType.StartsWith("multipart/form-data"))
                return false;
            // Latin-1 keeps one character per byte, so text offsets are byte offsets.
            Encoding latin1 = Encoding.GetEncoding(28591);
            string text = latin1.GetString(body);
            string delimiter = "--" + boundary.Groups[1].Value;
            int start = text.IndexOf(delimiter, StringComparison.Ordinal);
            while (start >= 0)
            {
                int next = text.IndexOf(delimiter, start + delimiter.Length, StringComparison.Ordinal);
                if (next < 0)
                    return false;
                string part = text.Substring(start + delimiter.Length, next - start - delimiter.Length);
                Match headers = Regex.Match(part, "^\r?\n(.*?)\r?\n\r?\n", RegexOptions.Singleline);
                Match disposition = Regex.Match(headers.Groups[1].Value, "name=\"file\";\\s*filename=\"([^\"]+)\"");
                if (headers.Success && disposition.Success)
                {
                    string content = part.Substring(headers.Length);
                    content = content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content.EndsWith("\n") ? content.Substring(0, content.Length - 1) : content;
                    filename = Path.GetFileName(disposition.Groups[1].Value);
                    data = latin1.GetBytes(content);
                    return filename.Length > 0;
                }
                start = next;
            }
            return false;
        }
    }
}
