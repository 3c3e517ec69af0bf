/*
 * Reads a whole text file, or returns null when nothing exists at the path.
 */
using System.IO;

namespace BelviNia.Tools
{
    public static class ConfigUtil
    {
        /// <summary>
        /// 读取配置文件，文件不存在时返回 null
        /// </summary>
        public static string ReadConfig(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }
    }
}
