/// <Name>Software</Name>
/// <Features>数据软体实体类</Features>
///
using System;
using System.Runtime.Serialization;

namespace Update
{
	/// <summary>
	/// 数据实体类
	/// </summary>
	[Serializable()]
	public class Software
	{
		/// <summary>
		/// Holds the fetched version value that GetHtml compares and replaces.
		/// </summary>
		private string version;     // 程序版本
        /// <summary>
        /// Holds the fetched publish-time value, compared together with the version.
        /// </summary>
        private string publishTime; // 程序发布时间

        /// <summary>
        /// 程序版本
        /// </summary>
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// 程序发布时间
        /// </summary>
        public string PublishTime
        {
            get { return publishTime; }
            set { publishTime = value; }
        }
	}

    /// <summary>
    /// 只允许反序列化数据实体类
    /// </summary>
    public sealed class SoftwareBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Only Software's full type name is accepted; any other type in the stream throws
            // SerializationException, which stops deserialization.
            if (typeName == typeof(Software).FullName)
                return typeof(Software);
            throw new SerializationException("不允许的类型: " + typeName);
        }
    }
}
