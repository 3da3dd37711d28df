/*
 * Reads and writes the device settings kept in an XML file under \Program Files, and handles the
 * plain-text data files that the scan screens fill: appending fixed-width scan lines, checking for
 * duplicate waybills, summing counts, looking up names in comma-separated lists, and uploading or
 * downloading files over HTTP. Every settings getter and setter calls LoadModel first, so settings
 * are read fresh from disk each time and calls may come in any order. Data_Add and Data_Delete
 * read the Cumulative and UploadDelete flags through a new instance; Data_Add uses Cumulative to
 * decide whether a waybill already in the file may be added again, and Data_Delete uses
 * UploadDelete to decide whether a file is removed after a successful upload. The text routines
 * rely on the line layout the scan forms build: station code at offset 2 (14 chars), waybill at 32
 * (16 chars), count at 57 (5 chars).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Net;

namespace LogisticsSmart_PT850
{
    /// <summary>
    /// 配置文档封装
    /// </summary>
    public class AppConfig
    {
        //模块封闭xml的位置
        string xmlpath = @"\Program Files\LogisticsSmart_PT850\AppConfig.xml";
        //模块封闭的对象
        XmlDocument xml = new XmlDocument();

        /// <summary>
        /// 读取服务器地址设置
        /// </summary>
        /// <returns>string[] string[0]=ip ,string[1]=port ,string[2]=service</returns>
        public string[] GetServerAddress()
        {
            string[] p = new string[3];
            LoadModel();
            XmlNode node = xml.SelectSingleNode("//add[@key='IP']");
            XmlNode node1 = xml.SelectSingleNode("//add[@key='Port']");
            XmlNode node2 = xml.SelectSingleNode("//add[@key='Service']");
            // All three keys must exist, or the result is three empty strings. A key that exists
            // without a value attribute makes the indexer return null, and the .Value access then
            // throws; this method does not catch that.
            if (node != null && node1 != null && node2 != null)
            {
                p[0] = node.Attributes["value"].Value;
                p[1] = node1.Attributes["value"].Value;
                p[2] = node2.Attributes["value"].Value;
            }
            else
            {
                p[0] = "";
                p[1] = "";
                p[2] = "";
            }
            return p;
        }

        /// <summary>
        /// 保存服务器地址设置
        /// </summary>
        /// <param name="IP">IP地址</param>
        /// <param name="Port">端口</param>
        /// <param name="Service">服务名称</param>
        /// <returns></returns>
        public bool SetServerAddress(string IP, string Port, string Service)
        {
            bool b = false;
            try
            {
                LoadModel();
                XmlNode node = xml.SelectSingleNode("//add[@key='IP']");
                XmlNode node1 = xml.SelectSingleNode("//add[@key='Port']");
                XmlNode node2 = xml.SelectSingleNode("//add[@key='Service']");
                // A missing key leaves its node null, so one of these lines throws and the catch
                // turns that into false. Save runs last, so nothing is written to disk in that
                // case.
                node.Attributes["value"].Value = IP;
                node1.Attributes["value"].Value = Port;
                node2.Attributes["value"].Value = Service;
                xml.Save(xmlpath);
                b = true;
            }
            catch (System.Exception ex)
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        /// 读取程序设置
        /// </summary>
        /// <returns>string[] string[0]=Download ,string[1]=Title ,string[2]=Cumulative ,string[3]=UploadDelete</returns>
        public string[] GetAppSettings()
        {
            string[] p = new string[4];
            LoadModel();
            XmlNode node = xml.SelectSingleNode("//add[@key='Download']");
            XmlNode node1 = xml.SelectSingleNode("//add[@key='Title']");
            XmlNode node2 = xml.SelectSingleNode("//add[@key='Cumulative']");
            XmlNode node3 = xml.SelectSingleNode("//add[@key='UploadDelete']");
            // The fallback gives the two flags "false" rather than "" because Data_Add and
            // Data_Delete pass them to bool.Parse, which throws on an empty string. bool.Parse
            // ignores case, so this value and the template's "False" both read as false.
            if (node != null && node1 != null && node2 != null && node3 != null)
            {
                p[0] = node.Attributes["value"].Value;
                p[1] = node1.Attributes["value"].Value;
                p[2] = node2.Attributes["value"].Value;
                p[3] = node3.Attributes["value"].Value;
            }
            else
            {
                p[0] = "";
                p[1] = "";
                p[2] = "false";
                p[3] = "false";
            }
            return p;
        }
        /// <summary>
        /// 保存程序设置
        /// </summary>
        /// <returns></returns>
        public bool SetAppSettings(string Download, string Title, string Cumulative, string UploadDelete)
        {
            bool b = false;
            try
            {
                LoadModel();
                XmlNode node = xml.SelectSingleNode("//add[@key='Download']");
                XmlNode node1 = xml.SelectSingleNode("//add[@key='Title']");
                XmlNode node2 = xml.SelectSingleNode("//add[@key='Cumulative']");
                XmlNode node3 = xml.SelectSingleNode("//add[@key='UploadDelete']");
                // Values are stored exactly as given. Cumulative and UploadDelete later go through
                // bool.Parse, so anything other than true or false (in any case) makes Data_Add
                // and Data_Delete throw.
                node.Attributes["value"].Value = Download;
                node1.Attributes["value"].Value = Title;
                node2.Attributes["value"].Value = Cumulative;
                node3.Attributes["value"].Value = UploadDelete;
                xml.Save(xmlpath);
                b = true;
            }
            catch (Exception ex)
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        /// 获取用户编号
        /// </summary>
        /// <returns></returns>
        public string GetPDAID()
        {
            LoadModel();
            // col[0] is whichever attribute comes first on the element, whatever its name. The
            // template written by LoadModel has no ID element, so on a newly created file this
            // returns an empty string and SetPDAID returns false without saving.
            XmlNodeList list = xml.GetElementsByTagName("ID");
            foreach (XmlNode node in list)
            {
                XmlAttributeCollection col = node.Attributes;
                if (col != null && col.Count > 0)
                {
                    return col[0].Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 设置用户编号
        /// </summary>
        /// <param name="ID">用户ID</param>
        /// <returns></returns>
        public bool SetPDAID(string ID)
        {
            LoadModel();
            XmlNodeList list = xml.GetElementsByTagName("ID");
            foreach (XmlNode node in list)
            {
                XmlAttributeCollection col = node.Attributes;
                if (col != null && col.Count > 0)
                {
                    // Only the first ID element that has attributes is changed. Save happens only
                    // here, so a false return means the file was left untouched.
                    col[0].Value = ID;
                    xml.Save(xmlpath);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取定时间隔
        /// </summary>
        /// <returns></returns>
        public string GetTimeSpan()
        {
            LoadModel();
            XmlNodeList list = xml.GetElementsByTagName("TimeSpan");
            foreach (XmlNode node in list)
            {
                XmlAttributeCollection col = node.Attributes;
                // Unlike GetPDAID, an element whose first attribute is empty is skipped and the
                // next one is tried. When none is usable, the result is "0".
                if (col != null && col.Count > 0 && !String.IsNullOrEmpty(col[0].Value))
                {
                    return col[0].Value;
                }
            }
            return "0";
        }
        /// <summary>
        /// 设置定时间隔
        /// </summary>
        /// <param name="TimeSpan">间隔时间</param>
        /// <returns></returns>
        public bool SetTimeSpan(string TimeSpan)
        {
            LoadModel();
            XmlNodeList list = xml.GetElementsByTagName("TimeSpan");
            foreach (XmlNode node in list)
            {
                XmlAttributeCollection col = node.Attributes;
                if (col != null && col.Count > 0)
                {
                    // As in SetPDAID, the first TimeSpan element with any attribute is written and
                    // saved. The template has no TimeSpan element, so a freshly created file gives
                    // false.
                    col[0].Value = TimeSpan;
                    xml.Save(xmlpath);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 载入配置文档，不存在时按默认模板创建
        /// </summary>
        private void LoadModel()
        {
            // Every getter and setter reloads from disk first, so this instance never holds stale
            // settings. A missing file is recreated from the template below, with every value
            // empty but the two options, which read False as Form_Set saves them.
            if (!File.Exists(xmlpath))
            {
                xml.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><configuration> <appSettings><add key=\"IP\" value=\"\"/><add key=\"Port\" value=\"\"/><add key=\"Service\" value=\"\"/><add key=\"Download\" value=\"\"/><add key=\"Title\" value=\"\"/><add key=\"Cumulative\" value=\"False\"/><add key=\"UploadDelete\" value=\"False\"/> </appSettings></configuration>");
                xml.Save(xmlpath);
            }
            // Load also runs right after a create, so both paths end with the document as it sits
            // on disk.
            xml.Load(xmlpath);
        }

        #region  操作TXT档
        /// <summary>
        /// 检查本地档中是否已存在条码
        /// </summary>
        /// <param name="Code">条码</param>
        /// <param name="index">条码在每行中的位置</param>
        /// <returns></returns>
        public bool Exist(string Path, string Code, int index = 32)
        {
            // A missing file counts as no duplicate.
            if (File.Exists(Path))
            {
                using (StreamReader sReader = new StreamReader(Path, Encoding.Default))
                {
                    string str = "";
                    while ((str = sReader.ReadLine()) != null)
                    {
                        // The waybill is compared at offset index (32 in the scan screens' layout),
                        // width 16, trimmed on both sides. Every line must reach index + 16 or
                        // Substring throws.
                        if (Code.Trim() == str.Substring(index, 16).Trim())
                        {
                            // The sound plays before returning, so every caller that finds a
                            // duplicate triggers it, Data_Add included, even when duplicates are
                            // allowed.
                            SysUI.D300SysUI_PlaySound(@"\Program Files\LogisticsSmart_PT850\ScanError.wav");
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 读取ComboBox的信息
        /// </summary>
        /// <param name="path">RY.txt路径</param>
        /// <returns></returns>
        public DataTable BindComboBox(string path)
        {
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new DataColumn[2] { new DataColumn("ID", typeof(string)), new DataColumn("Name", typeof(string)) });
            if (File.Exists(path))
            {
                using (StreamReader sReader = new StreamReader(path, Encoding.Default))
                {
                    string str = "";
                    while ((str = sReader.ReadLine()) != null)
                    {
                        // Each line is expected as "ID,Name". A line without the comma, a blank
                        // one among them, is skipped.
                        List<string> list = str.Split(new char[] { ',' }).ToList<string>();
                        if (list != null && list.Count > 1)
                        {
                            DataRow row = dt.NewRow();
                            row["ID"] = list[0].Trim();
                            row["Name"] = list[1].Trim();
                            dt.Rows.Add(row);
                        }
                    }
                }
            }
            if (dt.Rows.Count > 0)
            {
                // CopyToDataTable throws on an empty sequence, hence the row check. The copy keeps
                // both columns and puts the rows in Name order rather than file order.
                dt = dt.AsEnumerable().OrderBy(p => p.Field<string>("Name")).CopyToDataTable();
            }
            return dt;
        }

        /// <summary>
        /// pda本底数据增加
        /// </summary>
        /// <param name="path">本底数据路径</param>
        /// <param name="data">数据</param>
        /// <param name="index">条码在数据中的位置</param>
        public int Data_Add(string path, string data, int index = 32)
        {
            int intReturn = 0;
            // A new instance reloads the XML, so appconfig[2] (Cumulative) reflects the file as it
            // is now.
            AppConfig app = new AppConfig();
            string[] appconfig = app.GetAppSettings();
            // Tracing the scan form's layout: data is "13" + 14-char station + 14-digit time + two
            // spaces + 16-char waybill + 9-char user + 5-char count. So the waybill starts at 32,
            // and data must be at least 48 characters long for this Substring. Exist runs first,
            // so a duplicate plays the sound even when Cumulative is true, and the line is then
            // appended anyway. With Cumulative false, a duplicate returns 0 and nothing is
            // written.
            if (Exist(path, data.Substring(index, 16), index) && !bool.Parse(appconfig[2]))
            {
                return intReturn;
            }
            // Both branches write the same single line and return 1; the first creates the file,
            // the second appends to it.
            if (!File.Exists(path))
            {
                using (StreamWriter sWrite = new StreamWriter(path, false, Encoding.Default))
                {
                    sWrite.WriteLine(data);
                    intReturn = 1;
                }
            }
            else
            {
                using (StreamWriter sWrite = new StreamWriter(path, true, Encoding.Default))
                {
                    sWrite.WriteLine(data);
                    intReturn = 1;
                }
            }
            return intReturn;
        }
        /// <summary>
        /// 删除文档
        /// </summary>
        /// <param name="path"></param>
        public void Data_Delete(string path)
        {
            AppConfig app = new AppConfig();
            string[] appconfig = app.GetAppSettings();
            // The file is removed only when UploadDelete parses as true. A non-boolean value makes
            // bool.Parse throw to the caller; in UploadFile that lands in its catch and turns a
            // completed upload into a false result.
            if (File.Exists(path) && bool.Parse(appconfig[3]))
            {
                File.Delete(path);
            }

        }
        #endregion

        /// <summary>
        /// 获取表中数据的总和
        /// </summary>
        /// <param name="filename">文件名</param>
        public int GetSumLine(string filename)
        {
            // Files are looked up by name under \Program Files\Data. A missing file sums to 0.
            string path = @"\Program Files\Data\" + filename;
            int sum = 0;
            if (File.Exists(path))
            {
                using (StreamReader sReader = new StreamReader(path, Encoding.Default))
                {
                    string str = "";
                    while ((str = sReader.ReadLine()) != null)
                    {
                       // The count field sits at offset 57 with width 5, the last field of the
                       // scan line (2+14+14+2+16+9 = 57). This Substring is outside the try, so a
                       // line shorter than 62 characters throws out of the method. A blank field
                       // adds nothing, and a field "12   " adds 12.
                       if(!string.IsNullOrEmpty( str.Substring(57, 5).Trim()))
                       {
                           try
                           {
                                // A field that is not a number shows the parse error and is
                                // skipped; summing continues with the next line.
                                sum =sum+ int.Parse(str.Substring(57, 5).Trim());
                           }
                           catch (Exception ex)
                           {
                               MessageBox.Show(ex.Message);
                           }
                       }
                        

                    }
                }
            }
            return sum;
        }
        /// <summary>
        /// 通过站点号获取表中数据的总和
        /// </summary>
        /// <param name="code">站点号</param>
        public int GetSumLineByCode(string filename, string code)
        {
            string path = @"\Program Files\Data\" + filename;
            int sum = 0;
            if (File.Exists(path))
            {
                using (StreamReader sReader = new StreamReader(path, Encoding.Default))
                {
                    string str = "";
                    while ((str = sReader.ReadLine()) != null)
                    {
                       // The station code is compared at offset 2 with width 14, right after the
                       // two-character record prefix. Both sides are trimmed, so a station "A01"
                       // saved with PadRight(14) still matches code "A01". A line shorter than 16
                       // characters throws out of the method.
                       if( code.Trim()==str.Substring(2, 14).Trim())
                       {
                           if(!string.IsNullOrEmpty( str.Substring(57, 5).Trim()))
                           {
                               try
                               {
                                   sum =sum+ int.Parse(str.Substring(57, 5).Trim());
                               }
                               catch (Exception ex)
                               {
                                   MessageBox.Show(ex.Message);
                               }
                           }
                           
                       }

                    }
                }
            }
            return sum;
        }

        /// <summary>
        /// 根据工号读工姓名。
        /// </summary>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public string GetUserNameByUserId(string UserId)
        {
            //工作人员
            string rypath = @"\Program Files\Data\RY.TXT";
            List<string> strlist = new List<string>();

            if (File.Exists(rypath))
            {
                using (StreamReader sReader = new StreamReader(rypath, Encoding.Default))
                {
                    string str = "";
                    while ((str = sReader.ReadLine()) != null)
                    {
                        // A line with no comma is skipped. The first match wins.
                        strlist = str.Split(new char[] { ',' }).ToList<string>();
                        if (strlist != null && strlist.Count > 1 && strlist[0].Trim() == UserId.Trim())
                        {
                            return strlist[1].Trim();
                        }
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// 根据网点编号读网点名称。
        /// </summary>
        /// <param name="ZDId"></param>
        /// <returns></returns>
        public string GetZDNameByZDId(string ZDId)
        {
            //网点
            string zdpath = @"\Program Files\Data\ZD.TXT";
            List<string> strlist = new List<string>();

            if (File.Exists(zdpath))
            {
                using (StreamReader sReader = new StreamReader(zdpath, Encoding.Default))
                {
                    string str = "";
                    while ((str = sReader.ReadLine()) != null)
                    {
                        // Same rules as the RY.TXT lookup above: lines without a comma are
                        // skipped, the first matching ID returns its trimmed name, and no match
                        // gives an empty string.
                        strlist = str.Split(new char[] { ',' }).ToList<string>();
                        if (strlist != null && strlist.Count > 1 && strlist[0].Trim() == ZDId.Trim())
                        {
                            return strlist[1].Trim();
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 上传文件到服务器
        /// </summary>
        /// <param name="filename">上传的文件名称</param>
        /// <returns></returns>
        public bool UploadFile(string filename)
        {
            bool b = false;
            try
            {
                string path = @"\Program Files\Data\" + filename;
                // A missing file returns false without contacting the server.
                if (File.Exists(path))
                {
                    AppConfig appconfig = new AppConfig();
                    string[] appserver = appconfig.GetServerAddress();
                    string url = "http://" + appserver[0] + ":" + appserver[1] + "/" + appserver[2];

                    HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
                    request.Method = "POST";
                    // Write the file into the request stream.  
                    request.AllowWriteStreamBuffering = true;
                    //选择一个唯一的GUID  
                    string boundary = Guid.NewGuid().ToString();
                    // The same GUID feeds both the declared boundary and the delimiter lines
                    // written below, so the server can find where the part starts and ends.
                    request.ContentType = "multipart/form-data; boundary=---------------------" + boundary;

                    //创建请求流
                    System.IO.Stream requestStream = request.GetRequestStream();

                    //创建发送到服务器的信息
                    StringBuilder strBuilder = new StringBuilder();
                    strBuilder.AppendLine("-----------------------" + boundary);
                    // Append rather than AppendLine keeps the disposition and the filename on one
                    // header line. The empty AppendLine below ends the part headers before the raw
                    // bytes.
                    strBuilder.Append("Content-Disposition: form-data; name=\"file\";");
                    strBuilder.AppendLine("filename=\"" + filename + "\"");
                    strBuilder.AppendLine("Content-Type: application/octet-stream");
                    strBuilder.AppendLine();

                    // The headers go out as UTF-8 text; the file bytes that follow are sent
                    // unchanged.
                    byte[] strHeaderBytes = Encoding.UTF8.GetBytes(strBuilder.ToString());
                    requestStream.Write(strHeaderBytes, 0, strHeaderBytes.Length);//添加到流


                    //文件流
                    FileStream fileStream = File.OpenRead(path);
                    // The whole file is read into one buffer of its full length and written in one
                    // go, so memory use grows with the file size.
                    byte[] buffer = new byte[fileStream.Length];

                    fileStream.Read(buffer, 0, (int)fileStream.Length);
                    fileStream.Close();
                    requestStream.Write(buffer, 0, buffer.Length);//添加到流

                    //表示请求体结束
                    strBuilder = new StringBuilder();
                    strBuilder.AppendLine();
                    // The delimiter ending in "--" closes the multipart body. The AppendLine
                    // before it puts a line break between the file bytes and the delimiter.
                    strBuilder.AppendLine("-----------------------" + boundary + "--");
                    strHeaderBytes = Encoding.UTF8.GetBytes(strBuilder.ToString());
                    requestStream.Write(strHeaderBytes, 0, strHeaderBytes.Length);//添加到流
                    requestStream.Close();

                    // GetResponse throws a WebException on connection failures or error status
                    // codes; the catch below turns that into false.
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    System.IO.Stream webResponse = response.GetResponseStream();
                    StreamReader sReader = new StreamReader(webResponse);
                    string str = sReader.ReadToEnd();
                    sReader.Close();
                    response.Close();
                    // Success needs the response body to be exactly OK in any letter case, with no
                    // surrounding whitespace. Only then is the local file passed to Data_Delete,
                    // which removes it only when UploadDelete is set.
                    if (str.ToUpper() == "OK")
                    {
                        b = true;
                        Data_Delete(path);
                    }
                    else
                    {
                        b = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                b = false;
            }
            return b;

        }
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="address">文件地址</param>
        /// <param name="fullpath">保存的文件路径</param>
        public bool DownloadFile(Uri address, string fullpath)
        {
            bool b = false;
            try
            {
                WebRequest request = WebRequest.Create(address);
                using (WebResponse response = request.GetResponse())
                using (System.IO.Stream reader = response.GetResponseStream())
                // FileMode.Create truncates an existing file. If the transfer fails partway, the
                // partial file is left in place, closed like the streams.
                using (FileStream writer = new FileStream(fullpath, FileMode.Create, FileAccess.Write))
                {
                    // Copies in 1024-byte chunks until Read returns 0 at the end of the stream.
                    // Only a complete copy reaches b = true.
                    byte[] buff = new byte[1024];

                    int c = 0;
                    while ((c = reader.Read(buff, 0, buff.Length)) > 0)
                    {
                        writer.Write(buff, 0, c);
                    }
                }
                b = true;
            }
            catch (Exception ex)
            {
                b = false;
            }
            return b;
        }

    }
}
