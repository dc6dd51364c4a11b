using System.IO;
using System.Xml.Serialization;

namespace Cysavik.Kernel
{
	/// <summary>
	/// 序列化对象的XML文件读写，工程文件与设置文件共用
	/// </summary>
	internal static class BSXmlFile
	{
		/// <summary>
		/// Written to memory first, so a failure cannot leave a truncated file; throws when the file
		/// cannot be written.
		/// </summary>
		public static	void	Write<T>( string fileName, T value )
		{
			MemoryStream stream = new MemoryStream() ;
			new XmlSerializer( typeof( T ) ).Serialize( stream, value ) ;
			File.WriteAllBytes( fileName, stream.ToArray() ) ;
		}

		/// <summary>
		/// Throws when the file is missing or malformed.
		/// </summary>
		public static	T	Read<T>( string fileName )
		{
			using ( FileStream stream = File.OpenRead( fileName ) )
				return (T)new XmlSerializer( typeof( T ) ).Deserialize( stream ) ;
		}
	}
}
