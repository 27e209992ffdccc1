/*
 * Reads and writes single values in Config.ini beside the executable through IniParser. Each call
 * loads the whole file, and a write saves all of it back, both in Encoding.Default so the text
 * keeps one encoding.
 */
using System.Text;
using System.Windows.Forms;
using IniParser;
using IniParser.Model;

namespace Update
{
    //====================================
    //
    // 内容概要：配置文件(Config.ini)读写类
    //
    //====================================
    public class IniFile
    {
        /// <summary>
        /// 配置文件路径,程序目录下的Config.ini
        /// </summary>
        private static string Path
        {
            // StartupPath is the executable's folder, not the current directory, so the file is
            // found wherever the program is started from.
            get { return Application.StartupPath + "\\Config.ini"; }
        }
        /// <summary>
        /// 读取配置值
        /// </summary>
        /// <param name="section">节</param>
        /// <param name="key">键</param>
        /// <returns>配置值,不存在时为空字符串</returns>
        public static string IniReadValue(string section, string key)
        {
            IniData data = new FileIniDataParser().ReadFile(Path, Encoding.Default);
            // A missing section gives null, which ?. carries through, and ?? turns any null into
            // an empty string.
            return data[section]?[key] ?? "";
        }
        /// <summary>
        /// 写入配置值
        /// </summary>
        /// <param name="section">节</param>
        /// <param name="key">键</param>
        /// <param name="value">值</param>
        public static void IniWriteValue(string section, string key, string value)
        {
            FileIniDataParser parser = new FileIniDataParser();
            IniData data = parser.ReadFile(Path, Encoding.Default);
            data[section][key] = value;
            parser.WriteFile(Path, data, Encoding.Default);
        }
    }
}
