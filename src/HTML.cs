/*
 * Fetches remote text and downloads remote files over HTTP, reporting download progress through an
 * event. GetHTML reads a whole response into memory and decodes it. DownFile copies a response to
 * disk in 1 KB chunks and raises Eventloding after each chunk with the total size, the bytes so
 * far and a percentage. DownFile returns false instead of throwing, and it closes the file and the
 * response on both success and failure. Eventloding needs a subscriber before DownFile reads data;
 * with none, the call throws and the catch turns that into a false return.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Web;

namespace Update
{
    /// <summary>
    /// length is the total byte count, or the bytes so far when the server sends no size; the other
    /// two values arrive as strings.
    /// </summary>
    public delegate void DelegateDownloading(long length, string lengthnow, string percent);//定义委托
    //====================================
    //
    // 内容概要：HTML读取类
    //
    //====================================
    public class HTML
    {
        //创建事件
        public event DelegateDownloading Eventloding;
        /// <summary>
        /// 获取文件的HTML
        /// </summary>
        /// <param name="url">地址</param>
        /// <returns></returns>
        public string GetHTML(string url)
        {
            using (WebClient wc = new WebClient())
            {
                byte[] byt = wc.DownloadData(url);
                // Decoded with Encoding.Default, so the remote text must use that encoding.
                return Encoding.Default.GetString(byt);
            }
        }
        /// <summary>
        /// 远程文件下载到本地
        /// </summary>
        /// <param name="url">远程地址</param>
        /// <param name="LocalPath">欲保存的地址</param>
        /// <returns></returns>
        public bool DownFile(string url, string LocalPath)
        {
            // Declared outside the try so the finally block can close whichever of the two was
            // opened.
            HttpWebResponse WebResponse = null;
            FileStream FsWrite = null;
            try
            {
                Uri uri = new Uri(url);
                HttpWebRequest re = (HttpWebRequest)WebRequest.Create(uri);
                re.Method = "GET"; //请求方式为GET
                re.ContentType = "application/x-www-form-urlencoded"; //定义页面类型 进行编码 
                WebResponse = (HttpWebResponse)re.GetResponse();
                Stream StreamResponse = WebResponse.GetResponseStream();//用于接收网页端返回的数据
                FsWrite = new FileStream(LocalPath, FileMode.Create, FileAccess.Write);//创建下载文件
                // ContentLength is -1 when the response has no length header.
                long FsLength = WebResponse.ContentLength;
                int ReadSize = 0;//每次接收数据的大小
                long SumReadSize = 0;//总共接收数据大小,初始为0
                decimal percent;//已下载百分比
                byte[] buffer = new byte[1024];//定义缓冲区
                // Read returns 0 at the end of the stream, which ends the loop.
                while ((ReadSize = StreamResponse.Read(buffer, 0, buffer.Length)) > 0)
                {
                    SumReadSize += ReadSize;
                    // Without a length, FsLength follows SumReadSize, so every notification
                    // reports 100 percent.
                    if (WebResponse.ContentLength < 0)//服务器没有给出文件大小时以已下载大小为准
                        FsLength = SumReadSize;
                    // Example: 512 of 2048 bytes gives 0.25 * 100 = 25, rounded to four decimals.
                    percent = Math.Round(Convert.ToDecimal((Convert.ToDouble(SumReadSize) / Convert.ToDouble(FsLength)) * 100), 4);
                    FsWrite.Write(buffer, 0, ReadSize);
                    //通知下载进度
                    Eventloding(FsLength, SumReadSize.ToString(), percent.ToString());
                }
                StreamResponse.Close();
                return true;
            }
            catch
            {
                // Any failure, such as a bad URI, an HTTP error status or a disk error, yields
                // false, and a partly written file may remain at LocalPath.
                return false;
            }
            finally
            {//成功或出错时都关闭文件和响应
                if (FsWrite != null)
                    FsWrite.Close();
                if (WebResponse != null)
                    WebResponse.Close();
            }
        }
    }
}
